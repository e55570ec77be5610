/*
 * List item view whose widgets E.UICtrlItemOpenCommentList fills. Its two click handlers forward
 * unchanged to that controller.
 */
using UnityEngine;

public class UIViewItemOpenCommentList : UIItemBase
{
    public E.UICtrlItemOpenCommentList uictrl;
    public UISprite bg;
    public UILabel username;
    public UILabel nameTotal;
    public UILabel timeInfo;
    public UILabel content;
    public UISprite line;

    public void OnClickHandler()
    {
        uictrl.OnClickHandler();
    }

    public void OnClickUserInfoHandler()
    {
        uictrl.OnClickUserInfoHandler();
    }
}
