/*
 * Empty view for adding a feed post: holds the comment input and finish button and passes return
 * and send clicks to its controller in uictrl.
 */
using UnityEngine;
using LitJson;

public class UIViewAddDongtaiPanel : UIViewBase
{
    public E.UICtrlAddDongtaiPanel uictrl;

    public UIInput CommentInput;
    public UIButton FinishButton;
    
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }

    public void OnSendClickHandler()
    {
        uictrl.OnSendClickHandler();
    }
}
