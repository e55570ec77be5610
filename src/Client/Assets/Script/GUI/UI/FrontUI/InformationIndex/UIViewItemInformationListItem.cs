/*
 * Widget references for an information list row, including the new-tip object, page views and
 * comment label; a click on the row calls the controller's OnClickArticle.
 */
using UnityEngine;
using E;

public class UIViewItemInformationListItem : UIItemBase {

    public UILabel TitleLabel;
    public UILabel TimeLabel;
    public UILabel CommentLabel;
	public UILabel DescriptionLabel;

    public UICtrlInformationListItem uictrl;

	public Transform commentSpriteTrans;

	public UILabel pageViews;

	public GameObject tipnew;
    public UILabel bName;
    public UISprite bSrpite;
    public UITexture bTexture;

    public UISprite line;
	private void OnClick()
	{
		uictrl.OnClickArticle();
	}
}
