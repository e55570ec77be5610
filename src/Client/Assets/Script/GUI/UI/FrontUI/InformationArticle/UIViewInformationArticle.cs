/*
 * Holds references to the article page's widgets: title, collect buttons, comment area, reward
 * button and like images. Each click or tween handler forwards to uictrl, so uictrl must be
 * assigned before any UI event fires. OnPingLunClickHandler is the only handler that does more
 * than forward.
 */
using UnityEngine;
using E;

public class UIViewInformationArticle : UIViewBase {

	public E.UICtrlInformationArticle uictrl;
	public UIScrollView ScrollView;
	public UILabel TitleLabel;
	public GameObject CollectButton;
	public GameObject UnCollectButton;

	public UICtrlComment commentCtrl;

	public GameObject otherInfo;

	public TweenPosition tweenPos;

	public UILabel pinglunLabel;

	public UISprite pinglunLine;
	// 评论数量
	public UILabel commentCount;

	public UIScrollView commentScrollView;

	public UISprite dashangSprite;

	public UIButton dashangButton;

	public GameObject pinglun;

	public UISprite unLikeImage;
	public UISprite likeImage;
	public UILabel likeNum;

	public void SendShareClickHandler()
	{
		uictrl.SendShareClickHandler();
	}

	public void OnReturnClickHandler()
	{
		uictrl.OnReturnEvent();
	}

	public void SendCollectClickHandler()
	{
		uictrl.SendCollectClickHandler();
	}

	public void SendUnCollectClickHandler()
	{
		uictrl.SendUnCollectClickHandler();
	}

	public void OnCommentClickHandler() {
		uictrl.OnCommentClickHandler();
	}

	public void OnTweenPosFinish()
	{
		uictrl.OnTweenPosFinish();
	}

	public void OnPingLunClickHandler()
	{
        // Clears the OpenByReturn flag before the controller handles the comment click.
        InformationManager.Instance.OpenByReturn = false;
		uictrl.OnPingLunClickHandler();
	}

	public void OnPingLunReturnHandler()
	{
		uictrl.OnPingLunReturnHandler();
	}

	public void OnClickDashangHandler()
	{
		uictrl.OnClickDashangHandler();
	}

	public void OnLikeClickHandler()
	{
		uictrl.OnLikeClickHandler();
	}
}
