/*
 * Activity page view that keeps the content root and the marketstate object for its controller.
 * Each of its six click handlers goes straight to the same-named method on uictrl.
 */
using UnityEngine;

public class UIViewDallanorActivity : UIViewBase
{
    public E.UICtrlDallanorActivity uictrl;
    public Transform root;
    public GameObject marketstate;

    public void OnReturnClick()
    {
        uictrl.OnReturnClick();
    }

    public void OnClickMarket()
    {
        uictrl.OnClickMarket();
    }

    public void OnClickHongbiDetail()
    {
        uictrl.OnClickHongbiDetail();
    }

    public void OnClickHongbiRule()
    {
        uictrl.OnClickHongbiRule();
    }

    public void OnClickExchangeMarket()
    {
        uictrl.OnClickExchangeMarket();
    }

    public void OnClickHidMarket()
    {
        uictrl.OnClickHidMarket();
    }
}
