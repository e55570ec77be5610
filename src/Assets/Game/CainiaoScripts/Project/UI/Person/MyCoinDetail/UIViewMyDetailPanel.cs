/*
 * Scroll list view for E.UICtrlMyDetailPanel whose single return handler forwards to the
 * controller.
 */
using UnityEngine;

public class UIViewMyDetailPanel : UIViewBase
{
    public E.UICtrlMyDetailPanel uictrl;

    public UIScrollView ScrollView;
    public Transform ItemRoot;

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
