/*
 * Scroll list view for E.UICtrlHeadImagePanel; its return handler forwards to the controller
 * unchanged.
 */
using UnityEngine;

public class UIViewHeadImagePanel : UIViewBase
{
    public E.UICtrlHeadImagePanel uictrl;
    public UIScrollView ScrollView;
    public Transform ItemRoot;

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
