/*
 * Login view that exposes the phone number and password inputs. It forwards each button click
 * unchanged to the same-named method on uiCtrl, which must be assigned before any click arrives.
 */
using UnityEngine;

public class UIViewLogin : UIViewBase
{
    public E.UICtrlLogin uiCtrl;

    public UIInput PhoneNoInput;
    public UIInput PasswordInput;

    public void OnSubmit()
    {
        uiCtrl.OnSubmit();
    }

    public void OnRegisterClickHandler()
    {
        uiCtrl.OnRegisterClickHandler();
    }

    public void OnAboutUsClickHanlder()
    {
        uiCtrl.OnAboutUsClickHanlder();
    }

    public void OnSendCommentClickHandler()
    {
        uiCtrl.OnSendCommentClickHandler();
    }

    public void OnForgetPasswordHandler()
    {
        uiCtrl.OnForgetPasswordHandler();
    }

    public void OnAboutHBClickHandler()
    {
        uiCtrl.OnAboutHBClickHandler();
    }
}
