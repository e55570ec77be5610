/*
 * Holds the widgets of one question post: the author, content, answer, like and unlike objects,
 * counters and star states. Six public button handlers forward to uictrl without adding logic,
 * each calling the controller method with the same name.
 */
using E;
using UnityEngine;

public class UIViewItemNewQuestionList : UIItemBase
{ 
    public E.UICtrlItemNewQuestionList uictrl;
    public UISprite ground;
    public UILabel price;
    public UILabel userName;
    public UISprite userImage;
    public UITexture userTexture;
    public UISprite vSprite;
    public UILabel timeInfo;
    public UILabel content;
    public Transform AnswerTrans;
    public UILabel AnswerContent;
    public Transform bottom;
    public GameObject like;
    public GameObject unlike;
    public UILabel LikeLabel;
    public UILabel CommentLabel;
    public Transform finish;
    public UISprite arSign;
    /// <summary>
    /// This is an array of ChangeStarState components whose length is set in the inspector. No
    /// method in this class reads it.
    /// </summary>
    public ChangeStarState[] starState;
    public UILabel duration;
    public UILabel readNum;
    public UISprite realName;

    /// <summary>
    /// None of the handlers checks uictrl, so an unassigned controller throws
    /// NullReferenceException on the first click.
    /// </summary>
    public void OnLikeClickHandler()
    {
        uictrl.OnLikeClickHandler();
    }

    public void OnUnLikeClickHandler()
    {
        uictrl.OnUnLikeClickHandler();
    }

    public void OnShareClickClick()
    {
        uictrl.OnShareClickClick();
    }

    public void OnClickButtonHandler()
    {
        uictrl.OnClickButtonHandler();
    }

    public void OnClickUserHandler()
    {
        uictrl.OnClickUserHandler();
    }

    /// <summary>
    /// No handler passes an argument, so the controller itself must hold any data specific to the
    /// post this item shows.
    /// </summary>
    public void OnOpenContentUrlUser()
    {
        uictrl.OnOpenContentUrlUser();
    }
}
