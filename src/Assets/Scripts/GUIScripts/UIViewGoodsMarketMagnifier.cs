/*
 * Holds the widgets of the enlarged goods market view: summary price labels, collect buttons, the
 * three graph controllers, period buttons and the graph readout. Every public method only
 * forwards, without arguments, to the same-named method on uictrl, so all switching between graphs
 * and periods happens there. uictrl must be set before the first event.
 */
using UnityEngine;

public class UIViewGoodsMarketMagnifier : UIViewBase
{
    public E.UICtrlGoodsMarketMagnifier uictrl;
    public UIScrollView ScrollView;

    public UILabel NameLabel;
    public UILabel RecentPriceLabel;
    public Transform Topdownroot;
    public UILabel TopdownLabel;
    public UILabel TopdownRateLabel;
    public UILabel ChangeRateLabel;
    public UILabel LowPriceLabel;
    public UILabel OpenPriceLabel;
    public UILabel TopPriceLabel;
    public GameObject GoodsGo;

    /// <summary>
    /// hideCollectButton and hideUncollectButton are a second collect/uncollect pair held next to
    /// the visible one. This view does not choose between the two pairs.
    /// </summary>
    public UIButton CollectButton;
    public UIButton UncollectButton;
    public UIButton hideCollectButton;
    public UIButton hideUncollectButton;

    public E.UICtrlMinDealGraph MinDealGraph;
    public E.UICtrlKDealsGraph KDealGraph;
    public E.UICtrlFiveMinDealGraph FiveMinGraph;
    /// <summary>
    /// The period buttons here are EasyImageButton, not the UIButton used in UIViewGoodsMarket, so
    /// code shared by both views cannot assume one button type.
    /// </summary>
    public EasyImageButton DayDataButton;
    public EasyImageButton WeekDataButton;
    public EasyImageButton MonthDataButton;
    public EasyImageButton MinDataButton;
    public EasyImageButton FiveMinDataButton;
    public GameObject PreMinButton;
    public GameObject NextMinButton;
    public GameObject tuli;
    public GameObject GraphDataGo;
    public UILabel TimeLabel;
    public UILabel GraphPriceLabel;
    public UILabel MeanLabel;
    public UILabel GraphTopDownLabel;
    public UILabel GraphCountLabel;

    public void OnReturnMagnifier()
    {
        uictrl.OnReturnMagnifier();
    }

    public void OnMinDataClickHandler()
    {
        uictrl.OnMinDataClickHandler();
    }

    public void OnFiveMinDataClickHandler()
    {
        uictrl.OnFiveMinDataClickHandler();
    }

    public void OnDailyDataClickHandler()
    {
        uictrl.OnDailyDataClickHandler();
    }

    public void OnWeekDataClickHandler()
    {
        uictrl.OnWeekDataClickHandler();
    }

    public void OnMonthDataClickHandler()
    {
        uictrl.OnMonthDataClickHandler();
    }

    public void OnPreMinDayClickHandler()
    {
        uictrl.OnPreMinDayClickHandler();
    }

    public void OnNextMinDayClickHandler()
    {
        uictrl.OnNextMinDayClickHandler();
    }

    public void OnCollectClickHandler()
    {
        uictrl.OnCollectClickHandler();
    }

    public void OnUncollectClickHandler()
    {
        uictrl.OnUncollectClickHandler();
    }

    /// <summary>
    /// The confirm and cancel clicks forward separately. No pending-confirmation state is kept
    /// between them in this view.
    /// </summary>
    public void OnSureUncollectClickHandler()
    {
        uictrl.OnSureUncollectClickHandler();
    }

    public void OnNoUncollectClickHandler()
    {
        uictrl.OnNoUncollectClickHandler();
    }

    public void OnPreWarningClickHandler()
    {
        uictrl.OnPreWarningClickHandler();
    }

    public void OnNextHangqingClickHandler()
    {
        uictrl.OnNextHangqingClickHandler();
    }

    public void OnBeforeHangqingClickHandler()
    {
        uictrl.OnBeforeHangqingClickHandler();
    }

    public void OnShareClickHandler()
    {
        uictrl.OnShareClickHandler();
    }

    public void OnCommentClickHandler()
    {
        uictrl.OnCommentClickHandler();
    }
}
