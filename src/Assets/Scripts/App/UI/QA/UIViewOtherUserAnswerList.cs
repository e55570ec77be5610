/*
 * Holds the widgets of one answer row in another user's answer list and forwards each click
 * handler, with no arguments, to the same-named method on uictrl. The view keeps no state of its
 * own beyond these references. Every handler dereferences uictrl, so it must be assigned before
 * the first click arrives, or that click throws a NullReferenceException.
 */
using UnityEngine;

public class UIViewOtherUserAnswerList : UIItemBase
{
    public E.UICtrlOtherUserAnswerList uictrl;

    public UISprite ground;
    public Transform bottom;
    public UISprite line;

    public UITexture imageTexture;
    public UISprite imageSprite;
    public UILabel userName;
    public UISprite V;
    public UISprite arSign;
    public UISprite realName;
    public UILabel duration;
    public E.ChangeStarState[] starState;

    public UILabel content;
    public UILabel timeInfo;
    public UILabel TaolunNum;
    public UILabel likeNum;
    public UISprite likeSprite;
    public UISprite unlikeSprite;

    public UISprite acceptSprite;
    public UIButton accept;
    public UIButton huifu;

    public void OnClickAcceptHandler()
    {
        uictrl.OnClickAcceptHandler();
    }

    public void OnClickHuiFuHandler()
    {
        uictrl.OnClickHuiFuHandler();
    }

    public void OnClickLikeHandler()
    {
        uictrl.OnClickLikeHandler();
    }

    public void OnUnLikeClickHandler()
    {
        uictrl.OnUnLikeClickHandler();
    }

    public void OnClickUserHandler()
    {
        uictrl.OnClickUserHandler();
    }

    public void OnTaoLunClickHandler()
    {
        uictrl.OnTaoLunClickHandler();
    }
}
