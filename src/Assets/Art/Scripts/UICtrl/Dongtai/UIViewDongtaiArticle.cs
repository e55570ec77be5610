/*
 * View for a feed article's detail panel. It holds NGUI references for the title, body, quoted
 * parent content, image, link block, comment area, like and tip controls, stars and the author's
 * badges. It keeps no state and sets no widget itself. Every handler forwards a button event to
 * the controller in uictrl without a null check, so uictrl must be assigned before any button can
 * fire.
 */
using UnityEngine;

public class UIViewDongtaiArticle:UIViewBase
{
    public E.UICtrlDongtaiArticle uictrl;

    public UILabel TitleLabel;
    public UILabel ContentLabel;
    public UILabel UpContentLabel;
    public UILabel UpContentUserName;
    public UILabel UpContentNameTotal;
    public UILabel TimeLabel;
    public UIScrollView ScrollView;

    public UITexture ImageTexture;
    public UISprite ImageSprite;

    public Transform CommentRoot;

    public UISprite ContentSprite;
    public UILabel CommentNumLabel;
    public UISprite BottomSprite;
    public UILabel likeNumLabel;
    /// <summary>
    /// There are separate objects for the like and unlike buttons. This class never toggles them.
    /// </summary>
    public GameObject likebutton2;
    public GameObject unlikebutton2;


    public Transform LinkTrans;
    public Transform OpenTrans;

    /// <summary>
    /// openSign and upSign go with the open-comment and up-comment handlers below.
    /// </summary>
    public Transform openSign;
    public Transform upSign;

    public UILabel linkName;
    public UISprite LinkSprite;
    public UISprite Linkbg;
    public UISprite VSprite;

    public UISprite downline;
    public UISprite upLine;

    public UILabel linkTime;
    public UILabel openTipsLine;
    public UISprite arSign;

    public Transform headRoot;
    public UILabel DsLabel;
    public Transform moreHead;

    public UISprite dashangSprite;
    public UIButton dashangButton;

    public Transform topShare;

    /// <summary>
    /// Star widgets and the duration label are only held here. No method in this class reads or
    /// writes them.
    /// </summary>
    public E.ChangeStarState[] starState;
    public UILabel duration;

    public UISprite realname;

    public Transform commentTrans;

    public GameObject dengji;
    public GameObject shichang;

    public void SendShareClickHandler()
    {
        uictrl.SendShareClickHandler();
    }
    /// <summary>
    /// This is the only handler that calls a controller method with a different name,
    /// OnReturnEvent.
    /// </summary>
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnEvent();
    }
    public void OnCommentClickHandler()
    {
        uictrl.OnCommentClickHandler();
    }
    public void OnLikeClickHandler()
    {
        uictrl.OnLikeClickHandler();
    }
    public void OnUnLikeClickHandler()
    {
        uictrl.OnUnLikeClickHandler();
    }
    public void OnLinkClickHandler()
    {
        uictrl.OnLinkClickHandler();
    }
    public void OnMainLinkClickHandler()
    {
        uictrl.OnMainLinkClickHandler();
    }
    public void OnUserClickHandler()
    {
        uictrl.OnUserClickHandler();
    }
    public void OnClickLinkUserHandle()
    {
        uictrl.OnClickLinkUserHandle();
    }
    public void OnOpenCommentClickHandler()
    {
        uictrl.OnOpenCommentClickHandler();
    }
    public void OnUpCommentClickHandler()
    {
        uictrl.OnUpCommentClickHandler();
    }
    /// <summary>
    /// The three OnOpen...UrlUser handlers separate the body, the quoted content and the main link,
    /// so each text area routes its own user click.
    /// </summary>
    public void OnOpenContentUrlUser()
    {
        uictrl.OnOpenContentUrlUser();
    }
    public void OnOpenUpContentUrlUser()
    {
        uictrl.OnOpenUpContentUrlUser();
    }
    public void OnOpenMainUrlUser()
    {
        uictrl.OnOpenMainUrlUser();
    }
    public void OnOpenHeadImagePanel()
    {
        uictrl.OnOpenHeadImagePanel();
    }
    public void OnClickDashangHandler()
    {
        uictrl.OnClickDashangHandler();
    }
}
