/*
 * Widget references for a list entry, including its collider, icon, comment transforms and bottom
 * line; a click calls the controller's OnClickDongtai.
 */
using UnityEngine;
using E;

public class UIViewItemVList : UIItemBase {

	public UILabel NameLabel;

	public UILabel TimeLabel;

	public UILabel ContentLabel;

	public UICtrlItemVList uictrl;

	public Transform BottemLine;

	public BoxCollider Collider;

	public UITexture Icon;

	public UILabel CommentLabel;

	public Transform commentTrans;

	public Transform commentSpriteTrans;

    public UISprite bg_white;
    public GameObject vSprite;
    private void OnClick()
    {
        uictrl.OnClickDongtai();
    }
}
