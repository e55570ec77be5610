/*
 * Exposes the item root, scroll view, refresh transform and title label to uictrl.
 * OnMoreDongtaiClickHandler forwards to OnMoreHandler, and return forwards unchanged.
 */
using UnityEngine;
[UIClass("UI/User/GetMyMessagepanel")]
public class UIViewGetMyMessagepanel : UIViewBase
{
    public E.UICtrlGetMyMessagepanel uictrl;
    public Transform ItemRoot;
    public UIScrollView ScrollView;
    public Transform refresh;
    public UILabel titleName;
    public void OnMoreDongtaiClickHandler()
    {
        uictrl.OnMoreHandler();
    }
    public void OnReturnHandler()
    {
        uictrl.OnReturnHandler();
    }
}
