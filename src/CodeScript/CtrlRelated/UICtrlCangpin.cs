/*
 * Drives a scrollable list of the user's option goods, followed by a section of recently visited
 * goods and one small ad item placed below the last row. Lifecycle hooks subscribe
 * OnSelfOptionGoodsUpdate to goods, logout and goods-info events, so each of those rebuilds the
 * list through UpdateCangpinItem once Init has run. While this panel and UICtrlSelfOption are both
 * open, Update asks UserData every three seconds to update market info. The header click handlers
 * set the shared _rankType and _goodsInfoType fields. They then call UpdateRankIcon for header
 * colours and arrows before UpdateCangpinItem re-sorts and lays out the rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlCangpin : UICtrlViewRelateBase<UIViewCangpin>
    {
        #region Const Define

        #endregion

        #region Private Data Define

        /// <summary>
        /// Row controllers reused across rebuilds. The shown code only hides or adds entries, so
        /// the list grows to the largest row count seen and surplus rows stay hidden.
        /// </summary>
        private System.Collections.Generic.List<UICtrlItemSelfOption> itemList = new System.Collections.Generic.List<UICtrlItemSelfOption>();
        /// <summary>
        /// Holds the ad item; each rebuild deactivates the pool before reactivating the entry it
        /// uses.
        /// </summary>
        private UIItemPool<UICtrlItemSmallAdvTexture> _advItemPool = new UIItemPool<UICtrlItemSmallAdvTexture>();
        /// <summary>
        /// When true, UpdateCangpinItem shows the ad item; Init resets it to true.
        /// </summary>
        public bool openAdv = true;
        /// <summary>
        /// Current sort order. Normal, handled by the default branch, orders option goods by dzpid
        /// then code and leaves recent goods unsorted.
        /// </summary>
        private ERankType _rankType;
        /// <summary>
        /// Metric shown in the third column; GoodsInfoTypeClick cycles it, and
        /// OnZhangdieClickHandler picks the matching rank pair from it.
        /// </summary>
        private EGoodsInfoType _goodsInfoType;
        /// <summary>
        /// Content height, recomputed at the end of UpdateCangpinItem and compared against a
        /// threshold in HideAdvMovePanel.
        /// </summary>
        private int yPosition;
        #endregion

        #region singleton

        private static UICtrlCangpin _instance;
        public EGoodsInfoType GoodsInfoType
        {
            get
            {
                return _goodsInfoType;
            }
        }
        /// <summary>
        /// Looks the controller up from GUIManager on first access and caches it; later calls
        /// return the cached reference.
        /// </summary>
        public static UICtrlCangpin Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GUIManager.Instance.GetUI<UICtrlCangpin>();
                }

                return _instance;
            }
        }

        #endregion
        /// <summary>
        /// Real-time stamp of the last periodic refresh. Update compares against it, so refreshes
        /// stay at least three seconds apart regardless of Time.timeScale.
        /// </summary>
        private float _lastUpdateTime = 0;

        #region life cycle

        public UICtrlCangpin()
        {
        }

        /// <summary>
        /// These three subscriptions last for the controller's lifetime and are removed in Destroy.
        /// All share one handler, which ignores calls made before Init.
        /// </summary>
        public override void Awake()
        {
            AddListener("OnSelfOptionGoodsUpdate", OnSelfOptionGoodsUpdate);
            AddListener("OnUserLogout", OnSelfOptionGoodsUpdate);
            AddListener("OnGoodsInfoChange", OnSelfOptionGoodsUpdate);
        }

        public override void Destroy()
        {
            base.Destroy();
            RemoveListener("OnSelfOptionGoodsUpdate", OnSelfOptionGoodsUpdate);
            RemoveListener("OnUserLogout", OnSelfOptionGoodsUpdate);
            RemoveListener("OnGoodsInfoChange", OnSelfOptionGoodsUpdate);
        }

        /// <summary>
        /// The ad message listener is removed only after base.Close succeeds, mirroring Open, so a
        /// refused close keeps the subscription.
        /// </summary>
        public override bool Close(bool ignoreAnim)
        {
            if(!base.Close(ignoreAnim))
                return false;
            this.RemoveListener("OnUpdateSelfSmallAdvMessage", OnSelfOptionGoodsUpdate);
            return true;
        }

        /// <summary>
        /// Subscribes to ad updates only while open and requests the Self small ad info each time
        /// the panel opens. The ad message reuses the full list rebuild, so the ad item's data is
        /// reassigned along with the rows.
        /// </summary>
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            this.AddListener("OnUpdateSelfSmallAdvMessage", OnSelfOptionGoodsUpdate);
            HttpNetworkManager.Instance.SendGetSmallAdvInfoRequest(ESmallAdvType.Self);
            return true;
        }

        /// <summary>
        /// Builds the list right away, because events that arrived before _isInit was set were
        /// dropped by OnSelfOptionGoodsUpdate.
        /// </summary>
        public override bool Init()
        {
            if (!base.Init())
                return false;
            OnSelfOptionGoodsUpdate();
            _cachedView.uictrl = this;
            openAdv = true;
            return true;
        }

        public override void Update()
        {
            base.Update();

            if (_isInit && _isOpen && GUIManager.Instance.GetUI<UICtrlSelfOption>().IsOpen)
            {
                // Strict comparison: with a stamp of 10.0, the next refresh fires on the first
                // frame after 13.0 seconds.
                if (Time.realtimeSinceStartup - _lastUpdateTime > 3.0f)
                {
                    _lastUpdateTime = Time.realtimeSinceStartup;
                    OnRefreshPanel();
                }
            }
        }
        #endregion

        /// <summary>
        /// Hides every row, then sorts and places the option goods. It fills further slots with
        /// recent goods not already in the option list. Finally it positions the recent header, the
        /// empty marker and the ad item from the final row count i1.
        /// </summary>
        private void UpdateCangpinItem()
        {
            for (int i = 0; i < itemList.Count; ++i)
            {
                itemList[i].Visible = false;
            }
            List<GoodsMarketInfo> goodslist = AppManager.Instance.UserData.OptionGoods;
            // Sorts the UserData list in place, so the shared OptionGoods order changes for any
            // other reader too. Descending cases swap the operands rather than negating the
            // result.
            goodslist.Sort((o1, o2) =>
            {
                if (_rankType == ERankType.PriceAscend)
                {
                    return o1.recentprice.CompareTo(o2.recentprice);
                }
                else if (_rankType == ERankType.PriceDescend)
                {
                    return o2.recentprice.CompareTo(o1.recentprice);
                }
                else if (_rankType == ERankType.ZhangdieAscend)
                {
                    return o1.TopDownRate.CompareTo(o2.TopDownRate);
                }
                else if (_rankType == ERankType.ZhangdieDescend)
                {
                    return o2.TopDownRate.CompareTo(o1.TopDownRate);
                }
                else if (_rankType == ERankType.ChangeRateAscend)
                {
                    return o1.ChangeRate.CompareTo(o2.ChangeRate);
                }
                else if (_rankType == ERankType.ChangeRateDescend)
                {
                    return o2.ChangeRate.CompareTo(o1.ChangeRate);
                }
                else if (_rankType == ERankType.DealAscend)
                {
                    return o1.dealprice.CompareTo(o2.dealprice);
                }
                else if (_rankType == ERankType.DealDescend)
                {
                    return o2.dealprice.CompareTo(o1.dealprice);
                }
                else if (_rankType == ERankType.ValueAscend)
                {
                    return o1.totalprice.CompareTo(o2.totalprice);
                }
                else if (_rankType == ERankType.ValueDescend)
                {
                    return o2.totalprice.CompareTo(o1.totalprice);
                }
                else
                {
                    // Normal, or any rank type not listed above.
                    if (o1.dzpid != o2.dzpid)
                    {
                        return o1.dzpid.CompareTo(o2.dzpid);
                    }
                    else
                    {
                        return o1.code.CompareTo(o2.code);
                    }
                }
            });
            int i1;
            // i1 outlives the loop. Afterwards it equals the option goods count and serves as the
            // running row index for the recent goods.
            for (i1 = 0; i1 < goodslist.Count; ++i1)
            {
                if (i1 < itemList.Count)
                {
                    var item = itemList[i1];
                    // Rows are 116 units apart going downward, so row 3 sits at y = -348.
                    item.UITrans.localPosition = new Vector3(0, - (i1 * 116));
                    item.Data = goodslist[i1];
                    item.Visible = true;
                    continue;
                }
                // No spare row is left to reuse, so a new one is created at the same slot position
                // and kept for later rebuilds.
                var child = new UICtrlItemSelfOption();
                child.Init(_cachedView.SelfOptionRoot, new Vector3(0, -(i1 * 116) + 0));
                child.uictrl = this;
                child.Data = goodslist[i1];
                itemList.Add(child);
                yPosition = yPosition + 116;
            }
            // The recent header sits directly under the last option row, for example at -580 with
            // five option goods.
            _cachedView.RecentVisitTrans.localPosition = new Vector3(0, -(i1 * 116) + 0);
            List<GoodsMarketInfo> recentgoodslist = AppManager.Instance.UserData.RecentGoods;
            if (_rankType != ERankType.Normal)
            {
                // The parameters are declared as (o2, o1), so each comparison is the reverse of
                // the option-goods sort. Because the loop below walks this list from its end, the
                // rows come out in the same order as the option ranking. Normal skips sorting, so
                // that list is shown in reverse of its stored order.
                recentgoodslist.Sort((o2, o1) =>
                {
                    if (_rankType == ERankType.PriceAscend)
                    {
                        return o1.recentprice.CompareTo(o2.recentprice);
                    }
                    else if (_rankType == ERankType.PriceDescend)
                    {
                        return o2.recentprice.CompareTo(o1.recentprice);
                    }
                    else if (_rankType == ERankType.ZhangdieAscend)
                    {
                        return o1.TopDownRate.CompareTo(o2.TopDownRate);
                    }
                    else if (_rankType == ERankType.ZhangdieDescend)
                    {
                        return o2.TopDownRate.CompareTo(o1.TopDownRate);
                    }
                    else if (_rankType == ERankType.ChangeRateAscend)
                    {
                        return o1.ChangeRate.CompareTo(o2.ChangeRate);
                    }
                    else if (_rankType == ERankType.ChangeRateDescend)
                    {
                        return o2.ChangeRate.CompareTo(o1.ChangeRate);
                    }
                    else if (_rankType == ERankType.DealAscend)
                    {
                        return o1.dealprice.CompareTo(o2.dealprice);
                    }
                    else if (_rankType == ERankType.DealDescend)
                    {
                        return o2.dealprice.CompareTo(o1.dealprice);
                    }
                    else if (_rankType == ERankType.ValueAscend)
                    {
                        return o1.totalprice.CompareTo(o2.totalprice);
                    }
                    else if (_rankType == ERankType.ValueDescend)
                    {
                        return o2.totalprice.CompareTo(o1.totalprice);
                    }
                    else
                    {
                        if (o1.dzpid != o2.dzpid)
                        {
                            return o1.dzpid.CompareTo(o2.dzpid);
                        }
                        else
                        {
                            return o1.code.CompareTo(o2.code);
                        }
                    }
                });
            }

            // Stops once i1 passes 18, so at most 19 rows appear in total. With 15 option goods at
            // most 4 recent rows are added; with 19 or more, none are.
            for (int i2 = 0; i2 < recentgoodslist.Count && i1 <= 18; ++i2)
            {
                var data = recentgoodslist[recentgoodslist.Count - i2 - 1];

                bool gocontinue = false;

                // Linear scan by goodsId. A recent item already in the option list is skipped
                // without consuming a row index.
                foreach (var goodsItem in goodslist)
                {
                    if (goodsItem.goodsId == data.goodsId)
                    {
                        gocontinue = true;
                        break;
                    }
                }
                if (gocontinue)
                {
                    continue;
                }

                if (i1 < itemList.Count)
                {
                    var item = itemList[i1];
                    // Recent rows shift a further 80 units down to leave room for the header.
                    // After three option goods, the first recent row sits at -(3*116)-80 = -428.
                    item.UITrans.localPosition = new Vector3(0, -(i1 * 116) - 80);
                    i1++;
                    item.Data = data;
                    item.Visible = true;
                    continue;
                }
                var child = new UICtrlItemSelfOption();
                child.Init(_cachedView.SelfOptionRoot, new Vector3(0, -(i1 * 116) - 80));
                child.uictrl = this;
                i1++;
                child.Data = data;
                itemList.Add(child);

                yPosition = yPosition + 116;
            }
           
            // i1 differs from the option count only when at least one recent row was added. The
            // header is therefore hidden when the recent list was empty or every recent item was a
            // duplicate.
            _cachedView.RecentVisitTrans.gameObject.SetActive(i1 != goodslist.Count);
            // Replaces the running total from the loops with the final height. Five option rows
            // plus three recent rows give 8*116+80 = 1008.
            yPosition = i1 * 116;
            if (i1 != goodslist.Count)
            {
                yPosition = yPosition + 80;
            }
            
            // Uses list counts, not rows shown, so a recent list made only of duplicates still
            // hides the empty marker.
            _cachedView.EmptyGo.SetActive(goodslist.Count == 0 && recentgoodslist.Count == 0);
            Vector3 advPosition = Vector3.zero;
            // The ad sits one row below the last row. With i1 = 4 it is at -(5*116+20) = -600 when
            // the header is shown, and at -(5*116-60) = -520 otherwise; the 80-unit gap matches
            // the header offset.
            if (i1 != goodslist.Count)
            {
                advPosition = new Vector3(360f, -(((i1 + 1) * 116) + 20), 0);
            }
            else
            {
                advPosition = new Vector3(360f, -(((i1 + 1) * 116) - 60), 0);
            }
            // Hides every pooled ad item first, so with openAdv false no ad stays visible.
            _advItemPool.SetActive(false);
            if (openAdv)
            {
                // Takes pool index 0 under the scroll view and feeds it the SelfSmallAdv from
                // MarketData.
                var item = _advItemPool.GetItem(0, _cachedView.ScrollView.transform, advPosition);
                item.UITrans.gameObject.SetActive(true);
                item.Data = AppManager.Instance.MarketData.SelfSmallAdv;
            }
        }
        /// <summary>
        /// When content height exceeds 948, springs the scroll view 110 units downward from its
        /// current local position with strength 5. Shorter content is left in place.
        /// </summary>
        public void HideAdvMovePanel() {
            if (yPosition > 948)
            {
                SpringPanel.Begin(_cachedView.ScrollView.gameObject, _cachedView.ScrollView.transform.localPosition + new Vector3(0, -110f, 0), 5);
            }
        }
        void OnSelfOptionGoodsUpdate()
        {
            // Events can fire before Init has bound the view, so they are ignored until then.
            if (!_isInit)
            {
                return;
            }
            UpdateCangpinItem();
        }

        //告诉服务端发起信息更新
        public void OnRefreshPanel()
        {

            // Only asks UserData to update option and recent-visit market info; this method does
            // not rebuild the rows itself.
            AppManager.Instance.UserData.UpdateSelfOptionMarketInfo();
            AppManager.Instance.UserData.UpdateRencentVisitGoodsMarketInfo();

        }

        /// <summary>
        /// Marks the active sort column's header in red (224, 62, 63) and greys the rest (51, 51,
        /// 51). NewTop and NewDown are the price column's arrows, and Top and Down belong to the
        /// info-type column; the red variant of one arrow marks the sort direction.
        /// </summary>
        private void UpdateRankIcon()
        {
            if (_rankType == ERankType.Normal)
            {
                _cachedView.GoodsNameLabel.color = new Color(224f / 255f, 62f / 255f, 63f / 255f);
                _cachedView.NewPriceLabel.color = new Color(51 / 255f, 51 / 255f, 51 / 255f);
                _cachedView.GoodsInfoTypeLabel.color = new Color(51 /255f, 51 / 255f, 51 / 255f);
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
                _cachedView.GoodsNameLabel.color = new Color( 51 / 255f, 51 / 255f, 51 / 255f);
                _cachedView.NewPriceLabel.color = new Color(224f / 255f, 62f / 255f, 63f / 255f);
                _cachedView.GoodsInfoTypeLabel.color = new Color(51 / 255f, 51 / 255f, 51 / 255f);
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
                _cachedView.GoodsNameLabel.color = new Color(51 / 255f, 51 / 255f, 51 / 255f);
                _cachedView.NewPriceLabel.color = new Color(224f / 255f, 62f / 255f, 63f / 255f);
                _cachedView.GoodsInfoTypeLabel.color = new Color(51 / 255f, 51 / 255f, 51 / 255f);
                _cachedView.NewTopGray.SetActive(true);
                _cachedView.NewTopRed.SetActive(false);
                _cachedView.NewDownGray.SetActive(false);
                _cachedView.NewDownRed.SetActive(true);

                _cachedView.TopRed.SetActive(false);
                _cachedView.TopGray.SetActive(true);
                _cachedView.DownRed.SetActive(false);
                _cachedView.DownGray.SetActive(true);
                
            }
            else if (((_goodsInfoType == EGoodsInfoType.Topdown || _goodsInfoType == EGoodsInfoType.CompanyProfile) && _rankType == ERankType.ZhangdieAscend) ||
                     (_goodsInfoType == EGoodsInfoType.ChangeRate && _rankType == ERankType.ChangeRateAscend) ||
                     (_goodsInfoType == EGoodsInfoType.Value && _rankType == ERankType.ValueAscend) ||
                     (_goodsInfoType == EGoodsInfoType.DealPrice && _rankType == ERankType.DealAscend))
            {
                // Reached only when the rank type matches the current info type; Topdown and
                // CompanyProfile share the Zhangdie ranks.
                _cachedView.GoodsNameLabel.color = new Color(51 / 255f, 51 / 255f, 51 / 255f);
                _cachedView.NewPriceLabel.color = new Color(51 / 255f, 51 / 255f, 51 / 255f);
                _cachedView.GoodsInfoTypeLabel.color = new Color(224f / 255f, 62f / 255f, 63f / 255f);
                _cachedView.NewTopGray.SetActive(true);
                _cachedView.NewTopRed.SetActive(false);
                _cachedView.NewDownGray.SetActive(true);
                _cachedView.NewDownRed.SetActive(false);
                _cachedView.TopRed.SetActive(true);
                _cachedView.TopGray.SetActive(false);
                _cachedView.DownRed.SetActive(false);
                _cachedView.DownGray.SetActive(true);
                
            }
            else if (((_goodsInfoType == EGoodsInfoType.Topdown || _goodsInfoType == EGoodsInfoType.CompanyProfile) && _rankType == ERankType.ZhangdieDescend) ||
                     (_goodsInfoType == EGoodsInfoType.ChangeRate && _rankType == ERankType.ChangeRateDescend) ||
                     (_goodsInfoType == EGoodsInfoType.Value && _rankType == ERankType.ValueDescend) ||
                     (_goodsInfoType == EGoodsInfoType.DealPrice && _rankType == ERankType.DealDescend))
            {
                _cachedView.GoodsNameLabel.color = new Color(51 / 255f, 51 / 255f, 51 / 255f);
                _cachedView.NewPriceLabel.color = new Color(51 / 255f, 51 / 255f, 51 / 255f);
                _cachedView.GoodsInfoTypeLabel.color = new Color(224f / 255f, 62f / 255f, 63f / 255f);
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
                // Reached when _rankType belongs to a different metric than the one now shown. For
                // example, ChangeRateAscend after GoodsInfoTypeClick switched to Value keeps the
                // column label red, but neither arrow is lit.
                _cachedView.GoodsNameLabel.color = new Color(51 / 255f, 51 / 255f, 51 / 255f);
                _cachedView.NewPriceLabel.color = new Color(51 / 255f, 51 / 255f, 51 / 255f);
                _cachedView.GoodsInfoTypeLabel.color = new Color(224f / 255f, 62f / 255f, 63f / 255f);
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

        /// <summary>
        /// Any state other than PriceAscend, including another column's sort, starts at ascending;
        /// a second click switches to descending. The underline moves under the price header first.
        /// </summary>
        public void OnNowPriceClickHandler()
        {
            _cachedView.titleLine.transform.localPosition = new Vector3(101f, -58f, 0);
            _cachedView.titleLine.width = 70;
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SelfNewSort);
            if (_rankType == ERankType.PriceAscend)
            {
                _rankType = ERankType.PriceDescend;
            }
            else
            {
                _rankType = ERankType.PriceAscend;
            }
            UpdateRankIcon();
            UpdateCangpinItem();
        }

        public void OnZhangdieClickHandler()
        {
            _cachedView.titleLine.transform.localPosition = new Vector3(250f, -58f, 0);
            // The underline width follows the label, so it fits whichever metric text is showing.
            _cachedView.titleLine.width = _cachedView.GoodsInfoTypeLabel.width;
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SelfTypeSort);
            // Topdown and CompanyProfile both sort by TopDownRate, while each other metric has its
            // own ascend/descend pair. In every case the first click sorts ascending.
            if (_goodsInfoType == EGoodsInfoType.Topdown || _goodsInfoType == EGoodsInfoType.CompanyProfile)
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
            UpdateCangpinItem();
        }

        /// <summary>
        /// Resets to Normal ordering. Unlike the other two header handlers, it sends no statistics
        /// event.
        /// </summary>
        public void OnCangpinClickHandler()
        {
            _cachedView.titleLine.transform.localPosition = new Vector3(-269f, -58f, 0);
            _cachedView.titleLine.width = 123;
            _rankType = ERankType.Normal;
            UpdateRankIcon();
            UpdateCangpinItem();
        }
       
        public void GoodsInfoTypeClick() {
            // Cycles through integer values 0 to 4, so 4 wraps to 0. _rankType is left unchanged,
            // so the rows keep their previous sort metric until a header is clicked.
            _goodsInfoType = (EGoodsInfoType)(((int)_goodsInfoType + 1) % 5);
            if (_goodsInfoType == EGoodsInfoType.CompanyProfile)
            {
                _cachedView.GoodsInfoTypeLabel.text = "涨跌幅";
                // Each branch resizes the underline to the width of the new label text.
                _cachedView.titleLine.width = _cachedView.GoodsInfoTypeLabel.width;
            }
            else if (_goodsInfoType == EGoodsInfoType.Topdown)
            {
                _cachedView.GoodsInfoTypeLabel.text = "涨跌";
                _cachedView.titleLine.width = _cachedView.GoodsInfoTypeLabel.width;
            }
            else if (_goodsInfoType == EGoodsInfoType.ChangeRate)
            {
                _cachedView.GoodsInfoTypeLabel.text = "换手率";
                _cachedView.titleLine.width = _cachedView.GoodsInfoTypeLabel.width;
            }
            else if (_goodsInfoType == EGoodsInfoType.Value)
            {
                _cachedView.GoodsInfoTypeLabel.text = "市值";
                _cachedView.titleLine.width = _cachedView.GoodsInfoTypeLabel.width;
            }
            else if (_goodsInfoType == EGoodsInfoType.DealPrice)
            {
                _cachedView.GoodsInfoTypeLabel.text = "成交额";
                _cachedView.titleLine.width = _cachedView.GoodsInfoTypeLabel.width;
            }

            UpdateRankIcon();
            UpdateCangpinItem();
        }
    }
}
