/*
 * Holds the panel's scroll view and item root and passes the return click on to uictrl.
 */
using UnityEngine;

public class UIViewLikeMePanel : UIViewBase
{
    public E.UICtrlLikeMePanel uictrl;

    public UIScrollView ScrollView;
    public Transform ItemRoot;

    public void OnReturnHandler()
    {
        uictrl.OnReturnHandler();
    }
}
