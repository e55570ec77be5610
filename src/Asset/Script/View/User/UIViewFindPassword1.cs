/*
 * Holds the phone number and code inputs and the code button for uiCtrl. The get-code click calls
 * OnSendSNSMsgHandler, and submit and return pass through.
 */
using UnityEngine;

[UIClass("UI/User/FindPassword1")] 
public class UIViewFindPassword1 : UIViewBase
{
    public E.UICtrlFindPassword1 uiCtrl;
    public UIInput PhoneNoInput;
    public UIInput CodeInput;
    public EasyImageButton CodeButton;

    public void OnGetPhoneNoCode()
    {
        uiCtrl.OnSendSNSMsgHandler();
    }

    public void OnSubmit()
    {
        uiCtrl.OnSubmit();
    }

    public void OnReturnHandler()
    {
        uiCtrl.OnReturnHandler();
    }
}
