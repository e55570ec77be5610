/*
 * Exposes the item root for the image choices and relays the return and load clicks to uictrl.
 */
using UnityEngine;
[UIClass("UI/User/ChooseImage")]
public class UIViewChooseImagePanel : UIViewBase
{
    public Transform ItemRoot;
    public E.UICtrlChooseImagePanel uictrl;
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
    public void OnLoadClickHandler()
    {
        uictrl.OnLoadClickHandler();
    }
}
