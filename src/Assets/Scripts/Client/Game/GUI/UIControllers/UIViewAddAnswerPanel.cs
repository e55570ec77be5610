/*
 * Holds the widgets of the panel for posting a question or an answer. These include three parallel
 * widget sets for the 5, 10 and 20 choices, each with a select sprite, a coin sprite and a label.
 * Submit, return and the three select clicks all forward to same-named methods on uictrl. The view
 * stores nothing beyond these references.
 */
using UnityEngine;

public class UIViewAddAnswerPanel : UIViewBase
{
    public E.UICtrlAddAnswerPanel uictrl;
    public UILabel topname;
    public GameObject tiwen;
    public GameObject huida;
    public UILabel valuelabel;
    public UILabel publish;
    public UIInput CommentInput;
    public UIInput concentInput;
    public UILabel concentLabel;
    public UIScrollView scrollview;
    public UIButton submit;
    public UISprite select5;
    public UISprite select10;
    public UISprite select20;
    public UISprite coin5;
    public UISprite coin10;
    public UISprite coin20;
    public UILabel label5;
    public UILabel label10;
    public UILabel label20;

    public void SendQuestionOrAnswer()
    {
        uictrl.SendQuestionOrAnswer();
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

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
