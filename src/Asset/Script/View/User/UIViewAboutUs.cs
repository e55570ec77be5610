/*
 * Passes the return button's click straight on to the uictrl controller.
 */
using UnityEngine;

[UIClass("UI/User/AboutUs")]
public class UIViewAboutUs : UIViewBase
{
    public E.UICtrlAboutUs uictrl;

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
