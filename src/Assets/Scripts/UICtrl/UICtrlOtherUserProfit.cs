/*
 * Shows another user's profit summary and holdings lists in a pull-to-refresh scroll view, reading
 * all data from AppManager.Instance.ProfitData. Open writes the other user's name, requests fresh
 * goods data for UserManager.Instance.OtherUserid, and draws whatever data is already cached.
 * Later, the "OnUpdateProfitGoodsInfo" and "UpdateProfitIndexInfo" messages both re-run
 * UpdateProfitIndexInfo. That method fills the summary labels, then calls InitSelfgoodsProfit,
 * which lays out the dzp rows and places the goods rows below them. Both drawing methods do
 * nothing until Init has finished, and swipe-left or the Android back key closes the panel.
 */
namespace E
{
    using UnityEngine;
    using System.Collections.Generic;

    [UICtrlBaseAttribute]
    public class UICtrlOtherUserProfit : UICtrlViewRelateBase<UIViewOtherUserProfit>
    {
        static UICtrlOtherUserProfit _instance;
        /// <summary>
        /// Row controllers are reused across refreshes: every row is hidden, then fetched again by
        /// index, not destroyed.
        /// </summary>
        public UIItemPool<UICtrlItemDzpProfit> _dzpItemPool = new UIItemPool<UICtrlItemDzpProfit>();
        UIItemPool<UICtrlItemGoodsProfit> _goodsItemPool = new UIItemPool<UICtrlItemGoodsProfit>();
        public UICtrlOtherUserProfit()
        {

        }
        public static UICtrlOtherUserProfit Instance
        {
            get
            {
                // The controller is fetched lazily from GUIManager and cached; if GUIManager
                // returns null, the next access asks again.
                _instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlOtherUserProfit>() : _instance;
                return _instance;
            }
        }
        public override bool Init()
        {
            if (!base.Init())
                return false;

            this._cachedView.uictrl = this;
            // The scroll view calls DragRefresh when it is pulled far enough.
            this._cachedView.Scrollview.RefreshAction = DragRefresh;
            return true;
        }
        public override void Awake()
        {
            // Both messages go to the same handler, so either update redraws the whole page,
            // summary and lists.
            base.AddListener("OnUpdateProfitGoodsInfo", UpdateProfitIndexInfo);
            base.AddListener("UpdateProfitIndexInfo", UpdateProfitIndexInfo);
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            this._cachedView.userName.text = UserManager.Instance.OtherUserName;
            // The request goes out first, but the two calls after it draw the cached data at once,
            // before any response arrives.
            OnClickRefresh();

            UpdateProfitIndexInfo();
            InitSelfgoodsProfit();
            return true;
        }
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
                return false;
            // Refresh is re-enabled on close so the drag gesture works the next time the panel
            // opens.
            this._cachedView.Scrollview.isCanRefresh = true;
            return true;
        }
        /// <summary>
        ///  手动点击刷新数据的时候回
        /// </summary>
        public void OnClickRefresh()
        {
            // No callback is passed: the redraw comes from the message listeners, and no refresh
            // animation has to be stopped.
            AppManager.Instance.ProfitData.SendProfitGoodsInfoRequest(UserManager.Instance.OtherUserid, null);
            _cachedView.Scrollview.ResetPosition();
        }
        /// <summary>
        /// 下拉到一定值的时候，回吊起注册的方法
        /// </summary>
        public void DragRefresh()
        {
            _cachedView.Scrollview.isCanRefresh = true;
            // Unlike the manual refresh, this passes StopRefreshLoad so the scroll view leaves its
            // loading state once the response is handled; the string key names this page's
            // drag-to-refresh.
            AppManager.Instance.ProfitData.SendProfitGoodsInfoRequest(UserManager.Instance.OtherUserid, StopRefreshLoad);
            _cachedView.Scrollview.DragToRefresh.DragToRefresh("_otheruserprofitindex");
           
        }
        /// <summary>
        /// 停止刷新回调
        /// </summary>
        private void StopRefreshLoad()
        {
            // Tells the scroll view that the refreshed data has arrived, so it can settle back
            // from its pulled state.
            _cachedView.Scrollview.CallBackAfterRecvRefreshData();
        }
        /// <summary>
        /// 更新收益页面
        /// </summary>
        public void UpdateProfitIndexInfo()
        {
            // Messages can arrive before Init has bound _cachedView; returning early keeps the
            // view untouched until then.
            if (!this._isInit)
                return;
            this._cachedView.Scrollview.isCanRefresh = true;

            List<ProfitDzpInfo> AllProfitDzpInfoList = AppManager.Instance.ProfitData.ProfitDzpInfoList;
            ProfitInfo Allprofitinfo = AppManager.Instance.ProfitData.ProfitInfo;

            // An empty dzp list counts as "no data": the list is hidden, the placeholder effect is
            // shown, and every summary label reads "--", whatever ProfitInfo holds.
            if (AllProfitDzpInfoList.Count == 0)
            {
                _cachedView.defaultEffect.SetActive(true);
                _cachedView.Scrollview.gameObject.SetActive(false);
                _cachedView.refreshBg.SetActive(false);

                this._cachedView.totalValue.text = "--";
                this._cachedView.intValue.text = "--";
                this._cachedView.flValue.text = "--";
                this._cachedView.decimalvalue.text = "--";

                this._cachedView.profitdaliy.text = "--";
                this._cachedView.floatProfit.text = "--";
                this._cachedView.profitGainLoss.text = "--";

                this._cachedView.floatProfitPercent.text = "--";

                this._cachedView.accumuProfit.text = "--";
                this._cachedView.accumuProfitPercent.text = "--";

                _cachedView.bgSprite.spriteName = "profitred";
                _cachedView.witeBg.SetActive(true);
                _cachedView.witeBg1.SetActive(true);
            }
            else
            {
                _cachedView.defaultEffect.SetActive(false);
                _cachedView.Scrollview.gameObject.SetActive(true);


                // Totals of 100000 or more use the curWYprice object. For example, 123456.7 shows
                // curWYprice, while 99999.5 takes the else branch and shows curPrice.
                if (Allprofitinfo.totalvalue >= 100000d)
                {
                    _cachedView.curWYprice.SetActive(true);
                    _cachedView.curPrice.SetActive(false);
                }
                else
                {
                    _cachedView.curWYprice.SetActive(false);
                    _cachedView.curPrice.SetActive(true);
                    // An empty fractional-part string hides the decimal digits and the regular
                    // day-profit objects and shows the alternate ones; a non-empty one does the
                    // reverse.
                    if (CommonTools.GetFRACPART(Allprofitinfo.totalvalue) == string.Empty)
                    {
                        _cachedView.decnum.SetActive(false);
                        _cachedView.dayprofit.SetActive(false);
                        _cachedView.dayprofit1.SetActive(true);
                        _cachedView.dayProfitLabel.SetActive(false);
                        _cachedView.datProfit1label.SetActive(true);
                    }
                    else
                    {
                        _cachedView.decnum.SetActive(true);
                        _cachedView.dayprofit.SetActive(true);
                        _cachedView.dayprofit1.SetActive(false);
                        _cachedView.dayProfitLabel.SetActive(true);
                        _cachedView.datProfit1label.SetActive(false);
                    }
                }

                // The integer and fractional parts each go to two labels; which pair is visible
                // depends on the toggles above.
                this._cachedView.totalValue.text = CommonTools.GetTRUNC(Allprofitinfo.totalvalue);
                this._cachedView.intValue.text = CommonTools.GetTRUNC(Allprofitinfo.totalvalue);
                this._cachedView.flValue.text = CommonTools.GetFRACPART(Allprofitinfo.totalvalue);
                this._cachedView.decimalvalue.text = CommonTools.GetFRACPART(Allprofitinfo.totalvalue);

                this._cachedView.profitdaliy.text = CommonTools.ProfitGetYi(Allprofitinfo.dayProfit);
                this._cachedView.profitGainLoss.text = CommonTools.ProfitGetYi(Allprofitinfo.dayProfit);
                this._cachedView.daliyPorfit.text = CommonTools.ProfitGetYi(Allprofitinfo.dayProfit);
                this._cachedView.floatProfit.text =CommonTools.ProfitGetYi( Allprofitinfo.floatprofit);

                this._cachedView.accumuProfit.text = CommonTools.ProfitGetYi(Allprofitinfo.accumulativeprofit);

                // Percentages are stored as fractions and scaled by 100. Only strictly positive
                // values get a "+" prefix: 0.0123 becomes "+" plus the formatted 1.23 and "%",
                // while zero and negative values get no prefix added.
                if (Allprofitinfo.floatprofitpercent > 0.0f)
                {
                    this._cachedView.floatProfitPercent.text = "+" + CommonTools.ProfitGetYi(Allprofitinfo.floatprofitpercent * 100) + "%";
                }
                else
                {
                    this._cachedView.floatProfitPercent.text = CommonTools.ProfitGetYi(Allprofitinfo.floatprofitpercent * 100) + "%";
                }
                if (Allprofitinfo.accumulativeprofitpersent > 0f)
                {
                    this._cachedView.accumuProfitPercent.text = "+" + CommonTools.ProfitGetYi(Allprofitinfo.accumulativeprofitpersent * 100) + "%";
                }
                else
                {
                    this._cachedView.accumuProfitPercent.text = CommonTools.ProfitGetYi(Allprofitinfo.accumulativeprofitpersent * 100) + "%";
                }
            }

            // The lists are rebuilt after every summary update, so the rows follow the current
            // ProfitData.
            InitSelfgoodsProfit();
        }

        /// <summary>
        /// 加载资产导票和收益信息
        /// </summary>
        public void InitSelfgoodsProfit()
        {
            if (!this._isInit)
                return;
            List<ProfitDzpInfo> AllProfitDzpInfoList = AppManager.Instance.ProfitData.ProfitDzpInfoList;
            // With no dzp rows, the goods container is placed 70 units below the dzp container,
            // and the method returns before either pool is touched.
            if (AllProfitDzpInfoList.Count == 0)
            {
                _cachedView.profitGoodsItemParsent.localPosition = new Vector3(0, _cachedView.profitDzpItemParsent.localPosition.y - 70, 0);
                return;
            }
            // Every pooled row is hidden first and only the rows for the current data are shown
            // again, so extra rows left from a longer earlier list stay hidden.
            _dzpItemPool.SetActive(false);
            _goodsItemPool.SetActive(false);

            for (int i = 0; i < AllProfitDzpInfoList.Count; ++i)
            {
                // Rows stack downward 94 units apart: row 0 sits at y 0 and row 2 at y -188.
                var item = _dzpItemPool.GetItem(i, _cachedView.profitDzpItemroot
                    , new Vector3(0, -i * 94, 0));
                item.UITrans.gameObject.SetActive(true);
                item.Data = AllProfitDzpInfoList[i];
                // Rows on this page are view-only; each has clicking turned off.
                item.CanClick = false;
            }
            // The goods list starts one row-height below the last dzp row: with 3 dzp rows it sits
            // (3+1)*94 = 376 units under the dzp container.
            _cachedView.profitGoodsItemParsent.localPosition = new Vector3(0, _cachedView.profitDzpItemParsent.localPosition.y - (AllProfitDzpInfoList.Count + 1) * 94, 0);
            var profitgoodsInfolist = AppManager.Instance.ProfitData.ProfitgoodsInfoList;

            for (int j = 0; j < profitgoodsInfolist.Count; ++j)
            {
                var item = _goodsItemPool.GetItem(j, _cachedView.profitGoodsItemroot
                    , new Vector3(0, -j * 94, 0));
                item.UITrans.gameObject.SetActive(true);
                item.Data = profitgoodsInfolist[j];
                item.CanClick = false;
            }
        }


        /// <summary>
        /// 关闭收益列表页面
        /// </summary>
        public void OnClickReturn()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlOtherUserProfit>(false);
        }
        public override void SwipeLeftEvent()
        {
            base.SwipeLeftEvent();
            // The base swipe handling always runs; the panel closes only once it has been
            // initialised.
            if (this._isInit)
                OnClickReturn();
        }
        public override void AndroidReturnEvent()
        {
            // The Android back key behaves exactly like swipe-left.
            SwipeLeftEvent();
        }

    }
}
