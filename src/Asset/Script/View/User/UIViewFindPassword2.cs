/*
 * Holds two password inputs for uiCtrl and relays the submit and return clicks to it without
 * reading them.
 */
using UnityEngine;

[UIClass("UI/User/FindPassword2")] 
public class UIViewFindPassword2 : UIViewBase
{
    public E.UICtrlFindPassword2 uiCtrl;
    public UIInput PasswordInput1;
    public UIInput PasswordInput2;
    
    public void OnSubmit()
    {
        uiCtrl.OnSubmit();
    }

    public void OnReturnHandler()
    {
        uiCtrl.OnReturnHandler();
    }
}
