/*
 * Another user's profit screen. It holds the scroll view, background GameObjects, value and profit
 * labels, and the parent and root transforms for two item lists. Refresh and return clicks are
 * relayed to uictrl with no arguments. No code in this class writes to the labels or toggles the
 * GameObjects.
 */
using UnityEngine;

public class UIViewOtherUserProfit : UIViewBase
{
    public E.UICtrlOtherUserProfit uictrl;

    public UIScrollView Scrollview;
    public GameObject refreshBg;
    public GameObject defaultEffect;
    public UILabel userName;
    public UISprite bgSprite;
    public GameObject witeBg;
    public GameObject witeBg1;

    public GameObject curPrice;
    public GameObject curWYprice;
    public GameObject decnum;
    public GameObject dayprofit;
    public GameObject dayprofit1;
    public GameObject dayProfitLabel;
    public GameObject datProfit1label;

    public UILabel totalValue;
    public UILabel intValue;
    public UILabel flValue;
    public UILabel decimalvalue;
    public UILabel profitdaliy;
    public UILabel daliyPorfit;
    public UILabel profitGainLoss;
    public UILabel floatProfit;
    public UILabel floatProfitPercent;
    public UILabel accumuProfit;
    public UILabel accumuProfitPercent;

    public Transform profitDzpItemParsent;
    public Transform profitDzpItemroot;
    public Transform profitGoodsItemParsent;
    public Transform profitGoodsItemroot;

    /// <summary>
    /// Forwards directly, so an unassigned uictrl throws NullReferenceException here.
    /// </summary>
    public void OnClickRefresh()
    {
        uictrl.OnClickRefresh();
    }

    public void OnClickReturn()
    {
        uictrl.OnClickReturn();
    }
}
