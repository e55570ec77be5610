/*
 * Exposes the comment input and the finish button. Send and return clicks go straight to uictrl,
 * and nothing here reads the input text.
 */
using UnityEngine;

public class UIViewInformationCommentPanel : UIViewBase
{
    public E.UICtrlInformationCommentPanel uictrl;
    public UIInput CommentInput;
    public UIButton FinishButton;

    public void OnSendClickHandler()
    {
        uictrl.OnSendClickHandler();
    }

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
