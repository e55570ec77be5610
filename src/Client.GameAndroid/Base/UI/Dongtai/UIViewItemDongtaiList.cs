/*
 * A list item for one dynamic entry. It keeps references to the author, badge, content, image,
 * link, quoted-content, bottom-bar and own-comment widgets, and has eleven click handlers that all
 * call uictrl. Ten pass nothing. OnClickTextureHandler turns the clicked GameObject into its
 * position in ShowTexture, so the controller receives an index rather than an object.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIViewItemDongtaiList : UIItemBase
{
    public E.UICtrlItemDongtaiList uictrl;
    public UISprite Bg;
    public UISprite ImageSprite;
    public UITexture ImageTexture;
    public UILabel NameLabel;
    public UILabel Jinghua;
    public UILabel duration;
    public E.ChangeStarState[] starState;
    public GameObject VSprite;
    public UISprite arSign;
    public UISprite realName;
    public UISprite rank;
    public UILabel InfoLabel;
    public UILabel readNum;
    public UILabel ContentLabel;
    /// <summary>
    /// The order of this list defines the index passed to uictrl.OnClickTexture. Reordering entries
    /// changes which index a given texture click reports.
    /// </summary>
    public List<UITexture> ShowTexture;
    public Transform LinkTrans;
    public UISprite linkBg;
    public UISprite LinkSprite;
    public UILabel linkName;
    public UILabel UpContentLabel;
    public UILabel UpContentUserName;
    public UILabel upContentTime;
    public Transform BottomTrans;
    public UISprite LineSprite;
    public GameObject LikeButton;
    public GameObject UnLikeButton;
    public UILabel LikeLabel;
    public UILabel CommentLabel;
    public GameObject MyCommentGo;
    public GameObject MyCommentLikeButton;
    public GameObject MyCommentUnLikeButton;
    public UILabel MyCommentLikeLabel;

    public void OnShareClickHandler()
    {
        uictrl.OnShareClickHandler();
    }

    public void OnPinglunClickHandler()
    {
        uictrl.OnPinglunClickHandler();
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

    public void OnClickUserHandler()
    {
        uictrl.OnClickUserHandler();
    }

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

    public void OnClickLinkUserHandle()
    {
        uictrl.OnClickLinkUserHandle();
    }

    /// <summary>
    /// Clicking the third texture in ShowTexture passes 2. If the object has no UITexture,
    /// GetComponent gives null, and IndexOf then gives -1. The same happens for a texture not in
    /// the list. That -1 is passed on unchecked.
    /// </summary>
    public void OnClickTextureHandler(GameObject go)
    {
        uictrl.OnClickTexture(ShowTexture.IndexOf(go.GetComponent<UITexture>()));
    }
}
