/*
 * Holds the list panel's scroll view and row parent, and forwards the return button.
 */
using UnityEngine;
using E;
public class UIViewMyNewsListPanel : UIViewBase
{

    public E.UICtrlMyNewsListPanel uictrl;

    public UIScrollView scrollview;

    public Transform root;

    public void OnReturnClick()
    {
        uictrl.OnReturnClick();
    }

}
