/*
 * Topic list item view that exposes the labels, textures and sprites of one row; its only
 * behaviour is forwarding the row click to uictrl.OnClick.
 */
using UnityEngine;
using E;

public class UIViewItemTopicList : UIItemBase
{

    public UILabel TitleLabel;

    public UILabel NameLabel;

    public UICtrlItemTopicList uictrl;

    public UITexture Icon;

    public UILabel CommentLabel;

	public UILabel pageViews;

	public GameObject normabelImage;
	public UISprite bSprite;
	public UITexture btexture;
	public UILabel bName;
	public UILabel time;
	public UILabel reward;
	public Transform line;

	public void OnClickHandler()
	{
			uictrl.OnClick();
	}
}
