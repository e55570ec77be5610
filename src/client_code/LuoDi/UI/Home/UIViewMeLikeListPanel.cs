/*
 * Holds the list's scroll view and item root, and forwards the clear and return calls to uictrl.
 */
using UnityEngine;

public class UIViewMeLikeListPanel : UIViewBase
{
    public E.UICtrlMeLikeListPanel uictrl;

    public UIScrollView ScrollView;
    public Transform ItemRoot;

    public void clear()
    {
        uictrl.clear();
    }

    public void OnReturnHandler()
    {
        uictrl.OnReturnHandler();
    }
}
