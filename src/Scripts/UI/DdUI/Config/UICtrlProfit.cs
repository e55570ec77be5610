/*
 * Shows the user's profit summary and two stacked lists of holdings, all read from
 * AppManager.Instance.ProfitData. Open sends a refresh request, scrolls back to the top, redraws
 * the summary and the rows, then fits the clip area to the title setting. Awake subscribes
 * UpdateProfitIndexInfo to two commands so later updates redraw too, and that method always ends
 * by rebuilding the rows through InitSelfgoodsProfit. Every drawing method returns early until
 * _isInit is set. A separate MonoBehaviour, UICtrlProfitScrollViewBg, reads the same data every
 * frame to colour the header and hide backgrounds as the scroll content moves.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    /// <summary>
    /// Controller over UIViewProfit; Init links the view back through uictrl so the view's handlers
    /// can call in.
    /// </summary>
    [UICtrlBase]
    public class UICtrlProfit : UICtrlViewRelateBase<UIViewProfit>
    {
        /// <summary>
        /// Cache for Instance; it stays null until the GUI manager returns a live controller.
        /// </summary>
        private static UICtrlProfit _instance;

        public UICtrlProfit()
        {
        }

        public static UICtrlProfit Instance
        {
            get
            {
                // Looks the controller up only while the cache is empty; a null result is stored
                // as well, so the next call searches again.
                var instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlProfit>() : _instance;
                _instance = instance;
                return instance;
            }
        }

        /// <summary>
        /// Rows laid out by the last InitSelfgoodsProfit call: dzp rows plus goods rows, or zero
        /// when the dzp list is empty.
        /// </summary>
        private int _count;

        /// <summary>
        /// Both pools are switched off before each rebuild and rows are taken from them by index,
        /// so only the first N rows of each pool are turned back on.
        /// </summary>
        public UIItemPool<UICtrlItemDzpProfit> _dzpItemPool = new UIItemPool<UICtrlItemDzpProfit>();
        private UIItemPool<UICtrlItemGoodsProfit> _goodsItemPool = new UIItemPool<UICtrlItemGoodsProfit>();

        /// <summary>
        /// Replaced by ProfitData.ProfitInfo each time UpdateProfitIndexInfo runs past its init
        /// check.
        /// </summary>
        private ProfitInfo _profitInfo = new ProfitInfo();

        public int Count
        {
            get { return _count; }
        }

        /// <summary>
        /// 是否顯示標題
        /// </summary>
        private bool _showTitle = true;

        /// <summary>
        /// 持倉
        /// </summary>
        public ProfitInfo ProfitInfo
        {
            get { return _profitInfo; }
        }

        /// <summary>
        /// 顯示標題
        /// </summary>
        public bool ShowTitle
        {
            set
            {
                _showTitle = value;
                // Applies the layout at once; before Init this does nothing, and Open applies the
                // stored value through its own ResetState call.
                ResetState();
            }
        }

        /// <summary>
        /// If base init fails, nothing is wired and false is returned; otherwise the scroll view's
        /// pull-to-refresh is hooked to DragRefresh.
        /// </summary>
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            _cachedView.Scrollview.RefreshAction = DragRefresh;
            return true;
        }

        public override void Awake()
        {
            // Both commands lead to the same full redraw, which also rebuilds the rows.
            AddListener(CommandEnum.OnUpdateProfitGoodsInfo, UpdateProfitIndexInfo);
            AddListener(CommandEnum.UpdateProfitIndexInfo, UpdateProfitIndexInfo);
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // Order: request fresh data and reset the scroll, draw with whatever ProfitData holds
            // now, rebuild the rows (UpdateProfitIndexInfo has already done so once), then apply
            // the title layout.
            OnClickRefresh();
            UpdateProfitIndexInfo();
            InitSelfgoodsProfit();
            ResetState();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            // Leaves the scroll view accepting pull-to-refresh again for the next open.
            _cachedView.Scrollview.isCanRefresh = true;
            return true;
        }

        /// <summary>
        /// 根據是否顯示標題，調整ScrollView的位置和大小
        /// </summary>
        private void ResetState()
        {
            // Before init nothing changes. Worked numbers: with the title the clip is 1060 high
            // centred at -652, so its top edge is at -122; without it the clip is 1163 high
            // centred at -703, top edge about -121.5, so the top stays put and the area grows
            // about 103 downward, close to the 102 added to both backgrounds.
            if (_isInit)
            {
                _cachedView.topTitle.SetActive(_showTitle);
                if (_showTitle)
                {
                    _cachedView.Scrollview.transform.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -652, 730, 1060);
                    _cachedView.bg1.height = 1062;
                    _cachedView.bg2.height = 1062;
                }
                else
                {
                    _cachedView.Scrollview.transform.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -703, 730, 1163);
                    _cachedView.bg1.height = 1164;
                    _cachedView.bg2.height = 1164;
                }
            }
        }

        public void OnClickRefresh()
        {
            // Sends 0 with no completion callback; the scroll view is reset to its start without
            // waiting for a reply.
            AppManager.Instance.ProfitData.SendProfitGoodsInfoRequest(0, null);
            _cachedView.Scrollview.ResetPosition();
        }

        /// <summary>
        /// Pull-to-refresh handler set in Init: it sends the same request as OnClickRefresh but
        /// passes StopRefreshLoad as the callback, then starts the scroll view's refresh display
        /// under the key _profitindex.
        /// </summary>
        public void DragRefresh()
        {
            _cachedView.Scrollview.isCanRefresh = true;
            AppManager.Instance.ProfitData.SendProfitGoodsInfoRequest(0, StopRefreshLoad);
            
            _cachedView.Scrollview.DragToRefresh.DragToRefresh("_profitindex");
        }

        private void StopRefreshLoad()
        {
            // Lets the scroll view leave its refresh state.
            _cachedView.Scrollview.CallBackAfterRecvRefreshData();
        }

        public void UpdateProfitIndexInfo()
        {
            // Ignored until init, so commands that arrive earlier draw nothing.
            if (!_isInit)
            {
                return;
            }
            _cachedView.Scrollview.isCanRefresh = true;

            List<ProfitDzpInfo> dzpinfoList = AppManager.Instance.ProfitData.ProfitDzpInfoList;
            ProfitInfo info = AppManager.Instance.ProfitData.ProfitInfo;
            _profitInfo = info;
            // An empty dzp list is treated as having nothing to show: the placeholder effect
            // replaces the scroll view, every figure becomes --, and the header takes the same
            // sprite and colour pair that UICtrlProfitScrollViewBg uses for this case.
            if (dzpinfoList.Count == 0)
            {
                _cachedView.defaultEffect.SetActive(true);
                _cachedView.Scrollview.gameObject.SetActive(false);
                _cachedView.refreshBg.SetActive(false);

                _cachedView.totalValue.text = "--";
                _cachedView.intValue.text = "--";
                _cachedView.flValue.text = "--";
                _cachedView.decimalvalue.text = "--";
                _cachedView.profitdaliy.text = "--";
                _cachedView.floatProfit.text = "--";
                _cachedView.profitGainLoss.text = "--";
                _cachedView.floatProfitPercent.text = "--";
                _cachedView.accumuProfit.text = "--";
                _cachedView.accumuProfitPercent.text = "--";
                _cachedView.bgSprite.spriteName = "profitred";

                _cachedView.witeBg.SetActive(true);
                _cachedView.witeBg1.SetActive(true);

                _cachedView.top.color = new Color(209f / 255, 48f / 255, 49f / 255);
                _cachedView.top2.color = new Color(1, 81f / 255, 82f / 255);
            }
            else
            {
                _cachedView.defaultEffect.SetActive(false);
                _cachedView.Scrollview.gameObject.SetActive(true);


                // A total of 100000 or more switches to the other price widget. Below that, an
                // empty string from GetFRACPART hides decnum and the first daily-profit widgets
                // and shows the alternates (dayprofit1, datProfit1label) instead.
                if (info.totalvalue >= 100000)
                {
                    _cachedView.curWYprice.SetActive(true);
                    _cachedView.curPrice.SetActive(false);
                }
                else
                {
                    _cachedView.curWYprice.SetActive(false);
                    _cachedView.curPrice.SetActive(true);

                    if (CommonTools.GetFRACPART(info.totalvalue) == "")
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

                // The whole and fractional parts each go to two labels, one per price widget, so
                // both widgets stay current whichever one is visible.
                _cachedView.totalValue.text = CommonTools.GetTRUNC(info.totalvalue);
                _cachedView.intValue.text = CommonTools.GetTRUNC(info.totalvalue);
                _cachedView.flValue.text = CommonTools.GetFRACPART(info.totalvalue);
                _cachedView.decimalvalue.text = CommonTools.GetFRACPART(info.totalvalue);

                // Daily, floating and accumulated profit all pass through ProfitGetYi; daily
                // profit feeds three labels.
                _cachedView.profitdaliy.text = CommonTools.ProfitGetYi(info.dayProfit);
                _cachedView.profitGainLoss.text = CommonTools.ProfitGetYi(info.dayProfit);
                _cachedView.daliyPorfit.text = CommonTools.ProfitGetYi(info.dayProfit);

                _cachedView.floatProfit.text = CommonTools.ProfitGetYi(info.floatprofit);

                _cachedView.accumuProfit.text = CommonTools.ProfitGetYi(info.accumulativeprofit);

                // The ratio is scaled to percent, and only a strictly positive value gets a
                // leading +. For example, 0.125 gives + followed by ProfitGetYi(12.5) and %, while
                // 0 gets no sign.
                if (info.floatprofitpercent > 0)
                {
                    _cachedView.floatProfitPercent.text = "+" + CommonTools.ProfitGetYi((info.floatprofitpercent * 100)) + "%";
                }
                else
                {
                    _cachedView.floatProfitPercent.text = CommonTools.ProfitGetYi((info.floatprofitpercent * 100)) + "%";
                }

                if (info.accumulativeprofitpersent > 0)
                {
                    _cachedView.accumuProfitPercent.text = "+" + CommonTools.ProfitGetYi((info.accumulativeprofitpersent * 100)) + "%";
                }
                else
                {
                    _cachedView.accumuProfitPercent.text = CommonTools.ProfitGetYi((info.accumulativeprofitpersent * 100)) + "%";
                }

            }

            // Runs for both the empty and the filled case, so the rows always follow the summary.
            InitSelfgoodsProfit();
        }

        /// <summary>
        /// Lays out dzp rows, then goods rows, 94 units apart under two separate parents.
        /// </summary>
        public void InitSelfgoodsProfit()
        {
            if (!_isInit)
            {
                return;
            }
            List<ProfitDzpInfo> dzpinfoList = AppManager.Instance.ProfitData.ProfitDzpInfoList;

            // Starts at the number of dzp rows and gains the goods rows further down.
            _count = dzpinfoList.Count;

            // With no dzp rows, the goods parent is placed 70 units below the dzp parent and
            // nothing else is laid out.
            if (dzpinfoList.Count == 0)
            {
                _cachedView.profitGoodsItemParsent.localPosition = new Vector3(0,
                  _cachedView.profitDzpItemParsent.localPosition.y-70, 0);
                return;
            }
            // Every pooled row is hidden first, so rows beyond the new counts stay off.
            _dzpItemPool.SetActive(false);
            _goodsItemPool.SetActive(false);
            for (var i = 0; i < dzpinfoList.Count; ++i)
            {
                // Row i sits at y = -94*i; for example, the third row (i = 2) is at -188.
                UICtrlItemDzpProfit item = _dzpItemPool.GetItem(i, _cachedView.profitDzpItemroot, new Vector3(0, -i * 94, 0));

                item.UITrans.gameObject.SetActive(true);
                item.Data = dzpinfoList[i];
            }
            // The goods parent goes one spare row below the last dzp row: with 3 dzp rows it sits
            // 4*94 = 376 units below the dzp parent.
            _cachedView.profitGoodsItemParsent.localPosition = new Vector3(0,
                _cachedView.profitDzpItemParsent.localPosition.y - (dzpinfoList.Count + 1) * 94, 0);

            List<ProfitGoodsInfo> goodsinfoList = AppManager.Instance.ProfitData.ProfitgoodsInfoList;
            _count += goodsinfoList.Count;
            for (var i = 0; i < goodsinfoList.Count; ++i)
            {
                UICtrlItemGoodsProfit item = _goodsItemPool.GetItem(i, _cachedView.profitGoodsItemroot, new Vector3(0, -i * 94, 0));

                item.UITrans.gameObject.SetActive(true);
                item.Data = goodsinfoList[i];
            }
        }
        //持倉
        public void OnClickAccretion()
        {
            // Opens the add-holding panel through the hosting UICtrlSelfOption.
            UICtrlSelfOption.Instance.OpenSearchGoodsPanel();
        }
        //持倉按鈕
        public void OnClickCangpin()
        {
            // Logs the statistic, shows the host's title image, then switches the host to the
            // holdings tab.
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SelfMy);
            UICtrlSelfOption.Instance.OnTitleBgShow();
            UICtrlSelfOption.Instance.OnCangpingButtonClick();
        }
        //盈虧按鈕
        public void OnClickProfit()
        {
            // Delegates to the host, which checks login before switching.
            UICtrlSelfOption.Instance.OnGainLossButtonClick();
        }
    }
}

/// <summary>
/// Per-frame decoration attached to the moving scroll content: it colours the header by the sign of
/// the daily profit and hides backgrounds according to the transform's local y.
/// </summary>
public class UICtrlProfitScrollViewBg : MonoBehaviour
{
    public UISprite bg;
    public GameObject bg1;
    public UISprite topbg;
    public UISprite bagBg;
    public UILabel dayProfit;
    public UILabel dayProfit2;
    public UISprite top;
    public UISprite top2;

    void Start()
    {

    }

    void Update()
    {
        // With no dzp rows only the header colours are set, matching the empty case in
        // UpdateProfitIndexInfo; sprites and visibility keep their last state.
        if(E.AppManager.Instance.ProfitData.ProfitDzpInfoList.Count == 0)
        {
            if (top)
            {
                top.color = new Color(209f/255, 48f/255, 49f/255);
                top2.color = new Color(1, 81f/255, 82f/255);
            }
            return;
        }

        // Nothing changes while ProfitInfo is null.
        if(E.AppManager.Instance.ProfitData.ProfitInfo!=null)
        {
            // Zero daily profit also takes this branch, so it gets the profitred sprite set just
            // like a gain.
            if (E.AppManager.Instance.ProfitData.ProfitInfo.dayProfit >= 0)
            {
                if (top)
                {
                    top.color = new Color(209f / 255, 48f / 255, 49f / 255);
                    top2.color = new Color(1, 81f / 255, 82f / 255);
                }

                bagBg.spriteName = "profitred";
                topbg.spriteName = "背景-红";
                
                // More than 10 rows in total raises the threshold from 5 to 100; for example, 6
                // goods rows plus 5 dzp rows gives 100.
                int profitheight=5;
                if(E.AppManager.Instance.ProfitData.ProfitgoodsInfoList.Count+E.AppManager.Instance.ProfitData.ProfitDzpInfoList.Count>10)
                {
                    profitheight=100;
                }
                else
                {
                    profitheight=5;
                }
                // The backgrounds show only when the local y is at or above the threshold.
                if (this.transform.localPosition.y < profitheight)
                {
                    bg.gameObject.SetActive(false);
                    bg1.SetActive(false);
                }
                else
                {
                    bg.gameObject.SetActive(true);
                    bg1.SetActive(true);
                }

                // Alpha is set to a lerp result each frame rather than eased over time. Mathf.Lerp
                // clamps t = deltaTime*100 to 1, so at 60 fps (t about 1.67) alpha goes straight
                // to 0 below -10 and to 1 otherwise.
                if (this.transform.localPosition.y < -10)
                {
                    topbg.alpha = Mathf.Lerp(1, 0, Time.deltaTime * 100);
                }
                else
                {
                    topbg.alpha = Mathf.Lerp(0, 1, Time.deltaTime * 100);
                }
            }
            else
            {
                // Negative daily profit uses the other colour pair and the profitgreen sprite set,
                // with the same threshold and alpha rules as above.
                if (top)
                {
                    top.color = new Color(63f / 255, 151f / 255, 93f / 255);
                    top2.color = new Color(98f / 255, 223f / 255, 141f / 255);
                }

                bagBg.spriteName = "profitgreen";
                topbg.spriteName = "背景-绿";

                int profitheight = 5;
                if (E.AppManager.Instance.ProfitData.ProfitgoodsInfoList.Count + E.AppManager.Instance.ProfitData.ProfitDzpInfoList.Count > 10)
                {
                    profitheight = 100;
                }
                else
                {
                    profitheight = 5;
                }
                if (this.transform.localPosition.y < profitheight)
                {
                    bg.gameObject.SetActive(false);
                    bg1.SetActive(false);
                }
                else
                {
                    bg.gameObject.SetActive(true);
                    bg1.SetActive(true);
                }

                if (this.transform.localPosition.y < -10)
                {
                    topbg.alpha = Mathf.Lerp(1, 0, Time.deltaTime * 100);
                }
                else
                {
                    topbg.alpha = Mathf.Lerp(0, 1, Time.deltaTime * 100);
                }
            }
        }
    }
}
