/*
 * Scene references for the holdings list: rows root, empty state, recent-visit area, name and
 * price labels, and red and gray sort-indicator objects.
 */
using UnityEngine;

public class UIViewCangpin : UIViewBase
{
    public E.UICtrlCangpin uictrl;
    public Transform SelfOptionRoot;
    public GameObject EmptyGo;
    public Transform RecentVisitTrans;
    public UIScrollView ScrollView;
    public UILabel GoodsInfoTypeLabel;
    public UILabel GoodsNameLabel;
    public UILabel NewPriceLabel;
    public GameObject NewTopRed;
    public GameObject NewTopGray;
    public GameObject NewDownRed;
    public GameObject NewDownGray;
    public GameObject TopRed;
    public GameObject TopGray;
    public GameObject DownRed;
    public GameObject DownGray;
    public UISprite titleLine;

    /// <summary>
    /// Refresh, price, change and holdings header clicks map one to one onto the controller, so
    /// uictrl must be set before any click.
    /// </summary>
    public void OnRefreshClickHandler()
    {
        uictrl.OnRefreshPanel();
    }
    public void OnNowPriceClickHandler()
    {
        uictrl.OnNowPriceClickHandler();
    }
    public void OnZhangdieClickHandler()
    {
        uictrl.OnZhangdieClickHandler();
    }
    public void OnCangpinClickHandler()
    {
        uictrl.OnCangpinClickHandler();
    }
}
