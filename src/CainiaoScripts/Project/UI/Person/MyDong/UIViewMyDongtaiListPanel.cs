/*
 * Exposes the list's scroll view and item root. Only the return click is forwarded to uictrl.
 */
using UnityEngine;

public class UIViewMyDongtaiListPanel : UIViewBase
{
    public E.UICtrlMyDongtaiListPanel uictrl;

    public UIScrollView ScrollView;
    public Transform ItemRoot;

    public void OnReturnHandler()
    {
        uictrl.OnReturnHandler();
    }
}
