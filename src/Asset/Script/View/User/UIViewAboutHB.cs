/*
 * Forwards the return button's click to the controller held in uictrl.
 */
using UnityEngine;

[UIClass("UI/User/AboutHB")]
public class UIViewAboutHB : UIViewBase
{
    public E.UICtrlAboutHB uictrl;
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
