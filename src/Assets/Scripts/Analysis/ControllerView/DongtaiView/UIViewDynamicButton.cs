/*
 * Button view with a title label and scroll view; its click forwards to E.UICtrlDynamicButton.
 */
using UnityEngine;

public class UIViewDynamicButton : UIViewBase
{
    public E.UICtrlDynamicButton uictrl;
    public UILabel title;
    public UIScrollView scrollView;

    public void OnClickDynamicButton()
    {
        uictrl.OnClickDynamicButton();
    }
}
