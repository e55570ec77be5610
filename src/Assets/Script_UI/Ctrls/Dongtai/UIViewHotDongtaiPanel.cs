/*
 * Panel view with a scroll list and three buttons for E.UICtrlHotDongtaiPanel. Each handler
 * forwards to its own controller method, and this view holds no state about which one was chosen.
 */
using UnityEngine;

public class UIViewHotDongtaiPanel : UIViewBase
{
    public E.UICtrlHotDongtaiPanel uictrl;
    public UIScrollView ScrollView;
    public Transform ItemRoot;
    public UISprite titleBg;
    public UIButton daybn;
    public UIButton weekbn;
    public UIButton monthbn;

    public void OnDayDongtaiClickHandler()
    {
        uictrl.OnDayDongtaiClickHandler();
    }

    public void OnWeekClickHandler()
    {
        uictrl.OnWeekClickHandler();
    }

    public void OnMonthDongtaiClickHandler()
    {
        uictrl.OnMonthDongtaiClickHandler();
    }
}
