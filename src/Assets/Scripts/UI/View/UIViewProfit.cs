/*
 * Holds the NGUI labels, sprites and containers of the profit screen, all assigned in the
 * Inspector, and forwards its four button clicks to the controller uictrl, which does the work.
 */
using UnityEngine;

public class UIViewProfit : UIViewBase {


    /// <summary>
    /// Must be assigned before any click arrives, since each handler calls it without a null check.
    /// </summary>
    public E.UICtrlProfit uictrl;

    public UILabel totalValue;

    public UILabel intValue;

    public UILabel flValue;

    public UILabel profitGainLoss;

    public UILabel daliyPorfit;

    public UILabel decimalvalue;

    public UILabel profitdaliy;

    /// <summary>
    /// Floating gain or loss, shown next to its percentage in floatProfitPercent.
    /// </summary>
    public UILabel floatProfit; //浮动盈亏

    public UILabel floatProfitPercent;

    /// <summary>
    /// Accumulated gain or loss, paired with accumuProfitPercent.
    /// </summary>
    public UILabel accumuProfit; //累计盈亏

    public UILabel accumuProfitPercent;

    public Transform profitDzpItemroot;

    public Transform profitGoodsItemroot;

    public Transform profitDzpItemParsent;

    public Transform profitGoodsItemParsent;

    public Transform profitIndex;

    public UISprite profitSprite;

    public UISprite profitTopBgSprite;

    public GameObject curPrice;

    public GameObject curWYprice;

    public GameObject decnum;

    public GameObject dayprofit;

    public GameObject dayprofit1;

    public GameObject dayProfitLabel;

    public GameObject datProfit1label;

    public UIScrollView Scrollview;

    /// <summary>
    /// 底部背景层
    /// </summary>
    public GameObject refreshBg;

    public UISprite bgSprite;

    public GameObject witeBg;

    public GameObject witeBg1;

    public GameObject defaultEffect;

    public UISprite top;

    public UISprite top2;

    public GameObject topTitle;

    public UISprite bg1;

    public UISprite bg2;

    /// <summary>
    /// 增值事件
    /// </summary>
    public void OnClickAccretion() {
        uictrl.OnClickAccretion();
    }

    /// <summary>
    /// 仓品事件
    /// </summary>
    public void OnClickCangpin() {
        uictrl.OnClickCangpin();
    }

    public void OnClickProfit() {
        uictrl.OnClickProfit();
    }

    public void OnClickRefresh() {
        uictrl.OnClickRefresh();
    }


}
