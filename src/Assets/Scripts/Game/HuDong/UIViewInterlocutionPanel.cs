/*
 * Unity view for the question-and-answer panel, holding the scroll view, item root and tab
 * widgets; each click handler only forwards to the linked uictrl, which must be assigned before
 * any button fires.
 */
using UnityEngine;

public class UIViewInterlocutionPanel : UIViewBase
{
    public E.UICtrlInterlocutionPanel uictrl;
    public UIScrollView ScrollView;
    public Transform ItemRoot;
    public UISprite newLine;
    public UILabel newQuestion;
    public UILabel hotAnswer;

    public void OnClickNewQuestionHandler()
    {
        uictrl.OnClickNewQuestionHandler();
    }

    public void OnClickHotAnswerHandler()
    {
        uictrl.OnClickHotAnswerHandler();
    }

    public void OnWriteAnswerHandler()
    {
        uictrl.OnWriteAnswerHandler();
    }

    public void OnSendMoreQues()
    {
        uictrl.OnSendMoreQues();
    }

    public void OnReturnHandler()
    {
        uictrl.OnReturnHandler();
    }
}
