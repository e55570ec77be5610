/*
 * Drives a single goods market screen: it fills price labels from the market data cache, switches
 * between a minute chart, a five-day chart and daily, weekly and monthly candle charts, and hosts
 * a slide-up panel that shows comments, F10 information or announcements. Data arrives through
 * named event listeners: Awake registers the long-lived ones, and Open adds the chart and long
 * press listeners that Close removes. Most handlers send a request and also redraw from whatever
 * is already cached, then redraw again when the matching event fires; the id-taking redraw
 * handlers drop ids other than MarketManager's current Goodsid. While the screen is open, Update
 * polls a refresh every three seconds.
 */
namespace E
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    [UICtrlBase]
    public class UICtrlGoodsMarket : UICtrlViewRelateBase<UIViewGoodsMarket>
    {
        public UIWidget.Pivot contentPivot = UIWidget.Pivot.Bottom;
        /// <summary>
        /// Four lookup maps keyed by the five chart types Daily, Week, Month, Min and FiveMin,
        /// filled in Init. ChangeDataPanel uses them to restyle the old and new tabs, so every type
        /// it is given must be a key here.
        /// </summary>
        private Dictionary<EKDealData, UIButton> _dataButtonDic = new Dictionary<EKDealData, UIButton>();
        private Dictionary<EKDealData, UIButton> _dataIndexButtonDic = new Dictionary<EKDealData, UIButton>();
        private Dictionary<EKDealData, UILabel> _dataIndexLabelDic = new Dictionary<EKDealData, UILabel>();
        private Dictionary<EKDealData, UILabel> _dataNormaleLabelDic = new Dictionary<EKDealData, UILabel>();
        /// <summary>
        /// Chart type on screen. None means no chart has been selected yet, and ChangeDataPanel
        /// then skips restyling an old tab.
        /// </summary>
        private EKDealData _curDealData;
        /// <summary>
        /// Which day of minute data the minute chart shows. The day buttons clamp it between Now
        /// and FourDay, and OnMinDataClickHandler resets it to Now.
        /// </summary>
        private EMinDataType _curMinData;
        /// <summary>
        /// Slide-up content last applied by ChangePingLunPanel, used to skip repeated switches;
        /// _curtype records the same choice for MovePosition.
        /// </summary>
        private Epinglun _curPingLun;
        /// <summary>
        /// Filled lazily by Instance.
        /// </summary>
        private static UICtrlGoodsMarket _instance;
        /// <summary>
        /// Announcement rows, placed 190 units apart by OnUpdateGoodsInformationList; Height counts
        /// the active ones.
        /// </summary>
        private UIItemPool<UICtrlInformationListItem> _announcementItemPool = new UIItemPool<UICtrlInformationListItem>();
        /// <summary>
        /// Holds the single extra row placed after the last announcement.
        /// </summary>
        private UIItemPool<UICtrlItemMoreInformation> _getMoreItemPool = new UIItemPool<UICtrlItemMoreInformation>();
        /// <summary>
        /// Real time of the last automatic refresh in Update.
        /// </summary>
        private float _lastUpdateTime;
        /// <summary>
        /// Yesterday's closing price copied in UpdateMarketData and exposed through YsPrice.
        /// </summary>
        private float _ysprice;
        /// <summary>
        /// While true, Update redraws the candle charts every frame.
        /// </summary>
        public bool fingerCanScale;
        /// <summary>
        /// Refreshed by UpdateMarketData. It may be null until the market data cache holds the
        /// current id, and several click handlers dereference it directly.
        /// </summary>
        private GoodsInfo _goodsinfo;
        private UICtrlCommonTips _ctrlTiops;
        private string _goodsName;
        private Epinglun _curtype;
        /// <summary>
        /// Announcement articles last shown; replaced by OnUpdateGoodsInformationList and emptied
        /// by Clear.
        /// </summary>
        private List<EArticleItem> itemlist = new List<EArticleItem>();
        /// <summary>
        /// Set false by RefreshPanel and true just before switching to the magnifier view; nothing
        /// in this class reads it.
        /// </summary>
        public bool setDetailPosition;
        /// <summary>
        /// False while a comment, F10 or announcement panel is up. SwipeLeftEvent then closes that
        /// panel instead of leaving the screen.
        /// </summary>
        private bool isCanReturn = true;
        /// <summary>
        /// Cleared whenever another panel is opened from this screen and set again when the
        /// slide-up panel closes; this class only writes it.
        /// </summary>
        private bool isCanLandProfit = true;

        public EKDealData CurDealData
        {
            get
            {
                return this._curDealData;
            }
        }

        /// <summary>
        /// Falls back to GUIManager.GetUI on first access and caches the result; if GetUI returns
        /// null, the next access asks again.
        /// </summary>
        public static UICtrlGoodsMarket Instance
        {
            get
            {
                UICtrlGoodsMarket otherInstance = UICtrlGoodsMarket._instance == null ? GUIManager.Instance.GetUI<UICtrlGoodsMarket>() : UICtrlGoodsMarket._instance;
                UICtrlGoodsMarket._instance = otherInstance;
                return otherInstance;
            }
        }

        public bool IsCanLandProfit
        {
            get
            {
                return this.isCanLandProfit;
            }
            set
            {
                this.isCanLandProfit = value;
            }
        }

        public float YsPrice
        {
            get
            {
                return this._ysprice;
            }
        }

        public GoodsInfo GoodsInfo
        {
            get
            {
                return this._goodsinfo;
            }
        }

        /// <summary>
        /// Adds 190 for each active announcement row, the same step used to place them. For
        /// example, four active rows give 760, which MovePosition compares with 845.
        /// </summary>
        public int Height
        {
            get
            {
                int height = 0;
                for (int i = 0; i < this._announcementItemPool.Count; i++)
                {
                    UICtrlInformationListItem currentItem = this._announcementItemPool.GetItem(i);
                    if ((currentItem != null) && currentItem.UITrans.gameObject.activeSelf)
                    {
                        height += 190;
                    }
                }
                return height;
            }
        }

        /// <summary>
        /// Not stored here: it is always the id held by MarketManager, so changing the goods there
        /// changes what every handler below treats as current.
        /// </summary>
        public int Goodsid
        {
            get
            {
                return MarketManager.Instance.Goodsid;
            }
        }

        public string GoodsName
        {
            get
            {
                return this._goodsName;
            }
        }

        /// <summary>
        /// Listeners added here stay across Open and Close. Three different events all rebuild the
        /// announcement list, and the move-in animation is chosen here as well.
        /// </summary>
        public override void Awake()
        {
            base.AddListener("OnSelfOptionGoodsUpdate", new Callback(this.OnSelfOptionGoodsUpdate));
            base.AddListener("OnGoodsInfoChange", new Callback(this.UpdateMarketData));
            base.AddListener("OnUpdateGoodsMarketComment", new Callback(this.OnUpdateGoodsMarketComment));
            base.AddListener("UpdatePinglunCount", new Callback(this.OnAddGoodsComment));
            base.AddListener<int>("OnDealLevelChange", new Callback<int>(this.UpdateThreeLevelPankou));
            base.AddListener<int>("OnDetailDataChange", new Callback<int>(this.UpdateDetailDataInfo));
            base.AddListener("OnUpdateGoodsInformationList", new Callback(this.OnUpdateGoodsInformationList));
            base.AddListener("UpdateGoodsInformation", new Callback(this.OnUpdateF10Information));
            base.AddListener("OnUpdateNewInformationArticleList", new Callback(this.OnUpdateGoodsInformationList));
            base.AddListener("OnUpdateInformationArticleList", new Callback(this.OnUpdateGoodsInformationList));
            base.AddListener("OnUpdateObjectMarketMentCapital", new Callback(this.UpdateMovementCapital));
            base.AddListener("UpdateCommentItemPool", new Callback(this.UpdateCommentItemPool));
            base.SetAnimInfoMoveIn();
        }

        /// <summary>
        /// Runs the base teardown first, then removes the chart and gesture listeners that Open
        /// registers together with the option update listener from Awake.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            base.RemoveListener<int>("OnGoodsKDealDataUpdate", new Callback<int>(this.updateKDealStock));
            base.RemoveListener<int>("OnGoodsKWeekDealDataUpdate", new Callback<int>(this.updateKWeekDealStock));
            base.RemoveListener<int>("OnGoodsKMonthDealDataUpdate", new Callback<int>(this.updateKMonthDealStock));
            base.RemoveListener<int, EMinDataType>("OnGoodsMinDealUpdate", new Callback<int, EMinDataType>(this.updateMinDealStock));
            base.RemoveListener("OnSelfOptionGoodsUpdate", new Callback(this.OnSelfOptionGoodsUpdate));
            base.RemoveListener<LongPressGesture>("LongPressEvent", new Callback<LongPressGesture>(this.LongPressEvent));
        }

        /// <summary>
        /// Builds the tab maps after base.Init succeeds. The full screen tip check runs before its
        /// PlayerPrefs key is written, so it compares against the value saved on a previous run and
        /// shows the tip only while that value differs from firstTip.
        /// </summary>
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            base._cachedView.uictrl = this;
            this.OnClickTishiFullHandler();
            UnityEngine.PlayerPrefs.SetInt("全屏提示", GUIManager.Instance.firstTip);
            this._dataButtonDic.Add(EKDealData.Daily, base._cachedView.DayDataButton);
            this._dataButtonDic.Add(EKDealData.Week, base._cachedView.WeekDataButton);
            this._dataButtonDic.Add(EKDealData.Month, base._cachedView.MonthDataButton);
            this._dataButtonDic.Add(EKDealData.Min, base._cachedView.MinDataButton);
            this._dataButtonDic.Add(EKDealData.FiveMin, base._cachedView.FiveMinDataButton);
            this._dataIndexButtonDic.Add(EKDealData.Daily, base._cachedView.DayDataIndexButton);
            this._dataIndexButtonDic.Add(EKDealData.Week, base._cachedView.WeekDataIndexButton);
            this._dataIndexButtonDic.Add(EKDealData.Month, base._cachedView.MonthDataIndexButton);
            this._dataIndexButtonDic.Add(EKDealData.Min, base._cachedView.MinDataIndexButton);
            this._dataIndexButtonDic.Add(EKDealData.FiveMin, base._cachedView.FiveMinDataIndexButton);
            // Index i of NormaleLabel and IndexLabel must line up with the order Daily, Week,
            // Month, Min, FiveMin used for the button maps.
            this._dataNormaleLabelDic.Add(EKDealData.Daily, base._cachedView.NormaleLabel[0]);
            this._dataNormaleLabelDic.Add(EKDealData.Week, base._cachedView.NormaleLabel[1]);
            this._dataNormaleLabelDic.Add(EKDealData.Month, base._cachedView.NormaleLabel[2]);
            this._dataNormaleLabelDic.Add(EKDealData.Min, base._cachedView.NormaleLabel[3]);
            this._dataNormaleLabelDic.Add(EKDealData.FiveMin, base._cachedView.NormaleLabel[4]);
            this._dataIndexLabelDic.Add(EKDealData.Daily, base._cachedView.IndexLabel[0]);
            this._dataIndexLabelDic.Add(EKDealData.Week, base._cachedView.IndexLabel[1]);
            this._dataIndexLabelDic.Add(EKDealData.Month, base._cachedView.IndexLabel[2]);
            this._dataIndexLabelDic.Add(EKDealData.Min, base._cachedView.IndexLabel[3]);
            this._dataIndexLabelDic.Add(EKDealData.FiveMin, base._cachedView.IndexLabel[4]);
            // FiveMinGraph gets an explicit Init here; the other graphs are only sized in Open.
            this._cachedView.FiveMinGraph.Init();
            return true;
        }

        /// <summary>
        /// After the base open, resets the capital labels to a dash placeholder and requests three
        /// level quotes, capital movement and the first 10 comments for the current id. It then
        /// sizes the graphs, draws cached minute data, refreshes the header, restores the chart
        /// chosen in the magnifier, and finally opens or closes the comment panel from the last
        /// return cache entry.
        /// </summary>
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            this._cachedView.commentPanel.gameObject.SetActive(true);
            this._cachedView.outfllowLabel.text = "--";
            this._cachedView.infllowLabel.text = "--";
            AppManager.Instance.MarketData.SendGetThreeLevelInfo(this.Goodsid);
            HttpNetworkManager.Instance.SendGetMarketMentCapital(MarketManager.Instance.CurDzp, MarketManager.Instance.Goodsid);
            AppManager.Instance.CommentData.SendGetNewCommentList(EContentType.Goods, this.Goodsid, 10, null);
            // The same position and clip offset pair is set in OnPingLunSceneClickHandler, so the
            // comment panel starts at the same scroll offset on both paths.
            this._cachedView.commentPanel.transform.localPosition = new Vector3(0f, -1f, 0f);
            this._cachedView.commentPanel.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 1f);
            base.AddListener<LongPressGesture>("LongPressEvent", new Callback<LongPressGesture>(this.LongPressEvent));
            base.AddListener<int, EMinDataType>("OnGoodsMinDealUpdate", new Callback<int, EMinDataType>(this.updateMinDealStock));
            base.AddListener<int>("OnGoodsKDealDataUpdate", new Callback<int>(this.updateKDealStock));
            base.AddListener<int>("OnGoodsKWeekDealDataUpdate", new Callback<int>(this.updateKWeekDealStock));
            base.AddListener<int>("OnGoodsKMonthDealDataUpdate", new Callback<int>(this.updateKMonthDealStock));
            // All three graphs get identical heights so switching tabs keeps the layout steady.
            this._cachedView.MinDealGraph.Height = 260f;
            this._cachedView.MinDealGraph.CountHeight = 160f;
            this._cachedView.KDealGraph.Height = 260f;
            this._cachedView.KDealGraph.CountHeight = 160f;
            this._cachedView.FiveMinGraph.Height = 260f;
            this._cachedView.FiveMinGraph.CountHeight = 160f;
            this._cachedView.KDealGraph.MaxPoint = 0x43;
            this._cachedView.KDealGraph.pointInterval = 10f;
            this._cachedView.KDealGraph.KLineWidth = 6;
            this._cachedView.KDealGraph.KBarlineWidth = 2;
            this._cachedView.MinDealGraph.ShowLine(false);
            this._cachedView.FiveMinGraph.ShowLine(false);
            this._cachedView.KDealGraph.ShowLine(false);
            // Draws cached data for _curMinData before any reply arrives. The draw only happens if
            // Min is already the chart on screen.
            this.updateMinDealStock(this.Goodsid, this._curMinData);
            this.RefreshPanel();
            // The magnifier's CurDealData carries the chart choice across the switch to and from
            // landscape. Both None, which OnReturnEvent sets, and Min land on the minute chart
            // with comments preselected and quotes and trade details drawn.
            switch (UICtrlGoodsMarketMagnifier.Instance.CurDealData)
            {
                case EKDealData.None:
                case EKDealData.Min:
                    this._cachedView.MinDealGraph.SetPankouVisible(true);
                    this._cachedView.ScrollView.ResetPosition();
                    this.ChangePingLunPanel(Epinglun.Pinglun);
                    this.UpdateThreeLevelPankou(this.Goodsid);
                    this.UpdateDetailDataInfo(this.Goodsid);
                    this._cachedView.MinDealGraph.DetailDataScrollView.ResetPosition();
                    this.OnMinDataClickHandler();
                    break;

                case EKDealData.Daily:
                    this.OnDailyDataClickHandler();
                    break;

                case EKDealData.Week:
                    this.OnWeekDataClickHandler();
                    break;

                case EKDealData.Month:
                    this.OnMonthDataClickHandler();
                    break;

                case EKDealData.FiveMin:
                    this.OnFiveMinDataClickHandler();
                    break;
            }
            // With no return cache the comment panel is closed. Otherwise the last entry's common
            // flag is used: true means comments were closed when it was recorded, and false
            // reopens them.
            if (GUIManager.Instance.returnList.Count == 0)
            {
                this._cachedView.pinglun.SetActive(false);
                this.OnPingLunPanelReturnHandler();
                return true;
            }
            EReturnCach ReturnCache = GUIManager.Instance.returnList[GUIManager.Instance.returnList.Count - 1];
            if (ReturnCache.common)
            {
                this._cachedView.pinglun.SetActive(false);
                this.OnPingLunPanelReturnHandler();
                return true;
            }
            this.OnPingLunSceneClickHandler();
            Debug.Log("pinlun");
            return true;
        }

        /// <summary>
        /// Hides the zoom tip when the stored value equals firstTip. PlayerPrefs.GetInt returns 0
        /// for a missing key, so on a fresh install the tip shows unless firstTip is 0. The candle
        /// chart handlers call this and then store firstTip, so the tip is seen once per firstTip
        /// value.
        /// </summary>
        public void IsFirstLogin()
        {
            int firstTime = UnityEngine.PlayerPrefs.GetInt("放大提示");
            if (firstTime == GUIManager.Instance.firstTip)
            {
                this._cachedView.TishiFull.gameObject.SetActive(false);
            }
            else
            {
                this._cachedView.TishiFull.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Only acts while the screen is initialised and open.
        /// </summary>
        public void OnCloseTishi()
        {
            if (!this._isInit || !this._isOpen)
            {
                return;
            }
            this._cachedView.TishiFull.gameObject.SetActive(false);
        }

        /// <summary>
        /// Uses the same stored-value check as IsFirstLogin, for the full screen tip; Init writes
        /// that key right after calling this.
        /// </summary>
        public void OnClickTishiFullHandler()
        {
            if (!this._isInit)
            {
                return;
            }
            int firstTime = UnityEngine.PlayerPrefs.GetInt("全屏提示");
            if (firstTime == GUIManager.Instance.firstTip)
            {
                this._cachedView.TishiMoni.gameObject.SetActive(false);
            }
            else
            {
                this._cachedView.TishiMoni.gameObject.SetActive(true);
            }
        }

        public void OnClickTishiMoni()
        {
            if (!this._isInit)
            {
                return;
            }
            this._cachedView.TishiMoni.gameObject.SetActive(false);
        }

        /// <summary>
        /// Clears the lists and F10 content, drops the chart and long press listeners added in
        /// Open, and hides the comment panel. The listeners from Awake remain registered, which is
        /// why many handlers check _isInit or _isOpen first.
        /// </summary>
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            this.Clear();
            this._cachedView.F10InfoCtrl.Clear();
            base.RemoveListener<LongPressGesture>("LongPressEvent", new Callback<LongPressGesture>(this.LongPressEvent));
            base.RemoveListener<int>("OnGoodsKDealDataUpdate", new Callback<int>(this.updateKDealStock));
            base.RemoveListener<int>("OnGoodsKWeekDealDataUpdate", new Callback<int>(this.updateKWeekDealStock));
            base.RemoveListener<int>("OnGoodsKMonthDealDataUpdate", new Callback<int>(this.updateKMonthDealStock));
            base.RemoveListener<int, EMinDataType>("OnGoodsMinDealUpdate", new Callback<int, EMinDataType>(this.updateMinDealStock));
            this._cachedView.commentPanel.gameObject.SetActive(false);
            this._cachedView.CommentCtrl.Clear();
            return true;
        }

        /// <summary>
        /// Calls OnRefreshClickHandler once more than 3 seconds of real time have passed since the
        /// previous call. _lastUpdateTime starts at 0, so the first refresh fires once
        /// realtimeSinceStartup exceeds 3 and then about every 3 seconds, regardless of timeScale.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (this._isInit && this._isOpen)
            {
                float time = Time.realtimeSinceStartup;
                if ((time - this._lastUpdateTime) > 3f)
                {
                    this._lastUpdateTime = time;
                    this.OnRefreshClickHandler();
                }
            }
            // Redraws all three candle types every frame; only the one matching _curDealData
            // actually draws.
            if (this.fingerCanScale)
            {
                this.FingerGesturesUpdateKScale();
            }
        }

        /// <summary>
        /// Reads the shared MarketCapitalInfo rather than per-goods data, so it shows whatever the
        /// last capital reply held. Outflow is shown as an absolute value. A zero shows "0" for
        /// Normal and KeyIndex goods and "--" for other types, matching the placeholder Open
        /// writes.
        /// </summary>
        private void UpdateMovementCapital()
        {
            GoodsInfo currentGoodsInfo = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(this.Goodsid);
            if ((currentGoodsInfo == null) || ((currentGoodsInfo != null) && (currentGoodsInfo.Marketinfo == null)))
            {
                return;
            }
            if ((currentGoodsInfo.Marketinfo.type == EGoodsType.Normal) || (currentGoodsInfo.Marketinfo.type == EGoodsType.KeyIndex))
            {
                this._cachedView.outfllowLabel.text = (AppManager.Instance.MarketData.MarketCapitalInfo.outfllow == 0f) ? "0" : CommonTools.ProfitGetYi(Mathf.Abs(AppManager.Instance.MarketData.MarketCapitalInfo.outfllow));
                this._cachedView.infllowLabel.text = (AppManager.Instance.MarketData.MarketCapitalInfo.infllow == 0f) ? "0" : CommonTools.ProfitGetYi(AppManager.Instance.MarketData.MarketCapitalInfo.infllow);
            }
            else
            {
                this._cachedView.outfllowLabel.text = (AppManager.Instance.MarketData.MarketCapitalInfo.outfllow == 0f) ? "--" : CommonTools.ProfitGetYi(Mathf.Abs(AppManager.Instance.MarketData.MarketCapitalInfo.outfllow));
                this._cachedView.infllowLabel.text = (AppManager.Instance.MarketData.MarketCapitalInfo.infllow == 0f) ? "--" : CommonTools.ProfitGetYi(AppManager.Instance.MarketData.MarketCapitalInfo.infllow);
            }
        }

        /// <summary>
        /// Refreshes the collect buttons and header labels first, since neither needs the GoodsInfo
        /// check below. It then records the visit, requests trade detail rows and chooses the
        /// header blocks by goods type.
        /// </summary>
        public override void RefreshPanel()
        {
            this.setDetailPosition = false;
            this.UpdateGoodsOptionState();
            this.UpdateMarketData();
            GoodsInfo info = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(this.Goodsid);
            if (info == null)
            {
                return;
            }
            AppManager.Instance.UserData.AddRecentVisitGoodsList(this.Goodsid);
            AppManager.Instance.MarketData.SendGetNewDetailDataList(this.Goodsid, null);
            // Normal goods show GoodsGo and capital movement. KeyIndex goods show DzpGo with
            // capital movement. Any other type shows DzpGo, hides capital movement and shifts
            // outfllowpos to x 50.
            if (info.Marketinfo.type == EGoodsType.Normal)
            {
                this._cachedView.DzpGo.SetActive(false);
                this._cachedView.GoodsGo.SetActive(true);
                this._cachedView.moveMentCapital.SetActive(true);
                this._cachedView.outfllowpos.localPosition = new Vector3(-44f, -229f, 0f);
            }
            else if (info.Marketinfo.type == EGoodsType.KeyIndex)
            {
                this._cachedView.DzpGo.SetActive(true);
                this._cachedView.GoodsGo.SetActive(false);
                this._cachedView.moveMentCapital.SetActive(true);
                this._cachedView.outfllowpos.localPosition = new Vector3(-44f, -229f, 0f);
            }
            else
            {
                this._cachedView.outfllowpos.localPosition = new Vector3(50f, -229f, 0f);
                this._cachedView.moveMentCapital.SetActive(false);
                this._cachedView.DzpGo.SetActive(true);
                this._cachedView.GoodsGo.SetActive(false);
            }
            this._cachedView.ScrollView.ResetPosition();
            this._cachedView.F10InfoCtrl.Clear();
        }

        /// <summary>
        /// Closes the portrait UI, turns the screen landscape, sets the magnifier flag and then
        /// opens the magnifier for the same goods. That flag also makes updateMinDealStock skip its
        /// portrait layout. Needs _goodsinfo to have been found by UpdateMarketData.
        /// </summary>
        public void OnClickMagnifier()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsLandScape, -1, -1, -1, string.Empty, null);
            this.OnClickTishiFullHandler();
            this.setDetailPosition = true;
            GUIFrontUIManager.Instance.CloseUI<UICtrlGoodsMarket>(false);
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval = true;
            MarketManager.Instance.OpenGoodsMagnifierPanel(this._goodsinfo.Marketinfo.goodsId);
        }

        /// <summary>
        /// Like the other side-panel buttons, it clears isCanLandProfit, sends the request and then
        /// opens the panel that shows the reply; it needs _goodsinfo to be set.
        /// </summary>
        public void OnClickPricePointsButton()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsDisPrice, -1, -1, -1, string.Empty, null);
            this.isCanLandProfit = false;
            AppManager.Instance.MarketData.SendGetPricePionts(this._goodsinfo.Marketinfo.goodsId);
            MarketManager.Instance.OpenPricePointsPanel();
        }

        public void OnClickLargeSingleButton()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsSingle, -1, -1, -1, string.Empty, null);
            this.isCanLandProfit = false;
            UICtrlLargeSinglePanel.Instance.SendRequest(50);
            MarketManager.Instance.OpenLargeSinglePanel();
        }

        public void OnClickStubSprite()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsSprite, -1, -1, -1, string.Empty, null);
            this.isCanLandProfit = false;
            HttpNetworkManager.Instance.SendGetStubSpriteInfoRequest(this.Goodsid);
            GUIFrontUIManager.Instance.OpenUI<UICtrlStubSpritePanel>(null, false);
        }

        /// <summary>
        /// Exactly one of the two buttons is active: Uncollect when the current id is already
        /// collected, Collect otherwise.
        /// </summary>
        private void UpdateGoodsOptionState()
        {
            if (!this._isInit)
            {
                return;
            }
            if (AppManager.Instance.UserData.IsGoodsCollected(this.Goodsid))
            {
                this._cachedView.CollectButton.gameObject.SetActive(false);
                this._cachedView.UncollectButton.gameObject.SetActive(true);
            }
            else
            {
                this._cachedView.CollectButton.gameObject.SetActive(true);
                this._cachedView.UncollectButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Does nothing when type is already current. Otherwise it hides the previous graph (also
        /// clearing it for the two minute graphs), greys the previous tabs, shows the graph for
        /// type and marks its tabs red with white labels. Daily, Week and Month share KDealGraph,
        /// so moving between them leaves it active. Type must be one of the five map keys, or the
        /// dictionary lookups throw.
        /// </summary>
        private void ChangeDataPanel(EKDealData type)
        {
            if (type != this._curDealData)
            {
                if (this._curDealData != EKDealData.None)
                {
                    if (this._curDealData == EKDealData.Min)
                    {
                        this._cachedView.MinDealGraph.gameObject.SetActive(false);
                        this._cachedView.MinDealGraph.Clear();
                    }
                    else if (this._curDealData == EKDealData.FiveMin)
                    {
                        this._cachedView.FiveMinGraph.gameObject.SetActive(false);
                        this._cachedView.FiveMinGraph.Clear();
                    }
                    else
                    {
                        this._cachedView.KDealGraph.gameObject.SetActive(false);
                    }
                    this._dataButtonDic[this._curDealData].normalSprite = "圆角背景框";
                    this._dataIndexButtonDic[this._curDealData].normalSprite = "圆角背景框";
                    this._dataNormaleLabelDic[this._curDealData].color = new Color(0.6f, 0.6f, 0.6f);
                    this._dataIndexLabelDic[this._curDealData].color = new Color(0.6f, 0.6f, 0.6f);
                }
                if (type == EKDealData.Min)
                {
                    this._cachedView.MinDealGraph.gameObject.SetActive(true);
                }
                else if (type == EKDealData.FiveMin)
                {
                    this._cachedView.FiveMinGraph.gameObject.SetActive(true);
                }
                else
                {
                    this._cachedView.KDealGraph.gameObject.SetActive(true);
                }
                this._dataButtonDic[type].normalSprite = "红色_圆角";
                this._dataIndexButtonDic[type].normalSprite = "红色_圆角";
                this._dataNormaleLabelDic[type].color = new Color(1f, 1f, 1f);
                this._dataIndexLabelDic[type].color = new Color(1f, 1f, 1f);
                this._curDealData = type;
            }
        }

        /// <summary>
        /// Returns early when type is already shown, so callers that must redo work do it
        /// themselves. The title comes from the header name, or from CommonTools.GetDzpName for the
        /// goods' dzpid when the header shows the fixed index title. It then hides the old content
        /// and shows the new; the comment choice overwrites the title with its own.
        /// </summary>
        private void ChangePingLunPanel(Epinglun type)
        {
            if (!this._isInit)
            {
                return;
            }
            if (type == this._curPingLun)
            {
                return;
            }
            if (this._cachedView.NameLabel.text == "综合指数")
            {
                if (this._goodsinfo != null)
                {
                    this._cachedView.panelName.text = CommonTools.GetDzpName(this._goodsinfo.Marketinfo.dzpid);
                }
            }
            else
            {
                this._cachedView.panelName.text = this._cachedView.NameLabel.text;
            }
            // None means nothing was shown yet, so there is nothing to hide.
            if (this._curPingLun != Epinglun.None)
            {
                if (this._curPingLun == Epinglun.Pinglun)
                {
                    this._cachedView.ScrollView.UpdatePosition();
                    this._cachedView.CommentCtrl.ShowOrHide(false);
                }
                else if (this._curPingLun == Epinglun.F10)
                {
                    this._cachedView.ScrollView.UpdatePosition();
                    this._cachedView.F10InfoCtrl.ShowOrHide(false);
                    this._cachedView.commentPanel.gameObject.SetActive(false);
                    this._cachedView.f10Panel.gameObject.SetActive(true);
                    this._cachedView.announcementPanel.gameObject.SetActive(false);
                }
                else
                {
                    this._cachedView.AnnouncementBG.SetActive(false);
                    this._cachedView.GoodsInformation.gameObject.SetActive(false);
                    this._cachedView.commentPanel.gameObject.SetActive(false);
                    this._cachedView.f10Panel.gameObject.SetActive(false);
                    this._cachedView.announcementPanel.gameObject.SetActive(true);
                }
            }
            if (type == Epinglun.Pinglun)
            {
                this._cachedView.CommentCtrl.ShowOrHide(true);
                this._cachedView.panelName.text = "评论";
            }
            else if (type == Epinglun.F10)
            {
                this._cachedView.F10InfoCtrl.ShowOrHide(true);
            }
            else
            {
                this._cachedView.AnnouncementBG.SetActive(true);
                this._cachedView.GoodsInformation.gameObject.SetActive(true);
            }
            this._curPingLun = type;
            // The content changed size, so the scroll view bounds are recomputed.
            this._cachedView.ScrollView.InvalidateBounds();
        }

        /// <summary>
        /// Highlights a tab: its sprite becomes opaque and its label red.
        /// </summary>
        private void ChangeColorNow(Transform transform)
        {
            transform.GetComponentInChildren<UISprite>().color = new Color(255f, 255f, 255f, 255f);
            transform.GetComponentInChildren<UILabel>().color = UIConstDefine.RedLabelColor;
        }

        /// <summary>
        /// An alpha of 0 hides the tab sprite while the label turns grey.
        /// </summary>
        private void ChangeColorLast(Transform transform)
        {
            transform.GetComponentInChildren<UISprite>().color = new Color(255f, 255f, 255f, 0f);
            transform.GetComponentInChildren<UILabel>().color = UIConstDefine.GreyLabelColor;
        }

        /// <summary>
        /// Moves one day toward FourDay with the clamp: ThreeDay becomes FourDay, and FourDay stays
        /// FourDay. It redraws from the cache first, then requests that day; updateMinDealStock
        /// hides this button once FourDay is reached.
        /// </summary>
        public void OnPreMinDayClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsChangeDay, -1, -1, -1, string.Empty, null);
            this._curMinData = (EMinDataType) Mathf.Clamp((int) this._curMinData + 1, (int) EMinDataType.Now, (int) EMinDataType.FourDay);
            this.updateMinDealStock(this.Goodsid, this._curMinData);
            AppManager.Instance.MarketData.GetMinData(this.Goodsid, this._curMinData);
        }

        /// <summary>
        /// Moves one day toward Now with the same clamp; the Next button is hidden at Now.
        /// </summary>
        public void OnNextMinDayClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsChangeDay, -1, -1, -1, string.Empty, null);
            this._curMinData = (EMinDataType) Mathf.Clamp((int) this._curMinData - 1, (int) EMinDataType.Now, (int) EMinDataType.FourDay);
            this.updateMinDealStock(this.Goodsid, this._curMinData);
            AppManager.Instance.MarketData.GetMinData(this.Goodsid, this._curMinData);
        }

        /// <summary>
        /// Switches to the five-day graph first, so each later OnGoodsMinDealUpdate reply is
        /// forwarded by updateMinDealStock to UpdateFiveMinDealStock. It then requests all five
        /// days and draws each from the cache straight away.
        /// </summary>
        public void OnFiveMinDataClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsFiveDay, -1, -1, -1, string.Empty, null);
            this._cachedView.tuli.SetActive(true);
            this.ChangeDataPanel(EKDealData.FiveMin);
            AppManager.Instance.MarketData.GetMinData(this.Goodsid, EMinDataType.Now);
            AppManager.Instance.MarketData.GetMinData(this.Goodsid, EMinDataType.OneDay);
            AppManager.Instance.MarketData.GetMinData(this.Goodsid, EMinDataType.TwoDay);
            AppManager.Instance.MarketData.GetMinData(this.Goodsid, EMinDataType.ThreeDay);
            AppManager.Instance.MarketData.GetMinData(this.Goodsid, EMinDataType.FourDay);
            this.UpdateFiveMinDealStock(this.Goodsid, EMinDataType.Now);
            this.UpdateFiveMinDealStock(this.Goodsid, EMinDataType.OneDay);
            this.UpdateFiveMinDealStock(this.Goodsid, EMinDataType.TwoDay);
            this.UpdateFiveMinDealStock(this.Goodsid, EMinDataType.ThreeDay);
            this.UpdateFiveMinDealStock(this.Goodsid, EMinDataType.FourDay);
        }

        /// <summary>
        /// Resets to today's data and switches the graph before redrawing minute points, quotes and
        /// trade details from the cache, because each of those redraws requires Min to be current.
        /// Fresh minute data is requested last.
        /// </summary>
        public void OnMinDataClickHandler()
        {
            this._cachedView.tuli.SetActive(false);
            this._curMinData = EMinDataType.Now;
            this.ChangeDataPanel(EKDealData.Min);
            this.updateMinDealStock(this.Goodsid, this._curMinData);
            this.UpdateThreeLevelPankou(this.Goodsid);
            this.UpdateDetailDataInfo(this.Goodsid);
            AppManager.Instance.MarketData.GetMinData(this.Goodsid, this._curMinData);
        }

        /// <summary>
        /// Checks the zoom tip before storing firstTip, so the tip appears only until firstTip is
        /// saved.
        /// </summary>
        public void OnDailyDataClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsKDay, -1, -1, -1, string.Empty, null);
            this.IsFirstLogin();
            UnityEngine.PlayerPrefs.SetInt("放大提示", GUIManager.Instance.firstTip);
            this._cachedView.tuli.SetActive(false);
            this.ChangeDataPanel(EKDealData.Daily);
            // Draws cached daily candles, then requests new ones; the reply comes back through
            // OnGoodsKDealDataUpdate.
            this.updateKDealStock(this.Goodsid);
            AppManager.Instance.MarketData.GetKDaiyData(this.Goodsid);
        }

        public void OnWeekDataClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsKWeek, -1, -1, -1, string.Empty, null);
            this.IsFirstLogin();
            UnityEngine.PlayerPrefs.SetInt("放大提示", GUIManager.Instance.firstTip);
            this._cachedView.tuli.SetActive(false);
            this.ChangeDataPanel(EKDealData.Week);
            this.updateKWeekDealStock(this.Goodsid);
            AppManager.Instance.MarketData.GetKWeekData(this.Goodsid);
        }

        public void OnMonthDataClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsKMonth, -1, -1, -1, string.Empty, null);
            this.IsFirstLogin();
            UnityEngine.PlayerPrefs.SetInt("放大提示", GUIManager.Instance.firstTip);
            this._cachedView.tuli.SetActive(false);
            this.ChangeDataPanel(EKDealData.Month);
            this.updateKMonthDealStock(this.Goodsid);
            AppManager.Instance.MarketData.GetKMonthData(this.Goodsid);
        }

        /// <summary>
        /// Skips the leave animation when more than one return entry is queued. It also resets the
        /// magnifier's chart choice, so the next Open starts on the minute chart.
        /// </summary>
        public override void OnReturnEvent()
        {
            if (GUIManager.Instance.returnList.Count > 1)
            {
                base.IsUnAnim = true;
            }
            else
            {
                base.IsUnAnim = false;
            }
            UICtrlGoodsMarketMagnifier.Instance.CurDealData = EKDealData.None;
            base.OnReturnEvent();
        }

        /// <summary>
        /// Needs a login. The collect buttons are refreshed separately, by OnSelfOptionGoodsUpdate.
        /// </summary>
        public void OnCollectClickHandler()
        {
            if (AppManager.Instance.UserData.IsLogin)
            {
                HttpNetworkManager.Instance.SendAddSelfOptionRequset(this.Goodsid);
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        /// <summary>
        /// Only shows a confirm box. The delete request is sent from OnSureUncollectClickHandler
        /// when the user confirms.
        /// </summary>
        public void OnUncollectClickHandler()
        {
            UITipsManager.Instance.ShowSureOrCancel("确定删除自选吗？");
            UITipsManager.Instance.OnSureClickTips = new Action(this.OnSureUncollectClickHandler);
        }

        public void OnSureUncollectClickHandler()
        {
            HttpNetworkManager.Instance.SendDelSelfOptionRequset(this.Goodsid);
        }

        public void OnNoUncollectClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlCommonTips>(false);
        }

        public void OnPreWarningClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsEarlyWarning, -1, -1, -1, string.Empty, null);
            this.isCanLandProfit = false;
            GUIFrontUIManager.Instance.OpenUI<UICtrlAddPreWarning>(null, false);
        }

        /// <summary>
        /// Sorts the current dzp's goods by code and picks the one after the current id, wrapping
        /// from last to first. With codes A, B, C and current C, it opens A. If the current id is
        /// not in the list, goodsId stays 0.
        /// </summary>
        public void OnNextHangqingClickHandler()
        {
            int goodsId = 0;
            List<GoodsInfo> goodslist = AppManager.Instance.MarketData.GetGoodsListByDzp(MarketManager.Instance.CurDzp);
            goodslist.Sort((GoodsInfo o1, GoodsInfo o2) => o1.Marketinfo.code.CompareTo(o2.Marketinfo.code));
            for (int i = 0; i < goodslist.Count; i++)
            {
                GoodsInfo info = goodslist[i];
                if (info.GoodsId == this.Goodsid)
                {
                    if (i == (goodslist.Count - 1))
                    {
                        goodsId = goodslist[0].GoodsId;
                    }
                    else
                    {
                        goodsId = goodslist[i + 1].GoodsId;
                    }
                    break;
                }
            }
            this.OpenNearGoods(goodsId);
        }

        /// <summary>
        /// Mirrors the next handler by picking the previous goods and wrapping from first to last;
        /// with A, B, C and current A, it opens C.
        /// </summary>
        public void OnBeforeHangqingClickHandler()
        {
            int goodsId = 0;
            List<GoodsInfo> goodslist = AppManager.Instance.MarketData.GetGoodsListByDzp(MarketManager.Instance.CurDzp);
            goodslist.Sort((GoodsInfo o1, GoodsInfo o2) => o1.Marketinfo.code.CompareTo(o2.Marketinfo.code));
            for (int i = 0; i < goodslist.Count; i++)
            {
                GoodsInfo info = goodslist[i];
                if (info.GoodsId == this.Goodsid)
                {
                    if (i == 0)
                    {
                        goodsId = goodslist[goodslist.Count - 1].GoodsId;
                    }
                    else
                    {
                        goodsId = goodslist[i - 1].GoodsId;
                    }
                }
            }
            this.OpenNearGoods(goodsId);
        }

        /// <summary>
        /// 打开前/后一个商品: 重新打开界面(三档、资金异动、评论按新商品请求),再选回当前的图表
        /// </summary>
        private void OpenNearGoods(int goodsId)
        {
            // Captured before the close and reopen, which can change _curDealData. Re-selecting
            // the same type still reloads data, because each click handler requests and redraws
            // even when ChangeDataPanel does nothing.
            EKDealData kind = this._curDealData;
            GUIFrontUIManager.Instance.CloseUI<UICtrlGoodsMarket>(true);
            MarketManager.Instance.OpenGoodsPanel(goodsId);
            switch (kind)
            {
                case EKDealData.Min:
                    this.OnMinDataClickHandler();
                    break;

                case EKDealData.Daily:
                    this.OnDailyDataClickHandler();
                    break;

                case EKDealData.Week:
                    this.OnWeekDataClickHandler();
                    break;

                case EKDealData.Month:
                    this.OnMonthDataClickHandler();
                    break;

                case EKDealData.FiveMin:
                    this.OnFiveMinDataClickHandler();
                    break;
            }
        }

        /// <summary>
        /// Ignores updates while MarketManager reports the default panel value.
        /// </summary>
        private void OnSelfOptionGoodsUpdate()
        {
            if (!this._isInit)
            {
                return;
            }
            if (MarketManager.Instance.CurPanel != default(EMarketPanel))
            {
                this.UpdateGoodsOptionState();
            }
        }

        public void OnAllGoodsClickHandler()
        {
        }

        /// <summary>
        /// Called every 3 seconds from Update. Market info for the current id is always requested.
        /// Minute data and three level quotes are polled only while today's minute chart is on
        /// screen, and quotes also need the dzp config's threeLevel flag and a Normal goods type.
        /// </summary>
        public void OnRefreshClickHandler()
        {
            if ((this._curDealData == EKDealData.Min) && (this._curMinData == EMinDataType.Now))
            {
                AppManager.Instance.MarketData.GetMinData(this.Goodsid, EMinDataType.Now);
            }
            string[] goodsids = new string[] { this.Goodsid.ToString() };
            AppManager.Instance.MarketData.SendGetGoodsMarketInfo(goodsids);
            if (this._goodsinfo != null)
            {
                DzpConfig config = AppConfig.Instance.GetDzpConfigByDzpId(this._goodsinfo.Dzp);
                if (((config != null) && config.threeLevel) && ((this._curDealData == EKDealData.Min) && ((this._curMinData == EMinDataType.Now) && (this._goodsinfo.Marketinfo.type == EGoodsType.Normal))))
                {
                    AppManager.Instance.MarketData.SendGetThreeLevelInfo(this.Goodsid);
                }
            }
        }

        /// <summary>
        /// Sends statistics, then fetches article content with ShareCallBack as the completion;
        /// needs _goodsinfo to be set.
        /// </summary>
        public void OnShareClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsShare, this._goodsinfo.Dzp, -1, -1, this._goodsinfo.GoodsId.ToString(), null);
            HttpNetworkManager.Instance.SendGetArticleContent(4, this._goodsinfo.GoodsId, new Action(this.ShareCallBack));
            StatisticsManager.Instance.SendStatiticsData(11, this._goodsinfo.GoodsId, 1);
        }

        /// <summary>
        /// Picks the title word from TopDownRate. Values strictly between 0 and 5 use the first
        /// word and values between -5 and 0 the second; 5 or more and -5 or less use the next two;
        /// exactly 0 falls to the last. For example, 3.2 gives the first word with "3.2%", 5 gives
        /// the third and 0 gives the last. The body adds price, rate, deal amount through
        /// CommonTools.GetYi and the local time as MM-dd HH:mm:ss.
        /// </summary>
        private void ShareCallBack()
        {
            if ((ShareManager.Instance != null) && (this._goodsinfo != null))
            {
                string topdown = string.Empty;
                if ((this._goodsinfo.Marketinfo.TopDownRate > 0.0) && (this._goodsinfo.Marketinfo.TopDownRate < 5.0))
                {
                    topdown = "大涨" + this._goodsinfo.Marketinfo.TopDownRate + "%";
                }
                else if ((this._goodsinfo.Marketinfo.TopDownRate < 0.0) && (this._goodsinfo.Marketinfo.TopDownRate > -5.0))
                {
                    topdown = "大跌" + this._goodsinfo.Marketinfo.TopDownRate + "%";
                }
                else if (this._goodsinfo.Marketinfo.TopDownRate >= 5.0)
                {
                    topdown = "暴涨" + this._goodsinfo.Marketinfo.TopDownRate + "%";
                }
                else if (this._goodsinfo.Marketinfo.TopDownRate <= -5.0)
                {
                    topdown = "暴跌" + this._goodsinfo.Marketinfo.TopDownRate + "%";
                }
                else
                {
                    topdown = "涨跌幅" + this._goodsinfo.Marketinfo.TopDownRate + "%";
                }
                ShareManager.Instance.ShareMarket(string.Concat(new object[] { "【", CommonTools.GetDzpName(this._goodsinfo.Dzp), "】", this._goodsinfo.Marketinfo.name, topdown }), string.Concat(new object[] { "当前价：", this._goodsinfo.Marketinfo.recentprice, "\r\n涨跌幅：", this._goodsinfo.Marketinfo.TopDownRate, "%\r\n成交额：", CommonTools.GetYi(this._goodsinfo.Marketinfo.dealprice), "\r\n时间：", DateTime.Now.Month.ToString("00"), "-", DateTime.Now.Day.ToString("00"), " ", DateTime.Now.Hour.ToString("00"), ":", DateTime.Now.Minute.ToString("00"), ":", DateTime.Now.Second.ToString("00") }), this._goodsinfo.GoodsId);
            }
        }

        /// <summary>
        /// Needs a login; otherwise it shows the common not-logged-in message.
        /// </summary>
        public void OnCommentClickHandler()
        {
            if (AppManager.Instance.UserData.IsLogin)
            {
                CommentManager.Instance.ChangeCommentPanel(EContentType.Goods, this._goodsinfo.GoodsId, false);
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        /// <summary>
        /// Closes the simulation tip first. When logged in, it passes id, name and current price to
        /// the profit screen and then opens it through UICtrlSelfOption.
        /// </summary>
        public void OnClickSimulationProfit()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsProfit, -1, -1, -1, string.Empty, null);
            this.OnClickTishiMoni();
            if (AppManager.Instance.UserData.IsLogin)
            {
                UICtrlGoodsProfitChangeInfo.Instance.GoodsId = this._goodsinfo.Marketinfo.goodsId;
                UICtrlGoodsProfitChangeInfo.Instance.GoodsName = this._goodsinfo.Marketinfo.name;
                UICtrlGoodsProfitChangeInfo.Instance.CurPrice = this._goodsinfo.Marketinfo.recentprice;
                UICtrlGoodsProfitChangeInfo.Instance.FromSearchGoodsOpen = true;
                UICtrlGoodsProfitChangeInfo.Instance.FromDealofGoods = false;
                UICtrlSelfOption.Instance.OpengoodsDealInfopanel();
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        /// <summary>
        /// Turning gO off and back on in one call makes Unity run OnDisable and then OnEnable on it
        /// and its children.
        /// </summary>
        public void OnPanelTweenPositionFinish()
        {
            this._cachedView.gO.SetActive(false);
            this._cachedView.gO.SetActive(true);
        }

        /// <summary>
        /// Slides the panel back and restores both flags. It then records common = true in the last
        /// return cache entry, adding an entry if the cache is empty; Open reads this on the next
        /// visit. Finally it refreshes the comments and their count.
        /// </summary>
        public void OnPingLunPanelReturnHandler()
        {
            this.isCanLandProfit = true;
            this.isCanReturn = true;
            this._cachedView.tweenPos.PlayReverse();
            if (GUIManager.Instance.returnList.Count == 0)
            {
                GUIManager.Instance.AddReturnCache(EContentType.Goods, this.Goodsid, true);
            }
            else
            {
                EReturnCach ReturnCache = GUIManager.Instance.returnList[GUIManager.Instance.returnList.Count - 1];
                ReturnCache.common = true;
            }
            this.OnUpdateGoodsMarketComment();
        }

        /// <summary>
        /// Passed as the completion of the comment request in OnPingLunSceneClickHandler.
        /// </summary>
        public void OnUpdateIsUnUp()
        {
            if (!this._isInit || !this._isOpen)
            {
                return;
            }
            this._cachedView.CommentCtrl.IsUnUp = true;
        }

        /// <summary>
        /// Thins one day of minute data to about 30 points. With Num 240 the step is 8, so indexes
        /// 0, 8, and so on up to 232 are kept; with 270 the step is 9. A Num below 30 gives step 0,
        /// which is raised to 1 so the loop still advances. Each day is drawn with its own previous
        /// close.
        /// </summary>
        private void UpdateFiveMinDealStock(int goodsid, EMinDataType type)
        {
            if (!this._isInit)
            {
                return;
            }
            if (goodsid != this.Goodsid)
            {
                return;
            }
            List<MinDeal> points = new List<MinDeal>();
            GoodsInfo info = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(this.Goodsid);
            if (info == null)
            {
                return;
            }
            List<MinDeal> minlineList = info.GetMinDealList(type);
            int num = AppManager.Instance.MarketData.Num / 30;
            if (num == 0)
            {
                num = 1;
            }
            for (int i = 0; i < minlineList.Count; i += num)
            {
                points.Add(minlineList[i]);
            }
            // Fixed point spacing for the five-day graph, set again on every call.
            this._cachedView.FiveMinGraph.pointInterval = 4.42f;
            this._cachedView.FiveMinGraph.SetPointsValue(type, info.GetYsdayPrice(type), points, info.Marketinfo.type == EGoodsType.Normal);
        }

        /// <summary>
        /// Serves both as the reply handler and as a direct redraw. While FiveMin is current, it
        /// forwards every day to the five-day graph. The minute graph redraws only when the id, the
        /// day and the chart type all match, so replies for other days are ignored.
        /// </summary>
        private void updateMinDealStock(int goodsid, EMinDataType type)
        {
            if (!this._isInit)
            {
                return;
            }
            if (this._curDealData == EKDealData.FiveMin)
            {
                this.UpdateFiveMinDealStock(goodsid, type);
            }
            if (((goodsid == this.Goodsid) && (type == this._curMinData)) && (this._curDealData == EKDealData.Min))
            {
                GoodsInfo info = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(this.Goodsid);
                if (info != null)
                {
                    this._cachedView.MinDealGraph.SetPointsValue(info.GetMinDealList(type), info.GetYsdayPrice(type), info.Marketinfo.type == EGoodsType.Normal);
                    if (info.Marketinfo.type == EGoodsType.Normal)
                    {
                        this._cachedView.norIndexButton.SetActive(true);
                        this._cachedView.indexButton.SetActive(false);
                    }
                    else
                    {
                        this._cachedView.norIndexButton.SetActive(false);
                        this._cachedView.indexButton.SetActive(true);
                    }
                    // Skipped once OnClickMagnifier has set the magnifier flag; the layout below
                    // then keeps its last values.
                    if (!UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
                    {
                        if (info.Marketinfo.type == EGoodsType.Normal)
                        {
                            // Spreads Num points over 432 units: Num 240 gives 1.8 per point and
                            // 270 gives 1.6. Dash lines are moved only for those two counts; any
                            // other count leaves them where they were.
                            this._cachedView.MinDealGraph.pointInterval = 432f / AppManager.Instance.MarketData.Num;
                            if (AppManager.Instance.MarketData.Num == 270)
                            {
                                this._cachedView.MinDealGraph.DashLine[0].localPosition = new Vector3(93f, -11f, 0f);
                                this._cachedView.MinDealGraph.DashLine[1].localPosition = new Vector3(235f, -11f, 0f);
                                this._cachedView.MinDealGraph.DashLine[2].localPosition = new Vector3(335f, -11f, 0f);
                            }
                            else if (AppManager.Instance.MarketData.Num == 240)
                            {
                                this._cachedView.MinDealGraph.DashLine[0].localPosition = new Vector3(104f, -11f, 0f);
                                this._cachedView.MinDealGraph.DashLine[1].localPosition = new Vector3(213f, -11f, 0f);
                                this._cachedView.MinDealGraph.DashLine[2].localPosition = new Vector3(320f, -11f, 0f);
                            }
                        }
                        else
                        {
                            // Non-normal goods use 600 units for 360 points, about 1.67 each, and
                            // hide the middle dash line. Other counts use 660 units, for example
                            // 2.75 per point at 240.
                            if (AppManager.Instance.MarketData.Num == 360)
                            {
                                this._cachedView.MinDealGraph.pointInterval = 600f / AppManager.Instance.MarketData.Num;
                                this._cachedView.MinDealGraph.ExpDashLine[0].localPosition = new Vector3(246f, -11f, 0f);
                                this._cachedView.MinDealGraph.ExpDashLine[1].gameObject.SetActive(false);
                                this._cachedView.MinDealGraph.ExpDashLine[2].localPosition = new Vector3(443f, -11f, 0f);
                            }
                            else
                            {
                                this._cachedView.MinDealGraph.ExpDashLine[0].localPosition = new Vector3(162f, -11f, 0f);
                                this._cachedView.MinDealGraph.ExpDashLine[1].localPosition = new Vector3(327f, -11f, 0f);
                                this._cachedView.MinDealGraph.ExpDashLine[2].localPosition = new Vector3(489f, -11f, 0f);
                                this._cachedView.MinDealGraph.pointInterval = 660f / AppManager.Instance.MarketData.Num;
                            }
                        }
                        this._cachedView.MinDealGraph.UpdatePoints();
                    }
                }
                // Pre is hidden at FourDay and Next at Now, matching the clamp range of the day
                // buttons.
                this._cachedView.PreMinButton.SetActive(this._curMinData != EMinDataType.FourDay);
                this._cachedView.NextMinButton.SetActive(this._curMinData != EMinDataType.Now);
                this.UpdateDetailDataInfo(goodsid);
            }
        }

        /// <summary>
        /// Hides the quote block when there is no config or when neither depth flag is set. When
        /// both flags are set, fiveLevel wins. Both layouts are fed from the same ThreeLevelInfo.
        /// </summary>
        private void UpdateThreeLevelPankou(int goodsid)
        {
            if (!this._isInit)
            {
                return;
            }
            if (goodsid != this.Goodsid)
            {
                return;
            }
            GoodsInfo info = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(this.Goodsid);
            if (info != null)
            {
                DzpConfig config = AppConfig.Instance.GetDzpConfigByDzpId(info.Dzp);
                if ((config == null) || (!config.threeLevel && !config.fiveLevel))
                {
                    this._cachedView.MinDealGraph.NotShowFiveOrThreeInfo();
                    return;
                }
                if (config.fiveLevel)
                {
                    this._cachedView.MinDealGraph.ShowFiveInfo();
                    this._cachedView.MinDealGraph.UpdatePankouInfo(info.ThreeLevelInfo);
                }
                else if (config.threeLevel && !config.fiveLevel)
                {
                    this._cachedView.MinDealGraph.ShowThreeInfo();
                    this._cachedView.MinDealGraph.UpdatePankouInfo(info.ThreeLevelInfo);
                }
            }
        }

        /// <summary>
        /// Fills trade detail rows only for Normal goods on the minute chart, with at least one row
        /// and a config present. With fewer than 20 rows the list is pinned to the top left and
        /// reset. HasMore is copied so the graph can tell whether more rows exist.
        /// </summary>
        private void UpdateDetailDataInfo(int goodsid)
        {
            if (!this._isInit)
            {
                return;
            }
            if (goodsid != this.Goodsid)
            {
                return;
            }
            GoodsInfo info = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(this.Goodsid);
            if (info != null)
            {
                DzpConfig config = AppConfig.Instance.GetDzpConfigByDzpId(info.Dzp);
                if (((info.DetailDataInfo.Count > 0) && (info.Marketinfo.type == EGoodsType.Normal)) && ((this._curDealData == EKDealData.Min) && (config != null)))
                {
                    this._cachedView.MinDealGraph.IsChangeItemInit = false;
                    this._cachedView.MinDealGraph.UpdateDetailDataInfo(info.DetailDataInfo);
                    if (info.DetailDataInfo.Count < 20)
                    {
                        this._cachedView.MinDealGraph.DetailDataScrollView.contentPivot = UIWidget.Pivot.TopLeft;
                        this._cachedView.MinDealGraph.DetailDataScrollView.ResetPosition();
                    }
                    this._cachedView.MinDealGraph.HasMore = info.HasMore;
                }
            }
        }

        /// <summary>
        /// Always reads the daily list but draws only while Daily is current, because KDealGraph is
        /// shared with week and month. CurData tells the graph which type it now holds.
        /// </summary>
        private void updateKDealStock(int goodsid)
        {
            if (!this._isInit)
            {
                return;
            }
            if (goodsid != this.Goodsid)
            {
                return;
            }
            List<KDealData> points = AppManager.Instance.MarketData.GetGoodsKDealByGoodsID(this.Goodsid, EKDealData.Daily);
            if (this._curDealData == EKDealData.Daily)
            {
                this._cachedView.KDealGraph.SetPointsValue(points, 0);
                this._cachedView.KDealGraph.CurData = this._curDealData;
            }
        }

        /// <summary>
        /// Same pattern as the daily handler, for Week data.
        /// </summary>
        private void updateKWeekDealStock(int goodsid)
        {
            if (!this._isInit)
            {
                return;
            }
            if (goodsid != this.Goodsid)
            {
                return;
            }
            List<KDealData> points = AppManager.Instance.MarketData.GetGoodsKDealByGoodsID(this.Goodsid, EKDealData.Week);
            if (this._curDealData == EKDealData.Week)
            {
                this._cachedView.KDealGraph.SetPointsValue(points, 0);
                this._cachedView.KDealGraph.CurData = this._curDealData;
            }
        }

        /// <summary>
        /// Same pattern as the daily handler, for Month data.
        /// </summary>
        private void updateKMonthDealStock(int goodsid)
        {
            if (!this._isInit)
            {
                return;
            }
            if (goodsid != this.Goodsid)
            {
                return;
            }
            List<KDealData> points = AppManager.Instance.MarketData.GetGoodsKDealByGoodsID(this.Goodsid, EKDealData.Month);
            if (this._curDealData == EKDealData.Month)
            {
                this._cachedView.KDealGraph.SetPointsValue(points, 0);
                this._cachedView.KDealGraph.CurData = this._curDealData;
            }
        }

        /// <summary>
        /// Redraws all three candle types; the _curDealData check inside each means at most one of
        /// them draws.
        /// </summary>
        public void FingerGesturesUpdateKScale()
        {
            this.updateKDealStock(this.Goodsid);
            this.updateKWeekDealStock(this.Goodsid);
            this.updateKMonthDealStock(this.Goodsid);
        }

        /// <summary>
        /// Replaces _goodsinfo from the cache even when the lookup returns null. Labels are written
        /// only when both GoodsInfo and its Marketinfo exist.
        /// </summary>
        public void UpdateMarketData()
        {
            if (!this._isInit)
            {
                return;
            }
            this._goodsinfo = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(this.Goodsid);
            if ((this._goodsinfo != null) && (this._goodsinfo.Marketinfo != null))
            {
                this._goodsName = this._goodsinfo.Marketinfo.name;
                GoodsMarketInfo curMarketInfo = this._goodsinfo.Marketinfo;
                this._cachedView.RecentPriceLabel.text = curMarketInfo.recentprice.ToString();
                this._cachedView.DealPrice.text = CommonTools.GetYi(curMarketInfo.dealprice);
                this._cachedView.DealCountLabel.text = curMarketInfo.dealcount.ToString();
                this._cachedView.ChangeRateLabel.text = curMarketInfo.ChangeRate.ToString() + "%";
                this._cachedView.TotalPriceLabel.text = CommonTools.GetYi(curMarketInfo.totalprice);
                this._cachedView.LowPriceLabel.text = curMarketInfo.bottomprice.ToString();
                this._cachedView.OpenPriceLabel.text = curMarketInfo.openingprice.ToString();
                this._cachedView.TopdownLabel.text = Math.Round((double) curMarketInfo.topdown, 2).ToString();
                // Change percentage from topdown and yesterday's close, rounded to 2 places:
                // topdown 0.5 with a close of 10 shows 5%.
                this._cachedView.TopdownRateLabel.text = (Math.Round((double) ((curMarketInfo.topdown / curMarketInfo.ydclosingprice) * 100f), 2).ToString() + "%");
                this._cachedView.TopPriceLabel.text = curMarketInfo.topprice.ToString();
                this._cachedView.YsPriceLabel.text = curMarketInfo.ydclosingprice.ToString();
                this._ysprice = curMarketInfo.ydclosingprice;
                this._cachedView.stubSpriteTime.text = curMarketInfo.stubspritetime;
                if (string.IsNullOrEmpty(curMarketInfo.stubspritetime))
                {
                    this._cachedView.stubSpriteTime.text = "暂无内容";
                }
                this._cachedView.stubState.text = curMarketInfo.color + curMarketInfo.info;
                // Places the change block relative to the price label width: a width of 200 puts
                // it at x -120.
                this._cachedView.Topdownroot.localPosition = new Vector3((float) (this._cachedView.RecentPriceLabel.width - 320), -46f);
                // A topdown of exactly 0 sets no colour, so the labels keep the colour from the
                // previous update.
                if (curMarketInfo.topdown > 0f)
                {
                    this._cachedView.TopdownLabel.color = UIConstDefine.RedColor;
                    this._cachedView.TopdownRateLabel.color = UIConstDefine.RedColor;
                    this._cachedView.RecentPriceLabel.color = UIConstDefine.RedColor;
                }
                else if (curMarketInfo.topdown < 0f)
                {
                    this._cachedView.TopdownLabel.color = UIConstDefine.GreenColor;
                    this._cachedView.TopdownRateLabel.color = UIConstDefine.GreenColor;
                    this._cachedView.RecentPriceLabel.color = UIConstDefine.GreenColor;
                }
                // Publish and now prices apply only to Normal goods and are blanked otherwise.
                if (curMarketInfo.type == EGoodsType.Normal)
                {
                    this._cachedView.PublishPriceLabel.text = curMarketInfo.publishprice.ToString();
                    this._cachedView.NowPriceLabel.text = curMarketInfo.nowprice.ToString();
                }
                else
                {
                    this._cachedView.PublishPriceLabel.text = string.Empty;
                    this._cachedView.NowPriceLabel.text = string.Empty;
                }
                this._cachedView.NameLabel.text = curMarketInfo.name;
            }
        }

        /// <summary>
        /// Hides the crosshair readout.
        /// </summary>
        private void HideLineAction()
        {
            this._cachedView.GraphDataGo.SetActive(false);
        }

        /// <summary>
        /// Fills the crosshair readout for one point of the current day's minute list; an index at
        /// or past the end is ignored. Time is hour:minute without padding, so 9:05 shows as "9:5".
        /// A zero change ratio leaves the previous colours.
        /// </summary>
        private void UpdateLineAction(int index)
        {
            List<MinDeal> points = this._goodsinfo.GetMinDealList(this._curMinData);
            if ((this._goodsinfo != null) && (points != null) && (index < points.Count))
            {
                MinDeal data = points[index];
                this._cachedView.GraphDataGo.SetActive(true);
                this._cachedView.TimeLabel.text = data.Date.Hour + ":" + data.Date.Minute;
                this._cachedView.GraphPriceLabel.text = data.Transactionprice.ToString();
                this._cachedView.MeanLabel.text = data.Mean.ToString();
                this._cachedView.GraphTopDownLabel.text = data.Pricechangeratio.ToString();
                this._cachedView.GraphCountLabel.text = data.Transactioncount.ToString();
                if (data.Pricechangeratio > 0)
                {
                    this._cachedView.TimeLabel.color = UIConstDefine.RedColor;
                    this._cachedView.GraphPriceLabel.color = UIConstDefine.RedColor;
                    this._cachedView.GraphTopDownLabel.color = UIConstDefine.RedColor;
                    this._cachedView.MeanLabel.color = UIConstDefine.RedColor;
                    this._cachedView.GraphCountLabel.color = UIConstDefine.RedColor;
                }
                else if (data.Pricechangeratio < 0)
                {
                    this._cachedView.TimeLabel.color = UIConstDefine.GreenColor;
                    this._cachedView.GraphPriceLabel.color = UIConstDefine.GreenColor;
                    this._cachedView.GraphTopDownLabel.color = UIConstDefine.GreenColor;
                    this._cachedView.MeanLabel.color = UIConstDefine.GreenColor;
                    this._cachedView.GraphCountLabel.color = UIConstDefine.GreenColor;
                }
            }
        }

        /// <summary>
        /// The Android back key behaves like a left swipe.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            this.SwipeLeftEvent();
        }

        /// <summary>
        /// Ignores swipes whose last hit is the F10 image or the texture background. It leaves the
        /// screen only when the screen is open, no sub panel is up and at least one graph still
        /// allows returning. Otherwise, unless a picture preview is showing, it closes the slide-up
        /// panel.
        /// </summary>
        public override void SwipeLeftEvent()
        {
            if ((UICamera.lastHit.collider == null) || (UICamera.lastHit.collider.gameObject.name != "UICtrlItemF10Texture"))
            {
                if ((UICamera.lastHit.collider == null) || (UICamera.lastHit.collider.gameObject.name != "TexureBG"))
                {
                    if (this._isOpen && (this._cachedView.MinDealGraph.IsCanReturn || this._cachedView.KDealGraph.IsCanReturn || this._cachedView.FiveMinGraph.IsCanReturn) && this.isCanReturn)
                    {
                        this.OnReturnEvent();
                    }
                    else if (!UICtrlPicPreview.Instance.IsShowPic)
                    {
                        this.OnPingLunPanelReturnHandler();
                    }
                }
            }
        }

        /// <summary>
        /// A long press on one of the three graphs, matched by object name, shows that graph's
        /// crosshair line. It also blocks swipe-back on all three graphs and disables scroll-view
        /// dragging on the pressed one. Presses elsewhere change nothing.
        /// </summary>
        public void LongPressEvent(LongPressGesture gesture)
        {
            if (this._isInit)
            {
                string objName = UICamera.lastHit.collider.gameObject.name;
                if (objName != null)
                {
                    if (objName != "UICtrlMinDealGraph")
                    {
                        if (objName != "UICtrlKDealsGraph")
                        {
                            if (objName == "UICtrlFiveMinDealGraph")
                            {
                                this._cachedView.FiveMinGraph.ShowLine(true);
                                this._cachedView.MinDealGraph.IsCanReturn = false;
                                this._cachedView.KDealGraph.IsCanReturn = false;
                                this._cachedView.FiveMinGraph.IsCanReturn = false;
                                this._cachedView.FiveMinGraph.GetComponent<UIDragScrollView>().enabled = false;
                            }
                        }
                        else
                        {
                            this._cachedView.KDealGraph.ShowLine(true);
                            this._cachedView.MinDealGraph.IsCanReturn = false;
                            this._cachedView.KDealGraph.IsCanReturn = false;
                            this._cachedView.FiveMinGraph.IsCanReturn = false;
                            this._cachedView.KDealGraph.GetComponent<UIDragScrollView>().enabled = false;
                        }
                    }
                    else
                    {
                        this._cachedView.MinDealGraph.ShowLine(true);
                        this._cachedView.MinDealGraph.IsCanReturn = false;
                        this._cachedView.KDealGraph.IsCanReturn = false;
                        this._cachedView.FiveMinGraph.IsCanReturn = false;
                        this._cachedView.MinDealGraph.GetComponent<UIDragScrollView>().enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the comment list and count. Counts of 1000 or more display as "999+", so 999
        /// shows as is but 1000 does not.
        /// </summary>
        private void OnUpdateGoodsMarketComment()
        {
            if (this._isInit && this._isOpen)
            {
                this._cachedView.CommentCtrl.OnUpdateComment(EContentType.Goods, this.Goodsid);
                int count = AppManager.Instance.CommentData.GetCommentCount(EContentType.Goods, this.Goodsid);
                if (count < 1000)
                {
                    this._cachedView.CommentCountLabel.text = count.ToString();
                }
                else
                {
                    this._cachedView.CommentCountLabel.text = "999+";
                }
            }
        }

        /// <summary>
        /// Updates only the count, with the same 999+ cap.
        /// </summary>
        private void OnAddGoodsComment()
        {
            if (this._isInit && this._isOpen)
            {
                int count = AppManager.Instance.CommentData.GetCommentCount(EContentType.Goods, this.Goodsid);
                if (count < 1000)
                {
                    this._cachedView.CommentCountLabel.text = count.ToString();
                }
                else
                {
                    this._cachedView.CommentCountLabel.text = "999+";
                }
            }
        }

        public void UpdateCommentItemPool()
        {
            if (this._isInit && this._isOpen)
            {
                this._cachedView.CommentCtrl.UpdateItemPool();
            }
        }

        /// <summary>
        /// Opens the comment panel. It hides the comment parent, requests the first 10 comments
        /// with OnUpdateIsUnUp as completion, slides the panel in and blocks swipe-back. It then
        /// records common = false in the last return cache entry, or adds an entry, so Open reopens
        /// comments next time.
        /// </summary>
        public void OnPingLunSceneClickHandler()
        {
            this._cachedView.pinglun.SetActive(true);
            this._cachedView.CommentCtrl.CommentParent.gameObject.SetActive(false);
            AppManager.Instance.CommentData.SendGetNewCommentList(EContentType.Goods, this.Goodsid, 10, new Action(this.OnUpdateIsUnUp));
            this._cachedView.CommentCtrl.IsUnUp = true;
            this._cachedView.tweenPos.PlayForward();
            this.isCanLandProfit = false;
            this.isCanReturn = false;
            this.ChangePingLunPanel(Epinglun.Pinglun);
            this._curtype = Epinglun.Pinglun;
            this._cachedView.commentPanel.gameObject.SetActive(true);
            this._cachedView.f10Panel.gameObject.SetActive(false);
            this._cachedView.announcementPanel.gameObject.SetActive(false);
            this._cachedView.commentPanel.ResetPosition();
            this._cachedView.commentPanel.transform.localPosition = new Vector3(0f, -1f, 0f);
            this._cachedView.commentPanel.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 1f);
            if ((GUIManager.Instance.returnList == null) || (GUIManager.Instance.returnList.Count == 0))
            {
                GUIManager.Instance.AddReturnCache(EContentType.Goods, this.Goodsid, false);
            }
            else
            {
                EReturnCach ReturnCache = GUIManager.Instance.returnList[GUIManager.Instance.returnList.Count - 1];
                ReturnCache.common = false;
            }
        }

        /// <summary>
        /// Requests F10 data and redraws from the cache right away. The direct call draws content
        /// even when ChangePingLunPanel returned early because F10 was already shown; the
        /// UpdateGoodsInformation event redraws again later.
        /// </summary>
        public void OnF10SceneClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsF10, -1, -1, -1, string.Empty, null);
            this.isCanLandProfit = false;
            this.isCanReturn = false;
            AppManager.Instance.MarketData.SendF10infomarion(this.Goodsid);
            this.ChangePingLunPanel(Epinglun.F10);
            this.OnUpdateF10Information();
            this._curtype = Epinglun.F10;
            this._cachedView.commentPanel.gameObject.SetActive(false);
            this._cachedView.f10Panel.gameObject.SetActive(true);
            this._cachedView.announcementPanel.gameObject.SetActive(false);
            this._cachedView.refreshBg.SetActive(false);
            this._cachedView.f10Panel.ResetPosition();
        }

        /// <summary>
        /// Normal goods request their own goods information; other types fetch the announcement
        /// articles for the notice id derived from their dzpid. Either reply rebuilds the list in
        /// OnUpdateGoodsInformationList.
        /// </summary>
        public void OnAnnouncementSecneClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsNotice, -1, -1, -1, string.Empty, null);
            this.isCanLandProfit = false;
            this.isCanReturn = false;
            this._cachedView.refreshBg.SetActive(false);
            this.ChangePingLunPanel(Epinglun.Announcement);
            this._curtype = Epinglun.Announcement;
            if (this._goodsinfo != null)
            {
                if (this._goodsinfo.Marketinfo.type == EGoodsType.Normal)
                {
                    AppManager.Instance.MarketData.SendGoodsInformation(this.Goodsid);
                }
                else
                {
                    AppManager.Instance.InformationData.GetNewArticlesList(CommonTools.GetNoticeIdByDzpId(this._goodsinfo.Marketinfo.dzpid), EInformationType.Announcement, null);
                }
            }
            this._cachedView.commentPanel.gameObject.SetActive(false);
            this._cachedView.f10Panel.gameObject.SetActive(false);
            this._cachedView.announcementPanel.gameObject.SetActive(true);
            this._cachedView.announcementPanel.ResetPosition();
        }

        /// <summary>
        /// Acts only while the scroll view is active. Short content, or content whose control
        /// reports it cannot move, gets drag amount (0.5, 1), set first without and then with
        /// scrollbar update. Longer content springs up 425 units with strength 3. For
        /// announcements, a Height of 845 or less counts as short: 4 rows (760) qualify, 5 rows
        /// (950) do not.
        /// </summary>
        public void MovePosition()
        {
            if (NGUITools.GetActive(this._cachedView.ScrollView))
            {
                switch (this._curtype)
                {
                    case Epinglun.Pinglun:
                        if (!this._cachedView.CommentCtrl.MoveScrollView)
                        {
                            this._cachedView.ScrollView.SetDragAmount(0.5f, 1f, false);
                            this._cachedView.ScrollView.SetDragAmount(0.5f, 1f, true);
                        }
                        else
                        {
                            SpringPanel.Begin(this._cachedView.ScrollView.gameObject, Vector3.up * 425f, 3f);
                        }
                        break;

                    case Epinglun.F10:
                        if (!this._cachedView.F10InfoCtrl.IsCanMove)
                        {
                            this._cachedView.ScrollView.SetDragAmount(0.5f, 1f, false);
                            this._cachedView.ScrollView.SetDragAmount(0.5f, 1f, true);
                        }
                        else
                        {
                            SpringPanel.Begin(this._cachedView.ScrollView.gameObject, Vector3.up * 425f, 3f);
                        }
                        break;

                    case Epinglun.Announcement:
                        if (this.Height <= 845)
                        {
                            this._cachedView.ScrollView.SetDragAmount(0.5f, 1f, false);
                            this._cachedView.ScrollView.SetDragAmount(0.5f, 1f, true);
                        }
                        else
                        {
                            SpringPanel.Begin(this._cachedView.ScrollView.gameObject, Vector3.up * 425f, 3f);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Non-normal goods list the dzp announcements and Normal goods their own articles. The
        /// loop runs to the larger of pool size and article count, so stale rows get null data. For
        /// example, 3 articles with 5 pooled rows fill rows 0 to 2, set 3 and 4 to null, and place
        /// the extra row for non-normal goods at y -570.
        /// </summary>
        private void OnUpdateGoodsInformationList()
        {
            if (this._isInit && (this._goodsinfo != null))
            {
                if (this._goodsinfo.Marketinfo.type != EGoodsType.Normal)
                {
                    this.itemlist = AppManager.Instance.InformationData.GetArticleItemList(CommonTools.GetNoticeIdByDzpId(this._goodsinfo.Marketinfo.dzpid), EInformationType.Announcement);
                }
                else
                {
                    this.itemlist = AppManager.Instance.InformationData.GetGoodsArticleItemList(this.Goodsid);
                }
                if (this.itemlist.Count > 0)
                {
                    this._cachedView.GoodsInformation.gameObject.SetActive(true);
                    this._cachedView.AnnouncementBG.SetActive(false);
                }
                else
                {
                    this._cachedView.AnnouncementBG.SetActive(true);
                    this._cachedView.GoodsInformation.gameObject.SetActive(false);
                }
                int i = 0;
                while (i < Mathf.Max(this._announcementItemPool.Count, this.itemlist.Count))
                {
                    UICtrlInformationListItem currentItem = this._announcementItemPool.GetItem(i, this._cachedView.GoodsInformation, new Vector3(0f, (float) (i * -190)));
                    if (i < this.itemlist.Count)
                    {
                        currentItem.Data = this.itemlist[i];
                    }
                    else
                    {
                        currentItem.Data = null;
                    }
                    i++;
                }
                // The extra row appears only for non-normal goods and only once the pool holds
                // rows.
                if ((this._goodsinfo.Marketinfo.type != EGoodsType.Normal) && (this._announcementItemPool.Count > 0))
                {
                    UICtrlItemMoreInformation moreItem = this._getMoreItemPool.GetItem(0, this._cachedView.GoodsInformation, new Vector3(0f, (float) (this.itemlist.Count * -190)));
                    moreItem.HasMore = AppManager.Instance.InformationData.GetHasMore(CommonTools.GetNoticeIdByDzpId(this._goodsinfo.Marketinfo.dzpid));
                    moreItem.UITrans.gameObject.SetActive(true);
                    moreItem.OnClickHandler = new Action(this.OnAnnouncemetMoreHandler);
                }
                else
                {
                    this._getMoreItemPool.SetActive(false);
                }
                this._cachedView.ScrollView.UpdatePosition();
            }
        }

        /// <summary>
        /// Loads the next page for the same notice id; the article list events then rebuild the
        /// list.
        /// </summary>
        public void OnAnnouncemetMoreHandler()
        {
            AppManager.Instance.InformationData.GetMoreArticleItemList(CommonTools.GetNoticeIdByDzpId(this._goodsinfo.Marketinfo.dzpid), EInformationType.Announcement, null);
        }

        /// <summary>
        /// Clears isCanLandProfit, requests capital movement for the current id and opens the panel
        /// that shows it.
        /// </summary>
        public void OnClickMovementCapital()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsMoneyMovement, -1, -1, -1, string.Empty, null);
            this.isCanLandProfit = false;
            HttpNetworkManager.Instance.SendGetMovementCapital(this.Goodsid);
            GUIFrontUIManager.Instance.OpenUI<UICtrlMovementOfCapitalPanel>(null, false);
        }

        /// <summary>
        /// Clears before refilling so old F10 entries do not stay on screen.
        /// </summary>
        private void OnUpdateF10Information()
        {
            if (this._isInit)
            {
                this._cachedView.F10InfoCtrl.Clear();
                this._cachedView.F10InfoCtrl.UpdateF10InfoPanel(this.Goodsid);
            }
        }

        /// <summary>
        /// Called from Close: it empties the F10 image and item lists and the article list, hides
        /// all pooled rows and resets the comment count text to "0".
        /// </summary>
        public void Clear()
        {
            this._cachedView.F10InfoCtrl._imgs.Clear();
            this._cachedView.F10InfoCtrl._items.Clear();
            this.itemlist.Clear();
            this._announcementItemPool.SetActive(false);
            this._cachedView.F10InfoCtrl._imgsPool.SetActive(false);
            this._cachedView.F10InfoCtrl._itemPool.SetActive(false);
            this._cachedView.CommentCountLabel.text = "0";
        }
    }
}
