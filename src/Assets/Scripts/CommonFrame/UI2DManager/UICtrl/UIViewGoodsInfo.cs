/*
 * Holds the widgets of the goods information list: header labels, a scroll view with its item
 * root, four Gray/Red object pairs, and labels for counts, turnover, market value and flows. Each
 * public method only forwards, without arguments, to the same-named method on uictrl. That
 * includes UpdateMarketmentCapital, which is not a click. No switching or formatting happens here,
 * so uictrl must be set before any of these methods runs.
 */
using UnityEngine;

public class UIViewGoodsInfo : UIViewBase
{
    public E.UICtrlGoodsInfo uictrl;
    public UIScrollView ScrollView;
    public Transform GoodsInfoRoot;
    public UILabel DzpNameLabel;
    public UILabel GoodsNameLabel;
    public UILabel NewPriceLabel;
    public UILabel GoodsInfoTypeLabel;
    /// <summary>
    /// NewTop, NewDown, Top and Down each come as a Gray and a Red object. This view only keeps
    /// them, and which one is active is set from outside.
    /// </summary>
    public GameObject NewTopGray;
    public GameObject NewTopRed;
    public GameObject NewDownGray;
    public GameObject NewDownRed;
    public GameObject TopGray;
    public GameObject TopRed;
    public GameObject DownGray;
    public GameObject DownRed;
    public UISprite TishiSprite;
    public UISprite TishiZhangFu;
    public UILabel upLabel;
    public UILabel downLabel;
    public UILabel stopLabel;
    public UILabel flatpanLabel;
    public UILabel dealCountLabel;
    public UILabel turnVolumeLabel;
    public UILabel marketValueLabel;
    public UILabel infllowLabel;
    public UILabel oullowLabel;
    public UILabel fllowLabel;

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }

    public void OnReturnQuotation()
    {
        uictrl.OnReturnQuotation();
    }

    public void OnMoveToTheTop()
    {
        uictrl.OnMoveToTheTop();
    }

    public void UpdateMarketmentCapital()
    {
        uictrl.UpdateMarketmentCapital();
    }

    public void OnCangpinClickHandler()
    {
        uictrl.OnCangpinClickHandler();
    }

    public void OnNowPriceClickHandler()
    {
        uictrl.OnNowPriceClickHandler();
    }

    public void OnZhangdieClickHandler()
    {
        uictrl.OnZhangdieClickHandler();
    }

    public void OnNextHangqingClickHandler()
    {
        uictrl.OnNextHangqingClickHandler();
    }

    public void OnBeforeHangqingClickHandler()
    {
        uictrl.OnBeforeHangqingClickHandler();
    }
}
