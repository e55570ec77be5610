/*
 * A list item for one ask-comment entry. It only holds widget references: avatar, name, stars,
 * badges, date, content, like controls, comment area and bottom "more" area. Each of its eight
 * click handlers forwards to uictrl with no argument, so all click behaviour lives in that
 * controller.
 */
using UnityEngine;

public class UIViewItemAskCommentList : UIItemBase
{
    public E.UICtrlItemAskCommentList uictrl;
    public UISprite bg;
    public UISprite ImageSprite;
    public UITexture ImageTexture;
    public UILabel UsernameLabel;
    public UILabel duration;
    /// <summary>
    /// Holds one ChangeStarState per star slot. No code in this class reads or sizes the array.
    /// </summary>
    public E.ChangeStarState[] starState;
    public UISprite vSprite;
    public UISprite arSign;
    public UISprite realName;
    public UILabel DateLabel;
    public UILabel ContentLabel;
    public Transform likeTrans;
    public UIButton LikeButton;
    public UIButton UnLikeButton;
    public UILabel LikeNumLabel;
    public Transform CommentTrans;
    public UISprite BottomLine;
    public Transform BottomMoreTrans;
    public UILabel bottomMoreLabel;

    /// <summary>
    /// uictrl must be set before any click arrives. Every handler below calls it without a null
    /// check, so a missing reference throws NullReferenceException.
    /// </summary>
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

    public void OnClickUserHandler()
    {
        uictrl.OnClickUserHandler();
    }

    public void OnMoreClickHandler()
    {
        uictrl.OnMoreClickHandler();
    }

    public void OnUpCommentClickHandler()
    {
        uictrl.OnUpCommentClickHandler();
    }

    public void OnCommentClickHandler()
    {
        uictrl.OnCommentClickHandler();
    }

    public void OnClickHandler()
    {
        uictrl.OnClickHandler();
    }
}
