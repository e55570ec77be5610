/*
 * Holds the widget references for a comment row, with click entry points that forward to the
 * controller stored in uictrl.
 */
using UnityEngine;

public class UIViewSubItemComment : UIItemBase
{
    /// <summary>
    /// Assigned by the controller's Init; each forwarder below dereferences it.
    /// </summary>
    public E.UICtrlSubItemComment uictrl;
    public UILabel ContentLabel;
    public UILabel DateLabel;
    public UISprite BgSprite;
    public UILabel UsernameLabel;
    public BoxCollider Collider;
    public UILabel LikeNumLabel;
    public EasyImageButton LikeButton;
    public EasyImageButton NormalLikeButton;
    public UISprite line;
    public UILabel floorCountLable;

    #region UI事件——由于所挂载的物体不能挂载其他脚本
    public void OnLikeClickHandler()
    {
        uictrl.OnLikeClickHandler();
    }

    public void OnUnLikeClickHandler()
    {
        uictrl.OnUnLikeClickHandler();
    }

    public void OnReplyClickHandler()
    {
        uictrl.OnReplyClickHandler();
    }

    public void OnUserClickHandler()
    {
        uictrl.OnClickUserHandler();
    }
    #endregion
}
