/*
 * List item view that holds labels, sprites and an image texture for E.UICtrlItemVDongtaiList.
 * Each public method forwards, unchanged and unchecked, to the controller method of the same name.
 */
using UnityEngine;

public class UIViewItemVDongtaiList : UIItemBase
{
    public E.UICtrlItemVDongtaiList uictrl;

    public UILabel title;
    public UILabel NameLabel;
    public UILabel ContentLabel;
    public UILabel InfoLabel;
    public UILabel Commentlabel;
    public UILabel ReadNum;

    public UISprite Bg;
    public UISprite line;
    public UISprite VSprite;
    public UISprite arSign;
    public UISprite realName;

    /// <summary>
    /// Texture and sprite pair for the item image; this view sets neither of them.
    /// </summary>
    public UITexture ImageTexture;
    public UISprite ImageSprite;

    /// <summary>
    /// LimitName is not named like a click handler but forwards the same way, so any limiting
    /// happens in the controller.
    /// </summary>
    public void LimitName()
    {
        uictrl.LimitName();
    }

    public void OnClickDongtai()
    {
        uictrl.OnClickDongtai();
    }

    public void OnLinkClickHandler()
    {
        uictrl.OnLinkClickHandler();
    }

    public void OnMainLinkClickHandler()
    {
        uictrl.OnMainLinkClickHandler();
    }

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
}
