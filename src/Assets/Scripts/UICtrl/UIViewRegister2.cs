/*
 * Has the same widgets and handlers as UIViewRegister, but is bound to a UICtrlRegister2 through
 * uiCtrl. No input is read here either.
 */
using UnityEngine;

public class UIViewRegister2 : UIViewBase
{
    public E.UICtrlRegister2 uiCtrl;

    public UIInput PhoneNoInput;
    public UIInput UsernameInput;
    public UIInput PasswordInput;
    public UIInput CodeInput;
    public EasyImageButton CodeButton;

    public void OnSendSNSMsgHandler()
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
