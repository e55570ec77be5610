/*
 * Holds the proposal input and the success-tip transform. Submit, success-tip, continue and return
 * calls go to uictrl, and the input is never read here.
 */
using UnityEngine;

public class UIViewProposalPanel : UIViewBase
{
    public E.UICtrlProposalPanel uictrl;

    public UIInput ContentInput;
    public Transform sucessTips;

    public void OnSubmitClickHandler()
    {
        uictrl.OnSubmitClickHandler();
    }

    public void SuccessTips()
    {
        uictrl.SuccessTips();
    }

    public void SuccessContinue()
    {
        uictrl.SuccessContinue();
    }

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
