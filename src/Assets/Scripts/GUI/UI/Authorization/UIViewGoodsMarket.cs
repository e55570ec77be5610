/*
 * Holds the widgets of the goods market screen: price summary labels, collect buttons, three graph
 * controllers with their period buttons and readout, hint sprites, and the comment, F10 and
 * announcement pages. Every public method only forwards, without arguments, to the same-named
 * method on uictrl. Behaviour therefore lives in the controller, and uictrl must be set before any
 * event fires.
 */
using UnityEngine;

public class UIViewGoodsMarket : UIViewBase
{
    public E.UICtrlGoodsMarket uictrl;
    public UIScrollView ScrollView;
    public GameObject gO;
    /// <summary>
    /// Only held here. OnPanelTweenPositionFinish forwards without reading it.
    /// </summary>
    public TweenPosition tweenPos;

    public UILabel NameLabel;
    public UILabel RecentPriceLabel;
    public Transform Topdownroot;
    public UILabel TopdownLabel;
    public UILabel TopdownRateLabel;
    public UILabel DealPrice;
    public UILabel DealCountLabel;
    public UILabel ChangeRateLabel;
    public UILabel TotalPriceLabel;
    public UILabel LowPriceLabel;
    public UILabel OpenPriceLabel;
    public UILabel TopPriceLabel;
    public UILabel YsPriceLabel;
    public UILabel PublishPriceLabel;
    public UILabel NowPriceLabel;
    public UILabel stubSpriteTime;
    public UILabel stubState;
    public UILabel infllowLabel;
    public UILabel outfllowLabel;
    public Transform outfllowpos;
    public GameObject moveMentCapital;
    public GameObject DzpGo;
    public GameObject GoodsGo;

    public UIButton CollectButton;
    public UIButton UncollectButton;

    /// <summary>
    /// These three are controllers in their own right. The view only keeps references to them.
    /// </summary>
    public E.UICtrlMinDealGraph MinDealGraph;
    public E.UICtrlKDealsGraph KDealGraph;
    public E.UICtrlFiveMinDealGraph FiveMinGraph;
    /// <summary>
    /// The minute, five-minute, day, week and month buttons exist twice, the second set named with
    /// Index. There is one handler per period and none per set, so a handler cannot tell which set
    /// was pressed.
    /// </summary>
    public UIButton DayDataButton;
    public UIButton WeekDataButton;
    public UIButton MonthDataButton;
    public UIButton MinDataButton;
    public UIButton FiveMinDataButton;
    public UIButton DayDataIndexButton;
    public UIButton WeekDataIndexButton;
    public UIButton MonthDataIndexButton;
    public UIButton MinDataIndexButton;
    public UIButton FiveMinDataIndexButton;
    /// <summary>
    /// Both label arrays are sized and filled outside this code.
    /// </summary>
    public UILabel[] NormaleLabel;
    public UILabel[] IndexLabel;
    public GameObject norIndexButton;
    public GameObject indexButton;
    public GameObject PreMinButton;
    public GameObject NextMinButton;
    public GameObject tuli;
    public GameObject GraphDataGo;
    public UILabel TimeLabel;
    public UILabel GraphPriceLabel;
    public UILabel MeanLabel;
    public UILabel GraphTopDownLabel;
    public UILabel GraphCountLabel;

    /// <summary>
    /// The two hint sprites each have their own handler: OnCloseTishi and OnClickTishiMoni.
    /// </summary>
    public UISprite TishiFull;
    public UISprite TishiMoni;

    /// <summary>
    /// The pinglun object and the three scroll views match the Pinglun, F10 and Announcement values
    /// of Epinglun by name. CommentCtrl and F10InfoCtrl are controllers held alongside them.
    /// </summary>
    public GameObject pinglun;
    public UILabel panelName;
    public UILabel CommentCountLabel;
    public E.UICtrlComment CommentCtrl;
    public E.UICtrlF10Info F10InfoCtrl;
    public UIScrollView commentPanel;
    public UIScrollView f10Panel;
    public UIScrollView announcementPanel;
    public GameObject AnnouncementBG;
    public Transform GoodsInformation;
    public GameObject refreshBg;

    public void OnCloseTishi()
    {
        uictrl.OnCloseTishi();
    }

    public void OnClickTishiMoni()
    {
        uictrl.OnClickTishiMoni();
    }

    public void OnClickPricePointsButton()
    {
        uictrl.OnClickPricePointsButton();
    }

    public void OnClickLargeSingleButton()
    {
        uictrl.OnClickLargeSingleButton();
    }

    public void OnClickStubSprite()
    {
        uictrl.OnClickStubSprite();
    }

    /// <summary>
    /// The period handlers carry no period value; the method chosen on uictrl is the only
    /// difference.
    /// </summary>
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

    /// <summary>
    /// Stepping to the previous or next day is likewise split into two argument-free handlers.
    /// </summary>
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

    public void OnAllGoodsClickHandler()
    {
        uictrl.OnAllGoodsClickHandler();
    }

    public void OnShareClickHandler()
    {
        uictrl.OnShareClickHandler();
    }

    public void OnCommentClickHandler()
    {
        uictrl.OnCommentClickHandler();
    }

    public void OnClickSimulationProfit()
    {
        uictrl.OnClickSimulationProfit();
    }

    /// <summary>
    /// Relays the end of a tween as a plain call, with no tween data.
    /// </summary>
    public void OnPanelTweenPositionFinish()
    {
        uictrl.OnPanelTweenPositionFinish();
    }

    public void OnPingLunSceneClickHandler()
    {
        uictrl.OnPingLunSceneClickHandler();
    }

    public void OnPingLunPanelReturnHandler()
    {
        uictrl.OnPingLunPanelReturnHandler();
    }

    public void OnF10SceneClickHandler()
    {
        uictrl.OnF10SceneClickHandler();
    }

    public void OnAnnouncementSecneClickHandler()
    {
        uictrl.OnAnnouncementSecneClickHandler();
    }

    /// <summary>
    /// MovePosition and OnReturnEvent are forwarded exactly like the click handlers.
    /// </summary>
    public void MovePosition()
    {
        uictrl.MovePosition();
    }

    public void OnClickMovementCapital()
    {
        uictrl.OnClickMovementCapital();
    }

    public void OnClickMagnifier()
    {
        uictrl.OnClickMagnifier();
    }

    public void OnAnnouncemetMoreHandler()
    {
        uictrl.OnAnnouncemetMoreHandler();
    }

    public void OnReturnEvent()
    {
        uictrl.OnReturnEvent();
    }
}
