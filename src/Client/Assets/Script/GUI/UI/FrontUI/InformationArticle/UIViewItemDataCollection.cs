/*
 * Widget references for one collection list row; a click on the row calls the controller's
 * OnClickArticle, so uictrl must be set.
 */
using UnityEngine;
using E;

public class UIViewItemDataCollection : UIItemBase {

    public UILabel TitleLabel;
    public UILabel TimeLabel;
    public UILabel CommentLabel;

    public UICtrlItemDataCollection uictrl;

	public Transform commentSpriteTrans;

	public UILabel pageViews;
    public UILabel bName;
    public UISprite bSrpite;
    public UITexture image;
    public UITexture userImg;
    public GameObject setbg;
    private void OnClick()
    {
        uictrl.OnClickArticle();
    }
}
