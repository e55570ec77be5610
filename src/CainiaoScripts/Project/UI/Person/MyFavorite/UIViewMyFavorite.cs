/*
 * Exposes a scroll view and item root. Only the return click reaches uictrl.
 */
using UnityEngine;

public class UIViewMyFavorite : UIViewBase
{
    public E.UICtrlMyFavorite uictrl;

    public UIScrollView scrollview;
    public Transform ItemRoot;

    public void OnReturnHandler()
    {
        uictrl.OnReturnHandler();
    }
}
