/*
 * Holds the content input and contentNum label for uictrl, and relays the return, submit and
 * text-change events with no checks of its own.
 */
using UnityEngine;
[UIClass("UI/User/IntroductionPanel")]
public class UIViewIntroductionPanel : UIViewBase
{
    public E.UICtrlIntroductionPanel uictrl;
    public UIInput ContentInput;
    public UILabel contentNum;
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }

    public void OnSubmitClickHandler()
    {
        uictrl.OnSubmitClickHandler();
    }
    public void OnChangeText()
    {
        uictrl.OnChangeText();
    }
}
