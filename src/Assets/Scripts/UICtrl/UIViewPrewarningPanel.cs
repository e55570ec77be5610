/*
 * Holds the warning list root and the edit and finish buttons. Edit, finish and return clicks are
 * relayed to uictrl, and the buttons are never toggled here.
 */
using UnityEngine;

public class UIViewPrewarningPanel : UIViewBase
{
    public E.UICtrlPrewarningPanel uictrl;

    public Transform PrewarningRoot;
    public UIButton EditButton;
    public UIButton FinishButton;

    public void OnEditClickHandler()
    {
        uictrl.OnEditClickHandler();
    }

    public void OnFinishClickHandler()
    {
        uictrl.OnFinishClickHandler();
    }

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
