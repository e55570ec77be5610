/*
 * Drives an enlarged chart page for one goods item, whose id is read live from MarketManager, with
 * minute, five-day-minute and daily/weekly/monthly candle graphs plus price header, order-book and
 * trade-detail panels. Awake registers the listeners that last for the object's lifetime, Init
 * maps each period to its tab button, and Open registers the chart-data listeners that Close
 * removes again. Open then chooses the starting graph from the period selected on
 * UICtrlGoodsMarket. Clicks and incoming events both funnel through ChangeDataPanel and the update
 * methods, which drop data for any other goods or period. Update polls fresh data every three
 * seconds while open, and OnReturnMagnifier restores the small graph sizes and reopens the
 * portrait goods page.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlGoodsMarketMagnifier : UICtrlViewRelateBase<UIViewGoodsMarketMagnifier>
    {
        /// <summary>
        /// Period whose graph is on screen. ChangeDataPanel compares against it to skip a repeated
        /// selection and to know which graph and button to switch off; the update handlers only
        /// draw when their period matches it. It is not reset on Close, so it carries over to the
        /// next Open.
        /// </summary>
        private EKDealData _curDealData;
        /// <summary>
        /// Which day of minute data the Min graph shows. The pre/next handlers clamp it between Now
        /// and FourDay, and OnMinDataClickHandler resets it to Now.
        /// </summary>
        private EMinDataType _curMinData;
        /// <summary>
        /// Tab button for each selectable period, filled once in Init. Dictionary.Add throws on a
        /// duplicate key, so Init must run only once per instance; None has no entry, which is why
        /// ChangeDataPanel never looks it up.
        /// </summary>
        private Dictionary<EKDealData, EasyImageButton> _dataButtonDic = new Dictionary<EKDealData, EasyImageButton>(); 
        /// <summary>
        /// Pool of announcement list items; the Height property counts its active entries.
        /// </summary>
        private UIItemPool<UICtrlInformationListItem> _announcementItemPool = new UIItemPool<UICtrlInformationListItem>();
        public UIWidget.Pivot contentPivot = UIWidget.Pivot.Bottom;

        /// <summary>
        /// Checked by SwipeLeftEvent as a final gate before leaving this page through
        /// OnReturnMagnifier.
        /// </summary>
        private bool isCanReturn = true;
        [HideInInspector]
        public bool isCanSetPointInterval = false;
        /// <summary>
        /// Stops repeated share taps: OnShareClickHandler sets it to false before the request and
        /// ShareCallBack sets it back, so taps in between are ignored.
        /// </summary>
        private bool isCanShare = true;
        /// <summary>
        /// Plain accessor over _curDealData; writing it skips ChangeDataPanel, so no graph or
        /// button changes with it.
        /// </summary>
        public EKDealData CurDealData
        {
            get
            {
                return _curDealData;
            }
            set
            {
                _curDealData = value;
            }
        }

        private static UICtrlGoodsMarketMagnifier _instance;
        /// <summary>
        /// Looked up from GUIManager on first use and cached; if GetUI returns null, the lookup
        /// runs again on the next access.
        /// </summary>
        public static UICtrlGoodsMarketMagnifier Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GUIManager.Instance.GetUI<UICtrlGoodsMarketMagnifier>();
                }
                return _instance;
            }
        }

        #region 公告子控件的高度
        /// <summary>
        /// Sums a fixed 190 per pooled item whose GameObject is active, skipping null and inactive
        /// items. For example five pooled items with three active give 570, and an empty pool gives
        /// 0.
        /// </summary>
        public int Height
        {
            get
            {
                int h = 0;
                for (int i = 0; i < _announcementItemPool.Count; i++)
                {
                    UICtrlInformationListItem itemCtrl = _announcementItemPool.GetItem(i);
                    if (itemCtrl != null && itemCtrl.UITrans.gameObject.activeSelf)
                    {
                        h += 190;
                    }
                }
                return h;
            }
        }
        #endregion

        public int id;
        /// <summary>
        /// Not stored here: every guard in this class compares event ids against MarketManager's
        /// current goods, so events for other goods are dropped and switching goods there switches
        /// what this page draws.
        /// </summary>
        public int Goodsid
        {
            get { return MarketManager.Instance.Goodsid; }
        }

        /// <summary>
        /// When true, Update reruns the three candle-graph refreshes every frame, whether or not
        /// the page is open.
        /// </summary>
        public bool fingerCanScale = false;
        /// <summary>
        /// These listeners stay for the object's whole life, unlike the chart-data listeners that
        /// Open adds and Close removes. Destroy removes the OnSelfOptionGoodsUpdate one.
        /// </summary>
        public override void Awake()
        {
            AddListener("OnSelfOptionGoodsUpdate", OnSelfOptionGoodsUpdate); 
            AddListener("OnGoodsInfoChange", UpdateMarketData);
            AddListener<int>("OnDealLevelChange", UpdateThreeLevelPankou);
			AddListener<int>("OnDetailDataChange", UpdateDetailDataInfo);
            SetAnimInfoHomePageChildPageNew();
        }

        public override bool Init()
        {
            // A failed base Init stops here, before the button map and the five-minute graph are
            // set up.
            if (!base.Init())
            {
                return false;
            }

            // Gives the view a back-reference so its widgets can reach this controller.
            _cachedView.uictrl = this;
            // Every period passed to ChangeDataPanel must have an entry here, because it indexes
            // this map with both the old and the new period.
            _dataButtonDic.Add(EKDealData.Daily, _cachedView.DayDataButton);
            _dataButtonDic.Add(EKDealData.Week, _cachedView.WeekDataButton);
            _dataButtonDic.Add(EKDealData.Month, _cachedView.MonthDataButton);
            _dataButtonDic.Add(EKDealData.Min, _cachedView.MinDataButton);
            _dataButtonDic.Add(EKDealData.FiveMin, _cachedView.FiveMinDataButton);
         
		    // The five-minute graph needs its own Init before Open sets its sizes and draws
		    // points.
		    _cachedView.FiveMinGraph.Init();
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // Each listener added here has a matching RemoveListener in Close, so a Close between
            // two Opens keeps handlers from being registered twice.
            AddListener<LongPressGesture>("LongPressEvent", LongPressEvent);
            AddListener<int, EMinDataType>("OnGoodsMinDealUpdate", updateMinDealStock);
            AddListener<int>("OnGoodsKDealDataUpdate", updateKDealStock);
            AddListener<int>("OnGoodsKWeekDealDataUpdate", updateKWeekDealStock);
            AddListener<int>("OnGoodsKMonthDealDataUpdate", updateKMonthDealStock);
            // Asks for the order-book data up front; the reply reaches UpdateThreeLevelPankou
            // through the OnDealLevelChange listener added in Awake.
            AppManager.Instance.MarketData.SendGetThreeLevelInfo(Goodsid);
           
            // Hides the crosshair line on all three graphs; only LongPressEvent turns it on again.
            _cachedView.MinDealGraph.ShowLine(false);
            _cachedView.FiveMinGraph.ShowLine(false);
            _cachedView.KDealGraph.ShowLine(false);

            // Enlarged candle layout: up to 120 candles spaced 18 apart. OnReturnMagnifier puts
            // MaxPoint back to 67.
            _cachedView.KDealGraph.MaxPoint = 120;
            _cachedView.KDealGraph.pointInterval = 18;
            _cachedView.KDealGraph.KLineWidth = 12;
            _cachedView.KDealGraph.KBarlineWidth = 6;

            // All three graphs get height 400 and count-area height 215 here; OnReturnMagnifier
            // puts them back to 260 and 160.
            _cachedView.MinDealGraph.Height = 400;
            _cachedView.MinDealGraph.CountHeight = 215;
            _cachedView.KDealGraph.Height = 400;
            _cachedView.KDealGraph.CountHeight = 215;
            _cachedView.FiveMinGraph.Height = 400;
            _cachedView.FiveMinGraph.CountHeight = 215;
            // Spreads the full width over the market's point count, for example 2112 / 240 = 8.8;
            // UpdateFiveMinDealStock later sets its own fixed interval of 14.1.
            _cachedView.FiveMinGraph.pointInterval = 2112.0f / AppManager.Instance.MarketData.Num;

            // Opens on whatever period the normal market page had selected, so the chart the user
            // enlarged stays the same; None is treated like Min.
            switch (UICtrlGoodsMarket.Instance.CurDealData)
            {
                case EKDealData.None:
                case EKDealData.Min:
                    {
                        // RefreshPanel returns early when the goods info is missing, so the later
                        // OnMinDataClickHandler call still selects the Min panel in that case.
                        // When RefreshPanel has already selected Min, ChangeDataPanel returns at
                        // once but the handler's data requests run again.
                        RefreshPanel();
                        _cachedView.ScrollView.ResetPosition();
                        
                        UpdateThreeLevelPankou(Goodsid);
                        UpdateDetailDataInfo(Goodsid);
                        _cachedView.MinDealGraph.DetailDataScrollView.ResetPosition();

                        // Shows the order-book area, which only the Min graph has.
                        _cachedView.MinDealGraph.SetPankouVisible(true);
                        OnMinDataClickHandler();
                        _cachedView.FiveMinGraph.gameObject.SetActive(false);
                        _cachedView.KDealGraph.gameObject.SetActive(false);
                        // ChangeDataPanel only clears the button of the previously current period,
                        // so the other buttons are reset here to unselected and 0.6 grey.
                        _dataButtonDic[EKDealData.FiveMin].IsSelect = false;
                        _dataButtonDic[EKDealData.Daily].IsSelect = false;
                        _dataButtonDic[EKDealData.Week].IsSelect = false;
                        _dataButtonDic[EKDealData.Month].IsSelect = false;
                        _dataButtonDic[EKDealData.FiveMin].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Daily].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Week].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Month].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                    }
                    break;
                case EKDealData.FiveMin:
                    {
                        // The other two graphs are hidden directly, because ChangeDataPanel only
                        // hides the one belonging to the previous period.
                        _cachedView.MinDealGraph.gameObject.SetActive(false);
                        _cachedView.KDealGraph.gameObject.SetActive(false);
                        OnFiveMinDataClickHandler();
                        _dataButtonDic[EKDealData.Min].IsSelect = false;
                        _dataButtonDic[EKDealData.Daily].IsSelect = false;
                        _dataButtonDic[EKDealData.Week].IsSelect = false;
                        _dataButtonDic[EKDealData.Month].IsSelect = false;
                        _dataButtonDic[EKDealData.Min].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Daily].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Week].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Month].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                    }
                    break;
                // Daily, Week and Month share KDealGraph, so each of these cases hides only the
                // Min and five-minute graphs.
                case EKDealData.Daily:
                    {
                        _cachedView.MinDealGraph.gameObject.SetActive(false);
                        _cachedView.FiveMinGraph.gameObject.SetActive(false);
                        OnDailyDataClickHandler();
                        _dataButtonDic[EKDealData.FiveMin].IsSelect = false;
                        _dataButtonDic[EKDealData.Min].IsSelect = false;
                        _dataButtonDic[EKDealData.Week].IsSelect = false;
                        _dataButtonDic[EKDealData.Month].IsSelect = false;
                        _dataButtonDic[EKDealData.FiveMin].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Min].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Week].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Month].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                    }
                    break;
                case EKDealData.Week:
                    {
                        _cachedView.MinDealGraph.gameObject.SetActive(false);
                        _cachedView.FiveMinGraph.gameObject.SetActive(false);
                        OnWeekDataClickHandler();
                        _dataButtonDic[EKDealData.FiveMin].IsSelect = false;
                        _dataButtonDic[EKDealData.Daily].IsSelect = false;
                        _dataButtonDic[EKDealData.Min].IsSelect = false;
                        _dataButtonDic[EKDealData.Month].IsSelect = false;
                        _dataButtonDic[EKDealData.FiveMin].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Daily].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Min].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Month].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                    }
                    break;
                case EKDealData.Month:
                    {
                        _cachedView.MinDealGraph.gameObject.SetActive(false);
                        _cachedView.FiveMinGraph.gameObject.SetActive(false);
                        OnMonthDataClickHandler();
                        _dataButtonDic[EKDealData.FiveMin].IsSelect = false;
                        _dataButtonDic[EKDealData.Daily].IsSelect = false;
                        _dataButtonDic[EKDealData.Week].IsSelect = false;
                        _dataButtonDic[EKDealData.Min].IsSelect = false;
                        _dataButtonDic[EKDealData.FiveMin].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Daily].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Week].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                        _dataButtonDic[EKDealData.Min].ContexLabel.color = new Color(0.6f, 0.6f, 0.6f);
                    }
                    break;
                default:
                    break;
            }
            return true;
        }
        /// <summary>
        /// Order matters: when the base Close refuses, the listeners stay registered and the market
        /// page flag is left unchanged.
        /// </summary>
        public override bool Close(bool ignoreAnim)
		{
			if(!base.Close(ignoreAnim))
			{
				return false;
			}
			// Resets a position flag on the normal market page so it can set its detail position
			// again.
			UICtrlGoodsMarket.Instance.setDetailPosition = false;
			RemoveListener<int>("OnGoodsKDealDataUpdate", updateKDealStock);
			RemoveListener<int>("OnGoodsKWeekDealDataUpdate", updateKWeekDealStock);
			RemoveListener<int>("OnGoodsKMonthDealDataUpdate", updateKMonthDealStock);
			RemoveListener<int,EMinDataType>("OnGoodsMinDealUpdate", updateMinDealStock);
			RemoveListener<LongPressGesture>("LongPressEvent", LongPressEvent);
			return true;
		}

        /// <summary>
        /// Removes the chart-data listeners even if Close never ran, together with the
        /// OnSelfOptionGoodsUpdate listener from Awake.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
			RemoveListener<int>("OnGoodsKDealDataUpdate", updateKDealStock);
			RemoveListener<int>("OnGoodsKWeekDealDataUpdate", updateKWeekDealStock);
			RemoveListener<int>("OnGoodsKMonthDealDataUpdate", updateKMonthDealStock);
			RemoveListener<int,EMinDataType>("OnGoodsMinDealUpdate", updateMinDealStock);
            RemoveListener("OnSelfOptionGoodsUpdate", OnSelfOptionGoodsUpdate);
            RemoveListener<LongPressGesture>("LongPressEvent", LongPressEvent);
        }

        /// <summary>
        /// Time of the last automatic refresh. Starting at 0 means the first Update after opening
        /// refreshes at once, provided more than 3 seconds have passed since startup.
        /// </summary>
        private float _lastUpdateTime = 0;
        public override void Update()
        {
            base.Update();
            if (_isInit && _isOpen)
            {
                // Polls every 3 seconds of real time, unaffected by Time.timeScale. For example, a
                // last refresh at 10.0 and a current time of 13.2 gives 3.2 > 3, so a refresh runs
                // and 13.2 is stored.
                if ((Time.realtimeSinceStartup - _lastUpdateTime) > 3)
                {
                    _lastUpdateTime = Time.realtimeSinceStartup;
                    OnRefreshClickHandler();
                }
            }
            // Checked outside the open/init test, so it runs every frame whenever the flag is set.
            if (fingerCanScale)
            {
                FingerGesturesUpdateKScale();
            }
        }


        /// <summary>
        /// Updates the header first, then stops if the goods is unknown; otherwise it records the
        /// visit, requests comments and trade details, lays out the minute graph's spacing and dash
        /// lines from the market's point count, and selects the Min panel.
        /// </summary>
        public override void RefreshPanel()
        {
            UpdateGoodsOptionState();
            UpdateMarketData();

            GoodsInfo goodsInfo = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(Goodsid);
            if (goodsInfo == null)
            {
                return;
            }
            AppManager.Instance.UserData.AddRecentVisitGoodsList(Goodsid);
            AppManager.Instance.CommentData.SendGetNewCommentList(EContentType.Goods, Goodsid, 10);
	        AppManager.Instance.MarketData.SendGetNewDetailDataList(Goodsid);


            // The GoodsGo block is shown only for Normal goods.
            if (goodsInfo.Marketinfo.type == EGoodsType.Normal)
            {
                _cachedView.GoodsGo.SetActive(true);
            }
            else
            {
                _cachedView.GoodsGo.SetActive(false);
            }
            if (goodsInfo.Marketinfo.type == EGoodsType.Normal)
            {
                // Normal goods spread 1728 units over the point count, for example 1728 / 270 =
                // 6.4 or 1728 / 240 = 7.2; the three dash lines take one set of x positions when
                // the count is 270 and another set otherwise.
                _cachedView.MinDealGraph.pointInterval = 1728.0f / AppManager.Instance.MarketData.Num;
                if (AppManager.Instance.MarketData.Num == 270)
                {
                    _cachedView.MinDealGraph.DashLine[0].localPosition = new Vector3(570f, 11, 0);
                    _cachedView.MinDealGraph.DashLine[1].localPosition = new Vector3(952f, 11, 0);
                    _cachedView.MinDealGraph.DashLine[2].localPosition = new Vector3(1337f, 11, 0);

                }
                else
                {
                    _cachedView.MinDealGraph.DashLine[0].localPosition = new Vector3(426f, 11, 0);
                    _cachedView.MinDealGraph.DashLine[1].localPosition = new Vector3(858f, 11, 0);
                    _cachedView.MinDealGraph.DashLine[2].localPosition = new Vector3(1288f, 11, 0);
                }
            }
            else
            {
                // Other goods use a different width and the ExpDashLine set: 2000 / 360 ≈ 5.56
                // when the count is 360, otherwise 2100 / count. updateMinDealStock later
                // overrides the 360 case with 1950 / 360 and its own dash-line layout.
                if (AppManager.Instance.MarketData.Num == 360)
                {
                    _cachedView.MinDealGraph.pointInterval = 2000.0f / AppManager.Instance.MarketData.Num;
                    _cachedView.MinDealGraph.ExpDashLine[0].localPosition = new Vector3(343f, 11, 0);
                    _cachedView.MinDealGraph.ExpDashLine[1].localPosition = new Vector3(873f, 11, 0);
                    _cachedView.MinDealGraph.ExpDashLine[2].localPosition = new Vector3(1575f, 11, 0);
                }
                else
                {
                    _cachedView.MinDealGraph.pointInterval = 2100.0f / AppManager.Instance.MarketData.Num;
                    _cachedView.MinDealGraph.ExpDashLine[0].localPosition = new Vector3(520f, 11, 0);
                    _cachedView.MinDealGraph.ExpDashLine[1].localPosition = new Vector3(1045f, 11, 0);
                    _cachedView.MinDealGraph.ExpDashLine[2].localPosition = new Vector3(1575f, 11, 0);
                }
            }

            // Resetting the scroll view after the panel switch puts the page back at its start.
            OnMinDataClickHandler();
            _cachedView.ScrollView.ResetPosition();
        }

        /// <summary>
        /// Refreshes the market page before this page closes, then swaps the enlarged sizes from
        /// Open back to the small ones, closes this UI, switches the screen back to portrait and
        /// reopens the goods page for the same goods id.
        /// </summary>
        public void OnReturnMagnifier()
        {
            UICtrlGoodsMarket.Instance.RefreshPanel();
			_cachedView.MinDealGraph.Height = 260;
            _cachedView.MinDealGraph.CountHeight = 160;
            _cachedView.KDealGraph.Height = 260;
            _cachedView.KDealGraph.CountHeight = 160;
            _cachedView.FiveMinGraph.Height = 260;
            _cachedView.FiveMinGraph.CountHeight = 160;
            _cachedView.KDealGraph.MaxPoint = 67;      

            isCanSetPointInterval = false;
            GUIFrontUIManager.Instance.CloseUI<UICtrlGoodsMarketMagnifier>();
            Screen.orientation = ScreenOrientation.Portrait;
            MarketManager.Instance.OpenGoodsPanel(MarketManager.Instance.Goodsid);
        }

        /// <summary>
        /// Shows exactly one button of each pair: the uncollect buttons when the goods is already
        /// collected, the collect buttons otherwise. It does nothing before Init.
        /// </summary>
        private void UpdateGoodsOptionState()
        {
            if (!_isInit)
            {
                return;
            }

            if (AppManager.Instance.UserData.IsGoodsCollected(Goodsid))
            {
                _cachedView.CollectButton.gameObject.SetActive(false);
                _cachedView.UncollectButton.gameObject.SetActive(true);
                _cachedView.hideCollectButton.gameObject.SetActive(false);
                _cachedView.hideUncollectButton.gameObject.SetActive(true);
            }
            else
            {
                _cachedView.CollectButton.gameObject.SetActive(true);
                _cachedView.UncollectButton.gameObject.SetActive(false);
                _cachedView.hideCollectButton.gameObject.SetActive(true);
                _cachedView.hideUncollectButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Switches graph and tab together. For example, from Daily to Min: KDealGraph is hidden
        /// without clearing, since Daily, Week and Month share it; the Daily button is unselected
        /// and greyed; the Min graph is shown; Min's button turns white; and _curDealData becomes
        /// Min. The minute and five-minute graphs are cleared when they are left.
        /// </summary>
        private void ChangeDataPanel(EKDealData type)
        {
            if (type == _curDealData)
            {
                return;
            }

            // None has no button or graph of its own, so there is nothing to switch off.
            if (_curDealData != EKDealData.None)
            {
                if (_curDealData == EKDealData.Min)
                {
                    _cachedView.MinDealGraph.gameObject.SetActive(false);
                    _cachedView.MinDealGraph.Clear();
                }
                else if (_curDealData == EKDealData.FiveMin)
                {
                    _cachedView.FiveMinGraph.gameObject.SetActive(false);
                    _cachedView.FiveMinGraph.Clear();
                }
                else
                {
                    _cachedView.KDealGraph.gameObject.SetActive(false);
                }

                _dataButtonDic[_curDealData].IsSelect = false;
                _dataButtonDic[_curDealData].ContexLabel.color = UIConstDefine.Grey1LabelColor;
            }

            // Any period other than Min or FiveMin is drawn on the shared candle graph.
            if (type == EKDealData.Min)
            {

                _cachedView.MinDealGraph.gameObject.SetActive(true);
            }
            else if (type == EKDealData.FiveMin)
            {

                _cachedView.FiveMinGraph.gameObject.SetActive(true);
            }
            else
            {
                _cachedView.KDealGraph.gameObject.SetActive(true);
            }

            _dataButtonDic[type].IsSelect = true;
            _dataButtonDic[type].ContexLabel.color = Color.white;
            _curDealData = type;
        }
        /// <summary>
        /// Acts on the first UISprite and UILabel found under the transform; if either is missing,
        /// GetComponentInChildren returns null and setting its color throws.
        /// </summary>
        private void ChangeColorNow(Transform transform)
        {
            transform.GetComponentInChildren<UISprite>().color = new Color(255f, 255f, 255f, 255f);
            transform.GetComponentInChildren<UILabel>().color = UIConstDefine.RedLabelColor;
        
        }

        /// <summary>
        /// Counterpart of ChangeColorNow: alpha 0 on the sprite and the grey label color.
        /// </summary>
        private void ChangeColorLast(Transform transform)
        {
            transform.GetComponentInChildren<UISprite>().color = new Color(255f, 255f, 255f, 0f);
            transform.GetComponentInChildren<UILabel>().color = UIConstDefine.GreyLabelColor;

        }
        /// <summary>
        /// Steps one day back by adding 1, clamped so FourDay is the limit; pressing at FourDay
        /// stays at FourDay. Cached data is drawn first and the fresh request's reply redraws
        /// through OnGoodsMinDealUpdate.
        /// </summary>
        public void OnPreMinDayClickHandler()
        {
            _curMinData = (EMinDataType)Mathf.Clamp((int)_curMinData + 1, (int)EMinDataType.Now, (int)EMinDataType.FourDay);
            updateMinDealStock( Goodsid,_curMinData);
            AppManager.Instance.MarketData.GetMinData(Goodsid, _curMinData);
        }

        /// <summary>
        /// Steps one day toward Now by subtracting 1, clamped so Now is the floor.
        /// </summary>
        public void OnNextMinDayClickHandler()
        {
            _curMinData = (EMinDataType)Mathf.Clamp((int)_curMinData - 1, (int)EMinDataType.Now, (int)EMinDataType.FourDay);
            updateMinDealStock(Goodsid, _curMinData);
            AppManager.Instance.MarketData.GetMinData( Goodsid, _curMinData);
        }

        /// <summary>
        /// The five-minute graph needs all five days, so every day is requested and any cached data
        /// for each day is drawn right away; later replies redraw through updateMinDealStock, which
        /// forwards to UpdateFiveMinDealStock while this panel is current.
        /// </summary>
        public void OnFiveMinDataClickHandler()
        {
            _cachedView.tuli.SetActive(true);
            ChangeDataPanel(EKDealData.FiveMin);
            AppManager.Instance.MarketData.GetMinData(Goodsid, EMinDataType.Now);
            AppManager.Instance.MarketData.GetMinData(Goodsid, EMinDataType.OneDay);
            AppManager.Instance.MarketData.GetMinData(Goodsid, EMinDataType.TwoDay);
            AppManager.Instance.MarketData.GetMinData(Goodsid, EMinDataType.ThreeDay);
            AppManager.Instance.MarketData.GetMinData(Goodsid, EMinDataType.FourDay);
            UpdateFiveMinDealStock(Goodsid, EMinDataType.Now);
            UpdateFiveMinDealStock(Goodsid, EMinDataType.OneDay);
            UpdateFiveMinDealStock(Goodsid, EMinDataType.TwoDay);
            UpdateFiveMinDealStock(Goodsid, EMinDataType.ThreeDay);
            UpdateFiveMinDealStock(Goodsid, EMinDataType.FourDay);
            _cachedView.GoodsGo.transform.localPosition = new Vector3(490, -518, 0);
        }

        /// <summary>
        /// Always starts on the current day; the order book and trade details are redrawn from
        /// cache before the fresh minute data is requested.
        /// </summary>
        public void OnMinDataClickHandler()
        {
            _cachedView.GoodsGo.transform.localPosition = new Vector3(100, -518, 0);
            _cachedView.tuli.SetActive(true);
            _curMinData = EMinDataType.Now;
            ChangeDataPanel(EKDealData.Min);
            updateMinDealStock(Goodsid, _curMinData);
            UpdateThreeLevelPankou(Goodsid);
            UpdateDetailDataInfo(Goodsid);
            AppManager.Instance.MarketData.GetMinData(Goodsid, _curMinData);
        }

        /// <summary>
        /// Cached daily candles are drawn at once; the reply to the request arrives through
        /// OnGoodsKDealDataUpdate. The week and month handlers follow the same pattern with their
        /// own events.
        /// </summary>
        public void OnDailyDataClickHandler()
        {
            _cachedView.tuli.SetActive(false);
            ChangeDataPanel(EKDealData.Daily);
            updateKDealStock(Goodsid);
            AppManager.Instance.MarketData.GetKDaiyData(Goodsid);
        }

        public void OnWeekDataClickHandler()
        {
            _cachedView.tuli.SetActive(false);
            ChangeDataPanel(EKDealData.Week);
            updateKWeekDealStock(Goodsid);
            AppManager.Instance.MarketData.GetKWeekData(Goodsid);
        }

        public void OnMonthDataClickHandler()
        {
            _cachedView.tuli.SetActive(false);
            ChangeDataPanel(EKDealData.Month);
            updateKMonthDealStock(Goodsid);
            AppManager.Instance.MarketData.GetKMonthData(Goodsid);
        }

        /// <summary>
        /// Buttons are not changed here; UpdateGoodsOptionState redraws them when the
        /// OnSelfOptionGoodsUpdate event arrives.
        /// </summary>
        public void OnCollectClickHandler()
        {
            HttpNetworkManager.Instance.SendAddSelfOptionRequset(Goodsid);
        }

        /// <summary>
        /// Only opens a confirmation; OnSureUncollectClickHandler sends the delete and
        /// OnNoUncollectClickHandler closes the confirmation.
        /// </summary>
        public void OnUncollectClickHandler()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlCommonMagnifierTips>();
        }

        public void OnSureUncollectClickHandler()
        {
            HttpNetworkManager.Instance.SendDelSelfOptionRequset(Goodsid);
        }

        public void OnNoUncollectClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlCommonMagnifierTips>();
        }

        public void OnPreWarningClickHandler()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlAddPreWarning>();
        }

        /// <summary>
        /// Orders the goods of the current market by code and opens the one after the current
        /// goods, wrapping from last to first; for codes A, B, C with C open, A is opened. If the
        /// current goods is not in the list, nextGoodsId stays 0.
        /// </summary>
        public void OnNextHangqingClickHandler()
        {
            int nextGoodsId = 0;
            List<GoodsInfo> listgoodsinfo = AppManager.Instance.MarketData.GetGoodsListByDzp(MarketManager.Instance.CurDzp);
            listgoodsinfo.Sort(delegate (GoodsInfo o1, GoodsInfo o2) { return o1.Marketinfo.code.CompareTo(o2.Marketinfo.code); });
            for (int i = 0; i < listgoodsinfo.Count; i++)
            {
                GoodsInfo goodsinfo = listgoodsinfo[i];
                if (goodsinfo.GoodsId == Goodsid)
                {
                    if (i == listgoodsinfo.Count - 1)
                    {
                        nextGoodsId = listgoodsinfo[0].GoodsId;
                    }else
                    {
                        nextGoodsId = listgoodsinfo[i + 1].GoodsId;
                    }
                    break;
                }
            }
            MarketManager.Instance.OpenGoodsMagnifierPanel(nextGoodsId);
        }

        /// <summary>
        /// Same ordering as the next handler, moving backward and wrapping from the first entry to
        /// the last; a goods that is not found leaves the id at 0.
        /// </summary>
        public void OnBeforeHangqingClickHandler()
        {
            int nextGoodsId = 0;
            List<GoodsInfo> listgoodsinfo = AppManager.Instance.MarketData.GetGoodsListByDzp(MarketManager.Instance.CurDzp);
            listgoodsinfo.Sort(delegate (GoodsInfo o1, GoodsInfo o2) { return o1.Marketinfo.code.CompareTo(o2.Marketinfo.code); });
            for (int i = 0; i < listgoodsinfo.Count; i++)
            {
                GoodsInfo goodsinfo = listgoodsinfo[i];
                if (goodsinfo.GoodsId == Goodsid)
                {
                    if (i == 0)
                    {
                        nextGoodsId = listgoodsinfo[listgoodsinfo.Count-1].GoodsId;
                    }
                    else
                    {
                        nextGoodsId = listgoodsinfo[i-1].GoodsId;
                    }
                }
            }
            MarketManager.Instance.OpenGoodsMagnifierPanel( nextGoodsId);
        }
        /// <summary>
        /// Redraws the collect buttons only after Init and when MarketManager's current panel is
        /// not the enum default.
        /// </summary>
        private void OnSelfOptionGoodsUpdate()
        {
            if (!_isInit)
            {
                return;
            }

            if (MarketManager.Instance.CurPanel != default(EMarketPanel))
            {
                UpdateGoodsOptionState();
            }
        }

        /// <summary>
        /// Goods info cached by UpdateMarketData; the refresh, share, comment and crosshair
        /// handlers read it.
        /// </summary>
        private GoodsInfo _goodsinfo;
        private UICtrlCommonTips _ctrlTiops;
        /// <summary>
        /// Run every 3 seconds by Update. Minute data is requested only while today's Min graph is
        /// shown, and order-book data only when the goods is Normal and its market config has
        /// threeLevel; market info is requested on every call.
        /// </summary>
        public void OnRefreshClickHandler()
        {
            if (_curDealData == EKDealData.Min && _curMinData == EMinDataType.Now)
            {
                AppManager.Instance.MarketData.GetMinData(Goodsid, EMinDataType.Now);
            }
            AppManager.Instance.MarketData.SendGetGoodsMarketInfo(new string[] { Goodsid.ToString() });
            if (_goodsinfo != null)
            {
                DzpConfig dzpConfig = AppConfig.Instance.GetDzpConfigByDzpId(_goodsinfo.Dzp);
                if (dzpConfig != null && dzpConfig.threeLevel && _curDealData == EKDealData.Min && _curMinData == EMinDataType.Now && _goodsinfo.Marketinfo.type == EGoodsType.Normal)
                {
                    AppManager.Instance.MarketData.SendGetThreeLevelInfo(Goodsid);
                }
            }
        }

        /// <summary>
        /// The share request uses _goodsinfo's id, and ShareCallBack runs when the article content
        /// request returns.
        /// </summary>
        public void OnShareClickHandler()
        {
            if (isCanShare)
            {
                isCanShare = false;
                HttpNetworkManager.Instance.SendGetArticleContent(ENoticeType.Stock, _goodsinfo.GoodsId, ShareCallBack);
                StatisticsManager.Instance.SendStatiticsData((int)E_STATISTICS_ID.ButtonClickForward, _goodsinfo.GoodsId, 1);
            }
        }

        /// <summary>
        /// Chooses the headline word from the change rate: above 0 and below 5 gives one word,
        /// below 0 and above -5 another, 5 or more and -5 or less each their own, and exactly 0 the
        /// generic label. For example, 3.2 takes the first branch and -7 the fourth. The body lists
        /// price, rate, amount through GetYi and the local time as MM-dd HH:mm:ss.
        /// </summary>
        private void ShareCallBack()
        {
            isCanShare = true;
            if (ShareManager.Instance != null && _goodsinfo != null)
            {
                string topdownstr = string.Empty;
                if (_goodsinfo.Marketinfo.TopDownRate > 0 && _goodsinfo.Marketinfo.TopDownRate < 5)
                {
                    topdownstr = "大涨" + _goodsinfo.Marketinfo.TopDownRate + "%";
                }
                else if (_goodsinfo.Marketinfo.TopDownRate < 0 && _goodsinfo.Marketinfo.TopDownRate > -5)
                {
                    topdownstr = "大跌" + _goodsinfo.Marketinfo.TopDownRate + "%";
                }
                else if (_goodsinfo.Marketinfo.TopDownRate >= 5)
                {
                    topdownstr = "暴涨" + _goodsinfo.Marketinfo.TopDownRate + "%";
                }
                else if (_goodsinfo.Marketinfo.TopDownRate <= -5)
                {
                    topdownstr = "暴跌" + _goodsinfo.Marketinfo.TopDownRate + "%";
                }
                else
                {
                    topdownstr = "涨跌幅" + _goodsinfo.Marketinfo.TopDownRate + "%";
                }
                ShareManager.Instance.ShareMarket("【" + CommonTools.GetDzpName(_goodsinfo.Dzp) + "】" + _goodsinfo.Marketinfo.name + topdownstr,
               "当前价：" + _goodsinfo.Marketinfo.recentprice +
               "\r\n涨跌幅：" + _goodsinfo.Marketinfo.TopDownRate + "%" +
               "\r\n成交额：" + CommonTools.GetYi(_goodsinfo.Marketinfo.dealprice) +
               "\r\n时间：" + DateTime.Now.Month.ToString("00") + "-" + DateTime.Now.Day.ToString("00") + @" " + DateTime.Now.Hour.ToString("00") + ":" + DateTime.Now.Minute.ToString("00") + ":" + DateTime.Now.Second.ToString("00"), _goodsinfo.GoodsId);
            }
        }

        /// <summary>
        /// Logged-in users get a fresh comment request and the comment panel; others get the
        /// unlogin tip.
        /// </summary>
        public void OnCommentClickHandler()
        {
            if (AppManager.Instance.UserData.IsLogin)
            {
                AppManager.Instance.CommentData.SendGetNewCommentList(EContentType.Goods, Goodsid, 10);
                CommentManager.Instance.ChangeCommentPanel(EContentType.Goods, _goodsinfo.GoodsId, false);
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        /// <summary>
        /// Thins the day's minutes by taking every (count / 30)-th point. For example, a count of
        /// 240 gives a step of 8 and keeps indexes 0, 8, …, 232, which is 30 points. A count below
        /// 30 gives a step of 0, which is raised to 1 so the loop still advances.
        /// </summary>
        private void UpdateFiveMinDealStock(int goodsid, EMinDataType type)
        {
            if (!_isInit)
            {
                return;
            }
            if (goodsid != Goodsid)
            {
                return;
            }
            List<MinDeal> listMinDeal = new List<MinDeal>();
            GoodsInfo goodsInfo = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(Goodsid);
            List<MinDeal> list = goodsInfo.GetMinDealList(type);
            int point = AppManager.Instance.MarketData.Num / 30;
            if (point == 0)
            {
                point = 1;
            }
            for (int i = 0; i < list.Count; i = i + point)
            {
                listMinDeal.Add(list[i]);
            }
            // The fixed spacing replaces the one set in Open each time a day is drawn.
            _cachedView.FiveMinGraph.pointInterval = 14.1f;
            _cachedView.FiveMinGraph.SetPointsValue(type, goodsInfo.GetYsdayPrice(type), listMinDeal, goodsInfo.Marketinfo.type == EGoodsType.Normal);
        }

        /// <summary>
        /// Handler for OnGoodsMinDealUpdate. While the five-minute panel is current, every day's
        /// data is forwarded there; the single-day graph is redrawn only when the goods, the day
        /// and the Min panel all match.
        /// </summary>
        private void updateMinDealStock(int goodsid, EMinDataType type)
        {
            if (_isInit)
            {
                if (_curDealData == EKDealData.FiveMin)
                {
                    UpdateFiveMinDealStock(goodsid, type);
                }
                if (goodsid != Goodsid || type != _curMinData || _curDealData != EKDealData.Min)
                {
                    return;
                }
                GoodsInfo goodsInfo = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(Goodsid);
                _cachedView.MinDealGraph.SetPointsValue(goodsInfo.GetMinDealList(type), goodsInfo.GetYsdayPrice(type), goodsInfo.Marketinfo.type == EGoodsType.Normal);
                if (goodsInfo.Marketinfo.type == EGoodsType.Normal)
                {
                    // Spacing is recomputed on every update. For non-Normal goods with 360 points
                    // it uses 1950 / 360 ≈ 5.42, moves the outer dash lines and hides the middle
                    // one, replacing the layout RefreshPanel set.
                    _cachedView.MinDealGraph.pointInterval = 1728.0f / AppManager.Instance.MarketData.Num;
                }
                else
                {
                    if (AppManager.Instance.MarketData.Num == 360)
                    {
                        _cachedView.MinDealGraph.pointInterval = 1950.0f / AppManager.Instance.MarketData.Num;
                        _cachedView.MinDealGraph.ExpDashLine[0].localPosition = new Vector3(805f, 11, 0);
                        _cachedView.MinDealGraph.ExpDashLine[1].gameObject.SetActive(false);
                        _cachedView.MinDealGraph.ExpDashLine[2].localPosition = new Vector3(1455f, 11, 0);
                    }
                    else
                    {
                        _cachedView.MinDealGraph.pointInterval = 2100.0f / AppManager.Instance.MarketData.Num;                      
                    }
                }
                // The pre button hides at the oldest day (FourDay) and the next button at the
                // current day (Now), matching the clamp limits of the pre/next handlers.
                _cachedView.PreMinButton.SetActive(_curMinData != EMinDataType.FourDay);
                _cachedView.NextMinButton.SetActive(_curMinData != EMinDataType.Now);
                UpdateDetailDataInfo(goodsid);
            }
        }

        /// <summary>
        /// Picks the order-book layout from the market config: five-level when fiveLevel is set,
        /// even if threeLevel is set too; three-level when only threeLevel is set; neither when
        /// both are off or no config exists. Data is then filled only for Normal goods on the Min
        /// panel, and the book is cleared with null when no info has arrived.
        /// </summary>
        private void UpdateThreeLevelPankou(int goodsid)
        {
            if (!_isInit)
            {
                return;
            }

            if (goodsid != Goodsid)
            {
                return;
            }
            GoodsInfo goodsInfo = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(Goodsid);
            if(goodsInfo != null)
            {
                DzpConfig dzpConfig = AppConfig.Instance.GetDzpConfigByDzpId(goodsInfo.Dzp);
                if (dzpConfig == null || (!dzpConfig.threeLevel && !dzpConfig.fiveLevel))
                    _cachedView.MinDealGraph.NotShowFiveOrThreeInfo();
                else if (dzpConfig.fiveLevel)
                    _cachedView.MinDealGraph.ShowFiveInfo();
                else if (dzpConfig.threeLevel && !dzpConfig.fiveLevel)
                    _cachedView.MinDealGraph.ShowThreeInfo();
            }
            if (goodsInfo != null && goodsInfo.ThreeLevelInfo != null)
            {
                if (goodsInfo.Marketinfo.type == EGoodsType.Normal && _curDealData == EKDealData.Min)
                {
                    _cachedView.MinDealGraph.UpdatePankouInfo(goodsInfo.ThreeLevelInfo);
                }
            }
            else
            {
                _cachedView.MinDealGraph.UpdatePankouInfo(null);
            }
        }

        /// <summary>
        /// Fills the trade-detail list only for Normal goods on the Min panel with a market config
        /// and at least one row; otherwise the list is left as it was.
        /// </summary>
        private void UpdateDetailDataInfo(int goodsid)
        {
            if (!_isInit)
            {
                return;
            }

            if (goodsid != Goodsid)
            {
                return;
            }
			GoodsInfo goodsInfo = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(Goodsid);
            if (goodsInfo != null && goodsInfo.DetailDataInfo.Count > 0)
            {
                DzpConfig dzpConfig = AppConfig.Instance.GetDzpConfigByDzpId(goodsInfo.Dzp);
				if (goodsInfo.Marketinfo.type == EGoodsType.Normal && _curDealData == EKDealData.Min && dzpConfig != null) 
				{
                    _cachedView.MinDealGraph.IsChangeItemInit = true;
					_cachedView.MinDealGraph.UpdateDetailDataInfo (goodsInfo.DetailDataInfo);
                    // A short list, under 20 rows, is pinned to the top-left and reset so it
                    // starts at the top instead of at the scroll view's own pivot.
                    if (goodsInfo.DetailDataInfo.Count < 20)
                    {
                        _cachedView.MinDealGraph.DetailDataScrollView.contentPivot = UIWidget.Pivot.TopLeft;
                        _cachedView.MinDealGraph.DetailDataScrollView.ResetPosition();
                    }
                    _cachedView.MinDealGraph.HasMore = goodsInfo.HasMore;
                }
            }
        }

        /// <summary>
        /// Reads the cached daily candles on every call but draws them only while Daily is the
        /// current period, so it is safe to call from the week and month paths. CurData tells the
        /// shared graph which period it now shows.
        /// </summary>
        private void updateKDealStock(int goodsid)
        {
            if (!_isInit)
            {
                return;
            }

            if (goodsid != Goodsid)
            {
                return;
            }
            List<KDealData> lineList = AppManager.Instance.MarketData.GetGoodsKDealByGoodsID(Goodsid, EKDealData.Daily);
            if (_curDealData == EKDealData.Daily)
            {
                _cachedView.KDealGraph.SetPointsValue(lineList, 0);
				_cachedView.KDealGraph.CurData = _curDealData;
            }
        }

        /// <summary>
        /// Week counterpart of updateKDealStock: it draws only while Week is current.
        /// </summary>
        private void updateKWeekDealStock(int goodsid)
        {
            if (!_isInit)
            {
                return;
            }

            if (goodsid != Goodsid)
            {
                return;
            }
            List<KDealData> list = AppManager.Instance.MarketData.GetGoodsKDealByGoodsID(Goodsid, EKDealData.Week);
            if (_curDealData == EKDealData.Week)
            {
                _cachedView.KDealGraph.SetPointsValue(list, 0);
				_cachedView.KDealGraph.CurData = _curDealData;
            }
        }
        /// <summary>
        /// Month counterpart of updateKDealStock: it draws only while Month is current.
        /// </summary>
        private void updateKMonthDealStock(int goodsid)
        {
            if (!_isInit)
            {
                return;
            }

            if (goodsid != Goodsid)
            {
                return;
            }
            List<KDealData> list = AppManager.Instance.MarketData.GetGoodsKDealByGoodsID(Goodsid, EKDealData.Month);
            if (_curDealData == EKDealData.Month)
            {
                _cachedView.KDealGraph.SetPointsValue(list, 0);
				_cachedView.KDealGraph.CurData = _curDealData;
            }
        }

        /// <summary>
        /// Each call draws only when its period is current, so at most one of the three redraws the
        /// shared graph.
        /// </summary>
        public void FingerGesturesUpdateKScale()
        {
            updateKDealStock(Goodsid);
            updateKWeekDealStock(Goodsid);
            updateKMonthDealStock(Goodsid);
        }

        // 更新实时行情
        public void UpdateMarketData()
        {
            // Caches the goods info in _goodsinfo and fills the header labels; nothing changes
            // when the info or its market info is missing. The low-price and change labels both
            // show topdown rounded to 2 places, and the two rate labels show topdown /
            // ydclosingprice * 100, so 0.5 over 10 gives 5%.
            if (!_isInit)
            {
                return;
            }

            _goodsinfo = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(Goodsid);
            if (_goodsinfo != null && _goodsinfo.Marketinfo != null)
            {
                GoodsMarketInfo marketInfo = _goodsinfo.Marketinfo;
                _cachedView.RecentPriceLabel.text = marketInfo.recentprice.ToString();
				_cachedView.ChangeRateLabel.text = marketInfo.ChangeRate.ToString() + "%";
                _cachedView.LowPriceLabel.text = System.Math.Round(marketInfo.topdown, 2).ToString();
                _cachedView.OpenPriceLabel.text = System.Math.Round((marketInfo.topdown / marketInfo.ydclosingprice) * 100, 2).ToString() + "%";
				_cachedView.TopdownLabel.text = System.Math.Round( marketInfo.topdown, 2).ToString();
                _cachedView.TopdownRateLabel.text = System.Math.Round((marketInfo.topdown / marketInfo.ydclosingprice) * 100,2).ToString() + "%";
                _cachedView.TopPriceLabel.text = marketInfo.recentprice.ToString();
				// The change block follows the price text: its x is the label width minus 320, so
				// a width of 400 gives 80.
				_cachedView.Topdownroot.localPosition = new Vector3(_cachedView.RecentPriceLabel.width - 320,-46);
                // Positive change colors the labels red and negative green; at exactly 0 they keep
                // the colors from the previous update.
                if (marketInfo.topdown > 0)
                {
					_cachedView.TopdownLabel.color = UIConstDefine.RedColor;
					_cachedView.TopdownRateLabel.color = UIConstDefine.RedColor;
                    _cachedView.RecentPriceLabel.color = UIConstDefine.RedColor;
                    _cachedView.ChangeRateLabel.color = UIConstDefine.RedColor;
                    _cachedView.TopPriceLabel.color = UIConstDefine.RedColor;
                    _cachedView.LowPriceLabel.color = UIConstDefine.RedColor;
                    _cachedView.OpenPriceLabel.color = UIConstDefine.RedColor;
                }
                else if (marketInfo.topdown < 0)
                {
					_cachedView.TopdownLabel.color = UIConstDefine.GreenColor;
					_cachedView.TopdownRateLabel.color = UIConstDefine.GreenColor;
                    _cachedView.RecentPriceLabel.color = UIConstDefine.GreenColor;
                    _cachedView.ChangeRateLabel.color = UIConstDefine.GreenColor;
                    _cachedView.TopPriceLabel.color = UIConstDefine.GreenColor;
                    _cachedView.LowPriceLabel.color = UIConstDefine.GreenColor;
                    _cachedView.OpenPriceLabel.color = UIConstDefine.GreenColor;
                }
                _cachedView.NameLabel.text = marketInfo.name;
            }
        }

        /// <summary>
        /// Hides the crosshair readout panel.
        /// </summary>
        private void HideLineAction()
        {
            _cachedView.GraphDataGo.SetActive(false);
        }

        /// <summary>
        /// Shows the minute point under the crosshair from the current day's list; an index past
        /// the end is ignored. The time is Hour:Minute without padding, so 9:05 shows as 9:5.
        /// Colors follow the sign of the change, and a zero change keeps the previous colors.
        /// </summary>
        private void UpdateLineAction(int index)
        {
            List<MinDeal> list = _goodsinfo != null ? _goodsinfo.GetMinDealList(_curMinData) : null;
            if (_goodsinfo != null && list != null)
            {
                if (index < list.Count)
                {
                    _cachedView.GraphDataGo.SetActive(true);
                    _cachedView.TimeLabel.text = list[index].Date.Hour + ":" + list[index].Date.Minute;
                    _cachedView.GraphPriceLabel.text = list[index].Transactionprice.ToString();
                    _cachedView.MeanLabel.text = list[index].Mean.ToString();
                    _cachedView.GraphTopDownLabel.text = list[index].Pricechangeratio.ToString();
                    _cachedView.GraphCountLabel.text = list[index].Transactioncount.ToString();
                    if (list[index].Pricechangeratio > 0)
                    {
                        _cachedView.TimeLabel.color = UIConstDefine.RedColor;
                        _cachedView.GraphPriceLabel.color = UIConstDefine.RedColor;
                        _cachedView.GraphTopDownLabel.color = UIConstDefine.RedColor;
                        _cachedView.MeanLabel.color = UIConstDefine.RedColor;
                        _cachedView.GraphCountLabel.color = UIConstDefine.RedColor;
                    }
                    else if (list[index].Pricechangeratio < 0)
                    {
                        _cachedView.TimeLabel.color = UIConstDefine.GreenColor;
                        _cachedView.GraphPriceLabel.color = UIConstDefine.GreenColor;
                        _cachedView.GraphTopDownLabel.color = UIConstDefine.GreenColor;
                        _cachedView.MeanLabel.color = UIConstDefine.GreenColor;
                        _cachedView.GraphCountLabel.color = UIConstDefine.GreenColor;
                    }
                }
            }
        }

        /// <summary>
        /// The Android back key takes the same path as a left swipe.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        /// <summary>
        /// Leaves the page only when it is open, at least one graph allows returning and
        /// isCanReturn is set. LongPressEvent sets all three graph flags to false, which blocks the
        /// return while a crosshair is shown.
        /// </summary>
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                if (_cachedView.MinDealGraph.IsCanReturn || _cachedView.KDealGraph.IsCanReturn || _cachedView.FiveMinGraph.IsCanReturn)
                {
                    if (isCanReturn)
                    {
                        OnReturnMagnifier();
                    }

                }
            }


        }
        /// <summary>
        /// Finds the pressed graph by the name of the collider last hit by UICamera. That graph's
        /// crosshair is shown, returning is blocked on all three graphs, and that graph's
        /// drag-scroll is disabled so the drag is not passed on to the scroll view. Any other name
        /// does nothing.
        /// </summary>
        public void LongPressEvent(LongPressGesture gesture)
        {
            if(!_isInit)
            {
                return;
            }
            string str = UICamera.lastHit.collider.gameObject.name;
            switch(str)
            {
                case "UICtrlMinDealGraph":
                        _cachedView.MinDealGraph.ShowLine(true);
                        _cachedView.MinDealGraph.IsCanReturn = false;
                        _cachedView.KDealGraph.IsCanReturn = false;
                        _cachedView.FiveMinGraph.IsCanReturn = false;
                        _cachedView.MinDealGraph.GetComponent<UIDragScrollView>().enabled = false;
                    break;
                case "UICtrlKDealsGraph":
                      _cachedView.KDealGraph.ShowLine(true);
                        _cachedView.MinDealGraph.IsCanReturn = false;
                        _cachedView.KDealGraph.IsCanReturn = false;
                        _cachedView.FiveMinGraph.IsCanReturn = false;
                        _cachedView.KDealGraph.GetComponent<UIDragScrollView>().enabled = false;
                    break;
                case "UICtrlFiveMinDealGraph":
                     _cachedView.FiveMinGraph.ShowLine(true);
                        _cachedView.MinDealGraph.IsCanReturn = false;
                        _cachedView.KDealGraph.IsCanReturn = false;
                        _cachedView.FiveMinGraph.IsCanReturn = false;
                        _cachedView.FiveMinGraph.GetComponent<UIDragScrollView>().enabled = false;
                    break;
                default:
                    break;

            }
        }


    }
}
