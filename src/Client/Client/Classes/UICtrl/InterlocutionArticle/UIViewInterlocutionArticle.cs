/*
 * View component for the question detail screen. It holds only widget references, grouped into the
 * question header, the answers block, the comments block, and the more-menu, delete and add-coin
 * popups. It contains no logic: every public handler forwards to the E.UICtrlInterlocutionArticle
 * in uictrl, which must be set before any widget event fires.
 */
using UnityEngine;

public class UIViewInterlocutionArticle : UIViewBase
{
    public E.UICtrlInterlocutionArticle uictrl;
    public UIScrollView ScrollView;
    public UILabel topname;
    public UISprite shading;
    public Transform getMoreTrans;

    /// <summary>
    /// Question header widgets: text, price, time, author picture and name, rating stars, badges,
    /// and like/unlike buttons with counts shown both at the top and at the bottom.
    /// </summary>
    public Transform ask;
    public UISprite askGround;
    public UILabel askContent;
    public UILabel askPrice;
    public UILabel askTime;
    public UITexture AskImage;
    public UISprite AskSprite;
    public UILabel AskName;
    public UILabel duration;
    public E.ChangeStarState[] starState;
    public UISprite VSprite;
    public UISprite arSign;
    public UISprite realname;
    public UISprite Line;
    public UIButton LikeButton;
    public UIButton UnlikeButton;
    public UILabel LikeNum;
    public UISprite BottomLike;
    public UISprite BottomUnLike;
    public UILabel BottomLikeNum;

    /// <summary>
    /// Answers block: the root for answer items, the count label, divider lines and the more link.
    /// answerLine and AnswerLine are two separate fields that differ only in letter case.
    /// </summary>
    public Transform answerTrans;
    public Transform AnswerRoot;
    public UISprite answerBg;
    public UILabel answerNum;
    public UISprite answerLine;
    public UISprite AnswerLine;
    public Transform AnswerMore;
    public UIButton answerButton;

    /// <summary>
    /// Comments block: the root for comment items, the background, the count label and the divider
    /// line.
    /// </summary>
    public Transform commentTrans;
    public Transform CommentRoot;
    public UISprite commentBg;
    public UILabel commentNum;
    public UISprite CommentLine;

    /// <summary>
    /// Popups: the more menus for the user's own questions and for other users' questions, the
    /// delete confirmation, and the add-coin panel. The add-coin panel has four choices, 0, 5, 10
    /// and 20, each with a select sprite and a coin sprite.
    /// </summary>
    public Transform mymore;
    public Transform otherusermore;
    public Transform deleteTip;
    public UIButton addCoinButton;
    public Transform addCoin;
    public UILabel coinNum;
    public UISprite select0;
    public UISprite select5;
    public UISprite select10;
    public UISprite select20;
    public UISprite coin0;
    public UISprite coin5;
    public UISprite coin10;
    public UISprite coin20;

    public void OnReturnEvent()
    {
        uictrl.OnReturnEvent();
    }

    /// <summary>
    /// The four OnClickSelece handlers match the 0/5/10/20 sprites; the controller decides what
    /// each choice does.
    /// </summary>
    public void OnClickSelece0()
    {
        uictrl.OnClickSelece0();
    }

    public void OnClickSelece5()
    {
        uictrl.OnClickSelece5();
    }

    public void OnClickSelece10()
    {
        uictrl.OnClickSelece10();
    }

    public void OnClickSelece20()
    {
        uictrl.OnClickSelece20();
    }

    public void OnClickMoreAnswer()
    {
        uictrl.OnClickMoreAnswer();
    }

    public void OnLikeClickHandler()
    {
        uictrl.OnLikeClickHandler();
    }

    public void OnUnLikeClickHandler()
    {
        uictrl.OnUnLikeClickHandler();
    }

    public void OnWriteAnswerClickHandler()
    {
        uictrl.OnWriteAnswerClickHandler();
    }

    public void OnClickUserHandler()
    {
        uictrl.OnClickUserHandler();
    }

    public void OnOpenContentUrlUser()
    {
        uictrl.OnOpenContentUrlUser();
    }

    public void OnClickMoreHandler()
    {
        uictrl.OnClickMoreHandler();
    }

    public void OnClickDeleteHandler()
    {
        uictrl.OnClickDeleteHandler();
    }

    public void OnSureDeleteClickHandler()
    {
        uictrl.OnSureDeleteClickHandler();
    }

    public void OnClickAddCoinHandler()
    {
        uictrl.OnClickAddCoinHandler();
    }

    public void OnSureAddCoinClick()
    {
        uictrl.OnSureAddCoinClick();
    }

    public void OnClickCancleHandler()
    {
        uictrl.OnClickCancleHandler();
    }

    public void OnShareClick()
    {
        uictrl.OnShareClick();
    }

    public void OnCommentClickHandler()
    {
        uictrl.OnCommentClickHandler();
    }
}
