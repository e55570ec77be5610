/*
 * Gives its controller an item root, a scroll view and a nullTrans transform, and relays the
 * return click.
 */
using UnityEngine;
[UIClass("UI/User/ExchangeHistoryPanel")]
public class UIViewExchangeHistoryPanel : UIViewBase
{
    public E.UICtrlExchangeHistoryPanel uictrl;
    public Transform ItemRoot;
    public UIScrollView ScrollView;
    public Transform nullTrans;
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
