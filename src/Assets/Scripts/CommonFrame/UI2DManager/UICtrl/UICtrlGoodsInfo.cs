/*
 * Shows a scrolling list of goods for the current Dzp: it takes the goods list from the market
 * data, sorts it by the chosen rank type, and displays it through a small pool of reused row
 * controllers. Open and RefreshPanel set the header, rebuild the rows, update the sort indicators
 * and ask the server for fresh goods. The "OnGoodsInfoChange" listener rebuilds the rows whenever
 * that event is raised. Every frame, OnMoveUpdate moves rows from one end of the pool to the other
 * as the scroll view moves, and while this panel is on top the goods request is repeated every
 * three seconds. Header clicks change _rankType or _goodsInfoType and then rebuild; the next and
 * previous handlers step in a cycle through the Dzp configs that have the market flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute()]
    public class UICtrlGoodsInfo : UICtrlViewRelateBase<UIViewGoodsInfo>
    {
        /// <summary>
        /// Sort order used by the comparator in OnGoodsInfoChange; it is reset to Normal whenever
        /// the current Dzp changes.
        /// </summary>
        private ERankType _rankType;
        /// <summary>
        /// Which value the switchable column shows; it decides which ascend/descend pair
        /// OnZhangdieClickHandler toggles and which arrows UpdateRankIcon lights.
        /// </summary>
        private EGoodsInfoType _goodsInfoType;

        /// <summary>
        /// Sorted goods for the current Dzp. MoveUp and MoveDown find a row's neighbour through
        /// IndexOf on each row's Data, so rows must hold items taken from this list.
        /// </summary>
        private List<GoodsInfo> goodsInfo = null;

        /// <summary>
        /// Row pool in screen order, so index 0 is the topmost row. OnGoodsInfoChange creates at
        /// most 20 rows, and MoveUp/MoveDown reorder the pool as rows are recycled.
        /// </summary>
        private List<UICtrlItemGoodsInfo> itemList = new List<UICtrlItemGoodsInfo>();

        /// <summary>
        /// Baseline y of the scroll view, set to -128 in Init and subtracted in OnMoveUpdate so row
        /// positions are measured from the start of scrolling.
        /// </summary>
        private float beginPos = 0;
        private float endPos = 0;
        /// <summary>
        /// Dzp the rows were last built for; a mismatch with MarketManager.CurDzp makes
        /// OnGoodsInfoChange reset the sort and destroy all rows.
        /// </summary>
        private int _curDzp;

        /// <summary>
        /// Real time of the last periodic goods request; Update compares it against a three-second
        /// interval.
        /// </summary>
        private float _lastUpdateTime = 0;

        public UICtrlGoodsInfo()
        {
        }

        public EGoodsInfoType GoodsInfoType
        {
            get { return _goodsInfoType; }
        }

        public override void Awake()
        {
            // Subscribed here and removed in Destroy, so data events rebuild the rows for the
            // whole life of the controller.
            AddListener("OnGoodsInfoChange", OnGoodsInfoChange);
            SetAnimInfoHomePageChildPageNew();
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(MarketManager.Instance.CurDzp);
            // Builds rows from the goods already held in MarketData, so the list shows before the
            // server replies to the request below.
            OnGoodsInfoChange();
            UpdateRankIcon();
            HttpNetworkManager.Instance.SendGetAllGoodsByDzpRequest(MarketManager.Instance.CurDzp);
            RefreshPanel();
            // Starts the freshly built list at the top of the scroll view.
            _cachedView.ScrollView.ResetPosition();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            return true;
        }

        public override void Destroy()
        {
            base.Destroy();
            // Unsubscribes so a destroyed controller no longer reacts to data events.
            RemoveListener("OnGoodsInfoChange", OnGoodsInfoChange);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            // Gives the view a back reference so its buttons can call the handlers below.
            _cachedView.uictrl = this;
            beginPos = -128;

            // IsFirstLogin must read the stored value before it is overwritten on the next line;
            // after that write the hint stays hidden on later Inits until GUIManager.firstTip
            // changes.
            IsFirstLogin();
            PlayerPrefs.SetInt("藏品提示", GUIManager.Instance.firstTip);
            return true;
        }

        /// <summary>
        /// True while the first hint sprite is shown; OnClickTishiHandler uses it to show the
        /// TishiZhangFu hint only once.
        /// </summary>
        bool isTishiZhangfu;
        public void IsFirstLogin()
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run the hint shows
            // unless firstTip is also 0.
            int t = PlayerPrefs.GetInt("藏品提示");
            if (t == GUIManager.Instance.firstTip)
            {
                _cachedView.TishiSprite.gameObject.SetActive(false);
                isTishiZhangfu = false;
            }
            else
            {
                _cachedView.TishiSprite.gameObject.SetActive(true);
                isTishiZhangfu = true;
            }
        }

        public override void Update()
        {
            base.Update();

            if (!_isInit)
            {
                return;
            }

            // Row recycling runs every frame, even when the panel is not on top.
            OnMoveUpdate();

            // Polls only while this panel is the frontmost UI. realtimeSinceStartup ignores
            // timeScale; with the last poll at 10.0, a frame at 13.1 sends a request and one at
            // 12.9 does not.
            if (_isInit && _isOpen && GUIFrontUIManager.Instance.TopCtrl is UICtrlGoodsInfo)
            {
                if (Time.realtimeSinceStartup - _lastUpdateTime > 3)
                {
                    _lastUpdateTime = Time.realtimeSinceStartup;
                    OnRefreshData();
                }
            }
        }

        /// <summary>
        /// 更新市场资金数据
        /// </summary>
        public void UpdateMarketmentCapital()
        {
            // Each label is fixed text followed by one MarketCapitalInfo field. Nothing changes
            // when the view or the capital info is null.
            MarketMentCapitalInfo tmepInfo = AppManager.Instance.MarketData.MarketCapitalInfo;
            if (_cachedView != null && tmepInfo != null)
            {
                _cachedView.upLabel.text = "上涨：" + tmepInfo.top;
                _cachedView.dealCountLabel.text = "成交量：" + tmepInfo.dealcount;
                _cachedView.turnVolumeLabel.text = "成交额：" + tmepInfo.dealmoney;
                _cachedView.downLabel.text = "下跌：" + tmepInfo.down;
                _cachedView.stopLabel.text = "停盘：" + tmepInfo.stop;
                _cachedView.flatpanLabel.text = "平盘：" + tmepInfo.ping;
                _cachedView.marketValueLabel.text = "市值：" + tmepInfo.marketvalue;
                _cachedView.infllowLabel.text = "资金流入：" + tmepInfo.infllow;
                _cachedView.oullowLabel.text = "资金流出：" + tmepInfo.outfllow;
                _cachedView.fllowLabel.text = "净流入：" + tmepInfo.Fllow;
            }
        }

        /// <summary>
        /// Does the same work as Open, except that it leaves the scroll position as it is.
        /// </summary>
        public override void RefreshPanel()
        {
            base.RefreshPanel();
            _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(MarketManager.Instance.CurDzp);
            OnGoodsInfoChange();
            UpdateRankIcon();
            HttpNetworkManager.Instance.SendGetAllGoodsByDzpRequest(MarketManager.Instance.CurDzp);
        }

        void OnGoodsInfoChange()
        {
            OnGoodsInfoChange(false);
        }

        /// <summary>
        /// With isreset true, rows snap back to their grid slots and the list starts at the first
        /// goods. With it false, the list keeps the goods currently shown in the top row, so
        /// periodic refreshes don't jump the view.
        /// </summary>
        void OnGoodsInfoChange(bool isreset)
        {
            // Data events that arrive before Init or while the panel is closed are ignored; Open
            // and RefreshPanel rebuild later.
            if (!_isInit || !_isOpen)
            {
                return;
            }

            // A Dzp switch forces a reset, code order and a new pool, so no rows keep data from
            // the previous Dzp.
            if (_curDzp != MarketManager.Instance.CurDzp)
            {
                _curDzp = MarketManager.Instance.CurDzp;
                isreset = true;
                _rankType = ERankType.Normal;
                Clear();
            }

            int dzpId = MarketManager.Instance.CurDzp;
            // The list returned here is the one sorted in place below and indexed by MoveUp and
            // MoveDown.
            goodsInfo = AppManager.Instance.MarketData.GetGoodsListByDzp(dzpId);


            // Each ascend/descend pair swaps the operands to reverse the order, and any other rank
            // type falls back to code order. List.Sort is not stable, so items with equal keys may
            // change places between refreshes.
            goodsInfo.Sort(delegate (GoodsInfo o1, GoodsInfo o2) {
                if (_rankType == ERankType.Normal)
                {
                    return o1.Marketinfo.code.CompareTo(o2.Marketinfo.code);
                }
                else if (_rankType == ERankType.PriceAscend)
                {
                    return o1.Marketinfo.recentprice.CompareTo(o2.Marketinfo.recentprice);
                }
                else if (_rankType == ERankType.PriceDescend)
                {
                    return o2.Marketinfo.recentprice.CompareTo(o1.Marketinfo.recentprice);
                }
                else if (_rankType == ERankType.ZhangdieAscend)
                {
                    return o1.Marketinfo.TopDownRate.CompareTo(o2.Marketinfo.TopDownRate);
                }
                else if (_rankType == ERankType.ZhangdieDescend)
                {
                    return o2.Marketinfo.TopDownRate.CompareTo(o1.Marketinfo.TopDownRate);
                }
                else if (_rankType == ERankType.ChangeRateAscend)
                {
                    return o1.Marketinfo.ChangeRate.CompareTo(o2.Marketinfo.ChangeRate);
                }
                else if (_rankType == ERankType.ChangeRateDescend)
                {
                    return o2.Marketinfo.ChangeRate.CompareTo(o1.Marketinfo.ChangeRate);
                }
                else if (_rankType == ERankType.ValueAscend)
                {
                    return o1.Marketinfo.totalprice.CompareTo(o2.Marketinfo.totalprice);
                }
                else if (_rankType == ERankType.ValueDescend)
                {
                    return o2.Marketinfo.totalprice.CompareTo(o1.Marketinfo.totalprice);
                }
                else if (_rankType == ERankType.DealAscend)
                {
                    return o1.Marketinfo.dealprice.CompareTo(o2.Marketinfo.dealprice);
                }
                else if (_rankType == ERankType.DealDescend)
                {
                    return o2.Marketinfo.dealprice.CompareTo(o1.Marketinfo.dealprice);
                }

                return o1.Marketinfo.code.CompareTo(o2.Marketinfo.code);
            });


            // Rows are hidden before the fill loop below, which shows again each row it gives data
            // to.
            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < goodsInfo.Count)
                {
                    var item = itemList[i];
                    item.Visible = false;
                }
            }

            int startIndex = 0;
            // Looks for the top row's goods in the newly sorted list; if it is not found,
            // startIndex stays 0.
            if (!isreset && itemList.Count > 0 && itemList[0].Data != null)
            {
                foreach (GoodsInfo goods in goodsInfo)
                {
                    if (goods.GoodsId == itemList[0].Data.GoodsId)
                    {
                        startIndex = goodsInfo.IndexOf(goods);
                    }
                }
            }

            // Fills at most 20 rows starting at startIndex; for example, with 40 goods and
            // startIndex 30 only 10 rows are filled.
            for (int i = 0; startIndex < goodsInfo.Count && i < 20; i++, startIndex++)
            {
                if (i < itemList.Count)
                {
                    UICtrlItemGoodsInfo element = itemList[i];
                    if (isreset)
                    {
                        // Rows sit 116 units apart, the same step MoveUp and MoveDown use; row 3
                        // goes to y = -348. Without a reset, rows keep their scrolled positions.
                        element.UITrans.localPosition = new Vector3(0, -i * 116);
                    }
                    element.Data = goodsInfo[startIndex];
                    element.Visible = true;
                }
                else
                {
                    // New rows are created only when the pool is smaller than needed, placed under
                    // GoodsInfoRoot at their grid slot.
                    var element = new UICtrlItemGoodsInfo();
                    element.Init(_cachedView.GoodsInfoRoot, new Vector3(0, -i * 116));
                    element.uictrl = this;
                    GoodsInfo info = goodsInfo[startIndex];
                    element.Data = info;
                    itemList.Add(element);
                }
            }

            if (isreset)
            {
                // Returns the scroll view to the top so it matches the rows that were just placed
                // in their grid slots.
                _cachedView.ScrollView.ResetPosition();
            }
        }

        public void OnMoveToTheTop()
        {
            // Rebuilds with a reset, which shows the list from the first goods again.
            OnGoodsInfoChange(true);
        }

        public void OnReturnClickHandler()
        {
            AppManager.Instance.AllDzpCanRefresh = true;
            GUIFrontUIManager.Instance.CloseUI(this);
        }

        public void OnReturnQuotation()
        {
            MarketManager.Instance.ReturnQuotationPanel();
        }

        /// <summary>
        /// Recycling needs at least two rows because the check below reads itemList[1].
        /// </summary>
        public void OnMoveUpdate()
        {
            if (itemList.Count < 2)
            {
                return;
            }

            // A positive value means the top row has scrolled more than 400 units past the start,
            // so it is moved to the bottom. Example: scroll y 400, beginPos -128, top row y -116
            // gives 400+128-116-400 = 12, so MoveDown runs.
            float moveY = _cachedView.ScrollView.transform.localPosition.y - beginPos + itemList[0].UITrans.localPosition.y - 400;
            if (moveY > 0)
            {
                MoveDown();
            }
            // Below 400, the second row is close enough to the top edge that a row is needed above
            // it. Example: scroll y 272, beginPos -128, row y -116 gives 284, so MoveUp runs
            // unless the top row already shows the first goods.
            moveY = _cachedView.ScrollView.transform.localPosition.y - beginPos + itemList[1].UITrans.localPosition.y;
            if (moveY < 400)
            {
                MoveUp();
            }


        }

        /// <summary>
        /// Takes the bottom row, places it 116 above the top row, moves it to index 0 and gives it
        /// the goods before the top row's goods. It stops when the top row already holds the first
        /// item.
        /// </summary>
        private void MoveUp()
        {
            UICtrlItemGoodsInfo item1 = itemList[itemList.Count - 1];
            UICtrlItemGoodsInfo item0 = itemList[0];

            if (goodsInfo.IndexOf(item0.Data) == 0)
            {
                return;
            }

            item1.UITrans.localPosition = new Vector3(0, item0.UITrans.localPosition.y + 116);
            itemList.Remove(item1);
            itemList.Insert(0, item1);
            item1.Data = goodsInfo[goodsInfo.IndexOf(item0.Data) - 1];

            // Clears the scroll view's cached bounds flag so it recalculates its content extents
            // after a row has moved.
            _cachedView.ScrollView.mCalculatedBounds = false;
        }

        /// <summary>
        /// The mirror of MoveUp: the top row moves 116 below the bottom row, goes to the end of the
        /// pool and takes the next goods. It stops when the bottom row holds the last item.
        /// </summary>
        private void MoveDown()
        {
            UICtrlItemGoodsInfo item0 = itemList[0];
            UICtrlItemGoodsInfo item1 = itemList[itemList.Count - 1];

            if (goodsInfo.IndexOf(item1.Data) == (goodsInfo.Count - 1))
            {
                return;
            }



            item0.UITrans.localPosition = new Vector3(0, item1.UITrans.localPosition.y - 116);
            itemList.Remove(item0);
            itemList.Add(item0);

            item0.Data = goodsInfo[goodsInfo.IndexOf(item1.Data) + 1];

            _cachedView.ScrollView.mCalculatedBounds = false;
        }

        public void OnNowPriceClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SelfNewSort);

            // Switches between the two price orders; from any other rank type the first click
            // gives ascending order.
            if (_rankType == ERankType.PriceAscend)
            {
                _rankType = ERankType.PriceDescend;
            }
            else
            {
                _rankType = ERankType.PriceAscend;
            }
            UpdateRankIcon();
            OnGoodsInfoChange(true);
        }

        public void OnZhangdieClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SelfTypeSort);

            // Clicking this column also hides the TishiZhangFu hint.
            OnClickTishiZhangFuHandler();

            // Toggles only the pair that matches the shown column. Topdown and TopdownRate share
            // the Zhangdie pair, so both sort by TopDownRate. For example, with the ChangeRate
            // column shown and PriceAscend active, a click gives ChangeRateAscend. If the column
            // type matches no branch, the rank type does not change.
            if (_goodsInfoType == EGoodsInfoType.Topdown || _goodsInfoType == EGoodsInfoType.TopdownRate)
            {
                if (_rankType == ERankType.ZhangdieAscend)
                {
                    _rankType = ERankType.ZhangdieDescend;
                }
                else
                {
                    _rankType = ERankType.ZhangdieAscend;
                }
            }
            else if (_goodsInfoType == EGoodsInfoType.ChangeRate)
            {
                if (_rankType == ERankType.ChangeRateAscend)
                {
                    _rankType = ERankType.ChangeRateDescend;
                }
                else
                {
                    _rankType = ERankType.ChangeRateAscend;
                }
            }
            else if (_goodsInfoType == EGoodsInfoType.Value)
            {
                if (_rankType == ERankType.ValueAscend)
                {
                    _rankType = ERankType.ValueDescend;
                }
                else
                {
                    _rankType = ERankType.ValueAscend;
                }
            }
            else if (_goodsInfoType == EGoodsInfoType.DealPrice)
            {
                if (_rankType == ERankType.DealAscend)
                {
                    _rankType = ERankType.DealDescend;
                }
                else
                {
                    _rankType = ERankType.DealAscend;
                }
            }

            UpdateRankIcon();
            OnGoodsInfoChange(true);
        }

        public void OnCangpinClickHandler()
        {
            // Returns to code order, the same order the comparator uses as its fallback.
            _rankType = ERankType.Normal;
            UpdateRankIcon();
            OnGoodsInfoChange(true);
        }

        public void OnNextHangqingClickHandler()
        {
            // Collects the configs with the market flag and sorts them by order, giving the cycle
            // the next and previous buttons step through.
            var dzps = AppConfig.Instance.AllDzpConfigs;
            List<DzpConfig> configs = new List<DzpConfig>();
            foreach (DzpConfig conf in dzps)
            {
                if (conf.market)
                {
                    configs.Add(conf);
                }
            }
            configs.Sort(delegate (DzpConfig o1, DzpConfig o2) {
                return o1.order.CompareTo(o2.order);
            });

            for (int i = 0; i < configs.Count; i++)
            {
                if (configs[i].dzpId == MarketManager.Instance.CurDzp)
                {
                    // Wraps from the last config to the first; with three configs and the current
                    // one at index 2, configs[0] is opened. If the current Dzp is not among them,
                    // nothing happens.
                    int next = (i == (configs.Count - 1)) ? configs[0].dzpId : configs[i + 1].dzpId;
                    MarketManager.Instance.OpenAllGoodsListInfo(next);
                    return;
                }
            }
        }

        public void OnBeforeHangqingClickHandler()
        {
            var dzps = AppConfig.Instance.AllDzpConfigs;
            List<DzpConfig> configs = new List<DzpConfig>();
            foreach (DzpConfig conf in dzps)
            {
                if (conf.market)
                {
                    configs.Add(conf);
                }
            }
            configs.Sort(delegate (DzpConfig o1, DzpConfig o2) {
                return o1.order.CompareTo(o2.order);
            });

            for (int i = 0; i < configs.Count; i++)
            {
                if (configs[i].dzpId == MarketManager.Instance.CurDzp)
                {
                    // Wraps from the first config to the last; with the current one at index 0,
                    // the last config is opened.
                    int pre = (i == 0) ? configs[configs.Count - 1].dzpId : configs[i - 1].dzpId;
                    MarketManager.Instance.OpenAllGoodsListInfo(pre);
                    return;
                }
            }
        }

        /// <summary>
        /// Gives the active column header the highlight colour and shows the coloured arrow for its
        /// direction; the other headers and arrows go back to black and gray. The arrows of the
        /// switchable column light only when the rank type belongs to the column shown now.
        /// </summary>
        private void UpdateRankIcon()
        {
            if (_rankType == ERankType.Normal)
            {
                _cachedView.GoodsNameLabel.color = new Color(0.8784314f, 0.24313726f, 0.24705882f);
                _cachedView.NewPriceLabel.color = new Color(0f, 0f, 0f);
                _cachedView.GoodsInfoTypeLabel.color = new Color(0f, 0f, 0f);
                _cachedView.NewTopGray.SetActive(true);
                _cachedView.NewTopRed.SetActive(false);
                _cachedView.NewDownGray.SetActive(true);
                _cachedView.NewDownRed.SetActive(false);

                _cachedView.TopRed.SetActive(false);
                _cachedView.TopGray.SetActive(true);
                _cachedView.DownRed.SetActive(false);
                _cachedView.DownGray.SetActive(true);
            }
            else if (_rankType == ERankType.PriceAscend)
            {
                _cachedView.GoodsNameLabel.color = new Color(0f, 0f, 0f);
                _cachedView.NewPriceLabel.color = new Color(0.8784314f, 0.24313726f, 0.24705882f);
                _cachedView.GoodsInfoTypeLabel.color = new Color(0f, 0f, 0f);
                _cachedView.NewTopGray.SetActive(false);
                _cachedView.NewTopRed.SetActive(true);
                _cachedView.NewDownGray.SetActive(true);
                _cachedView.NewDownRed.SetActive(false);

                _cachedView.TopRed.SetActive(false);
                _cachedView.TopGray.SetActive(true);
                _cachedView.DownRed.SetActive(false);
                _cachedView.DownGray.SetActive(true);
            }
            else if (_rankType == ERankType.PriceDescend)
            {
                _cachedView.GoodsNameLabel.color = new Color(0f, 0f, 0f);
                _cachedView.NewPriceLabel.color = new Color(0.8784314f, 0.24313726f, 0.24705882f);
                _cachedView.GoodsInfoTypeLabel.color = new Color(0f, 0f, 0f);
                _cachedView.NewTopGray.SetActive(true);
                _cachedView.NewTopRed.SetActive(false);
                _cachedView.NewDownGray.SetActive(false);
                _cachedView.NewDownRed.SetActive(true);

                _cachedView.TopRed.SetActive(false);
                _cachedView.TopGray.SetActive(true);
                _cachedView.DownRed.SetActive(false);
                _cachedView.DownGray.SetActive(true);
            }
            else if (((_goodsInfoType == EGoodsInfoType.Topdown || _goodsInfoType == EGoodsInfoType.TopdownRate) && (_rankType == ERankType.ZhangdieAscend)) ||
                        ((_goodsInfoType == EGoodsInfoType.ChangeRate) && (_rankType == ERankType.ChangeRateAscend)) ||
                        ((_goodsInfoType == EGoodsInfoType.Value) && (_rankType == ERankType.ValueAscend)) ||
                        ((_goodsInfoType == EGoodsInfoType.DealPrice) && (_rankType == ERankType.DealAscend)))
            {
                _cachedView.GoodsNameLabel.color = new Color(0f, 0f, 0f);
                _cachedView.NewPriceLabel.color = new Color(0f, 0f, 0f);
                _cachedView.GoodsInfoTypeLabel.color = new Color(0.8784314f, 0.24313726f, 0.24705882f);
                _cachedView.NewTopGray.SetActive(true);
                _cachedView.NewTopRed.SetActive(false);
                _cachedView.NewDownGray.SetActive(true);
                _cachedView.NewDownRed.SetActive(false);

                _cachedView.TopRed.SetActive(true);
                _cachedView.TopGray.SetActive(false);
                _cachedView.DownRed.SetActive(false);
                _cachedView.DownGray.SetActive(true);
            }
            else if (((_goodsInfoType == EGoodsInfoType.Topdown || _goodsInfoType == EGoodsInfoType.TopdownRate) && (_rankType == ERankType.ZhangdieDescend)) ||
                        ((_goodsInfoType == EGoodsInfoType.ChangeRate) && (_rankType == ERankType.ChangeRateDescend)) ||
                        ((_goodsInfoType == EGoodsInfoType.Value) && (_rankType == ERankType.ValueDescend)) ||
                        ((_goodsInfoType == EGoodsInfoType.DealPrice) && (_rankType == ERankType.DealDescend)))
            {
                _cachedView.GoodsNameLabel.color = new Color(0f, 0f, 0f);
                _cachedView.NewPriceLabel.color = new Color(0f, 0f, 0f);
                _cachedView.GoodsInfoTypeLabel.color = new Color(0.8784314f, 0.24313726f, 0.24705882f);
                _cachedView.NewTopGray.SetActive(true);
                _cachedView.NewTopRed.SetActive(false);
                _cachedView.NewDownGray.SetActive(true);
                _cachedView.NewDownRed.SetActive(false);

                _cachedView.TopRed.SetActive(false);
                _cachedView.TopGray.SetActive(true);
                _cachedView.DownRed.SetActive(true);
                _cachedView.DownGray.SetActive(false);
            }
            else
            {
                // Covers Normal-free cases with no matching column pair, such as a Value sort
                // after the column was switched to ChangeRate: the switchable label keeps the
                // highlight but no arrow is lit.
                _cachedView.GoodsNameLabel.color = new Color(0f, 0f, 0f);
                _cachedView.NewPriceLabel.color = new Color(0f, 0f, 0f);
                _cachedView.GoodsInfoTypeLabel.color = new Color(0.8784314f, 0.24313726f, 0.24705882f);
                _cachedView.NewTopGray.SetActive(true);
                _cachedView.NewTopRed.SetActive(false);
                _cachedView.NewDownGray.SetActive(true);
                _cachedView.NewDownRed.SetActive(false);

                _cachedView.TopRed.SetActive(false);
                _cachedView.TopGray.SetActive(true);
                _cachedView.DownRed.SetActive(false);
                _cachedView.DownGray.SetActive(true);
            }

        }

        public override void AndroidReturnEvent()
        {
            // The Android back key behaves like a left swipe, which closes the panel while it is
            // open.
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }

        public void OnRefreshData()
        {
            HttpNetworkManager.Instance.SendGetAllGoodsByDzpRequest(MarketManager.Instance.CurDzp);
        }

        /// <summary>
        /// 显示类型切换 ：1.涨跌幅 2.涨跌 3.换手率 4.市值 5.成交额
        /// </summary>
        public void GoodsInfoTypeClick()
        {
            // Cycles the enum's integer value through 0 to 4 and wraps back to 0 after 4. The rank
            // type is not changed, so the current sort order stays.
            _goodsInfoType = (EGoodsInfoType)(((int)_goodsInfoType + 1) % 5);

            if (_goodsInfoType == EGoodsInfoType.TopdownRate)
            {
                _cachedView.GoodsInfoTypeLabel.text = "涨跌幅";
            }
            else if (_goodsInfoType == EGoodsInfoType.Topdown)
            {
                _cachedView.GoodsInfoTypeLabel.text = "涨跌";
            }
            else if (_goodsInfoType == EGoodsInfoType.ChangeRate)
            {
                _cachedView.GoodsInfoTypeLabel.text = "换手率";
            }
            else if (_goodsInfoType == EGoodsInfoType.Value)
            {
                _cachedView.GoodsInfoTypeLabel.text = "市值";
            }
            else if (_goodsInfoType == EGoodsInfoType.DealPrice)
            {
                _cachedView.GoodsInfoTypeLabel.text = "成交额";
            }

            UpdateRankIcon();
            // Rebuilds without a reset, so the list keeps its top row while the column shows the
            // new value.
            OnGoodsInfoChange();
        }

        /// <summary>
        /// Destroys every row and empties the pool, so the next build creates all rows again from
        /// index 0.
        /// </summary>
        void Clear()
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].Destroy();
            }
            itemList.Clear();
        }

        /// <summary>
        /// Hides the first hint; if that hint was shown on this Init, it opens the TishiZhangFu
        /// hint once in its place.
        /// </summary>
        public void OnClickTishiHandler()
        {
            if (!_isInit)
            {
                return;
            }
            _cachedView.TishiSprite.gameObject.SetActive(false);

            if (isTishiZhangfu)
            {
                _cachedView.TishiZhangFu.gameObject.SetActive(true);
                isTishiZhangfu = false;
            }
        }

        /// <summary>
        /// Hides the second hint; OnZhangdieClickHandler calls this on every click of its column.
        /// </summary>
        public void OnClickTishiZhangFuHandler()
        {
            if (!_isInit)
            {
                return;
            }
            _cachedView.TishiZhangFu.gameObject.SetActive(false);
        }
    }
}
