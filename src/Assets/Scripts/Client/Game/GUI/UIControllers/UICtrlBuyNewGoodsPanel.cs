/*
 * Shows newly issued goods in three tabs, upcoming, in-progress and listed, each a pooled list
 * grouped under date headers. Open picks a starting tab while none is chosen, preferring
 * in-progress, then upcoming, then listed, and requests fresh data every time. The lists are
 * rebuilt in OnBuyNewGoodsInfoUpdate, which Awake binds to the event of that name. OpenSubPanel
 * switches tabs through two dictionaries that Init fills, mapping each tab value to its panel
 * object and its tab button, and each list builder also writes its item count into its tab label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlBuyNewGoodsPanel : UICtrlViewRelateBase<UIViewBuyNewGoodsPanel>
    {
        private static UICtrlBuyNewGoodsPanel _instance;
        /// <summary>
        /// Fetches the controller from GUIManager on first use and caches it. While GUIManager
        /// returns null, the lookup is repeated on every access.
        /// </summary>
        public static UICtrlBuyNewGoodsPanel Instance
        {
            get
            {
                UICtrlBuyNewGoodsPanel instance = (_instance == null) ? GUIManager.Instance.GetUI<UICtrlBuyNewGoodsPanel>() : _instance; ;
                _instance = instance;
                return instance;
            }
        }

        /// <summary>
        /// Starts at the enum's zero value. Open compares it with ENewGoodsPanel.None to decide
        /// whether to pick a default tab.
        /// </summary>
        private ENewGoodsPanel _curPanel = 0;
        private System.Collections.Generic.Dictionary<ENewGoodsPanel, UnityEngine.GameObject> _subPanelDic = new System.Collections.Generic.Dictionary<ENewGoodsPanel, UnityEngine.GameObject>();
        private System.Collections.Generic.Dictionary<ENewGoodsPanel, UICtrlItemNewGoodsListButton> _subButtonDic = new System.Collections.Generic.Dictionary<ENewGoodsPanel, UICtrlItemNewGoodsListButton>();

        /// <summary>
        /// Each tab has a pool of rows and a pool of date headers. Rows are fetched by item index
        /// and headers by date-group index.
        /// </summary>
        private UIItemPool<UICtrlItemReadyNewGoods> _readyNewGoodsList = new UIItemPool<UICtrlItemReadyNewGoods>();
        private UIItemPool<UICtrlItemReadyNewGoods> _ingNewGoodsList = new UIItemPool<UICtrlItemReadyNewGoods>();
        private UIItemPool<UICtrlItemReadyNewGoods> _doneNewGoodsList = new UIItemPool<UICtrlItemReadyNewGoods>();

        private UIItemPool<UICtrlItemReadyNewGoodsDate> _readyNewGoodsDateList = new UIItemPool<UICtrlItemReadyNewGoodsDate>();
        private UIItemPool<UICtrlItemReadyNewGoodsDate> _ingNewGoodsDateList = new UIItemPool<UICtrlItemReadyNewGoodsDate>();
        private UIItemPool<UICtrlItemReadyNewGoodsDate> _doneNewGoodsDateList = new UIItemPool<UICtrlItemReadyNewGoodsDate>();

        public UICtrlBuyNewGoodsPanel()
        {

        }

        public override void Awake()
        {
            base.Awake();

            AddListener("OnBuyNewGoodsInfoUpdate", OnBuyNewGoodsInfoUpdate);
            SetAnimInfoHomePageChildPageNew();
        }

        public override void Destroy()
        {

        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (false == base.Open(value, ignoreAnim))
            {
                return false;
            }

            // Nothing in this class sets _curPanel back, so only the first open picks a tab and
            // later opens keep the last one.
            if (_curPanel == ENewGoodsPanel.None)
            {
                // Tab priority is in-progress if it has items, else upcoming, else listed, and
                // upcoming when all three are empty.
                if (AppManager.Instance.MarketData.IngNewGoodsInfo().Count > 0)
                {
                    OnIngNewGoodsHandler();
                }
                else if (AppManager.Instance.MarketData.ReadyNewGoodsInfo().Count > 0)
                {
                    OnReadyNewGoodsHandler();
                }
                else if (AppManager.Instance.MarketData.DoneNewGoodsInfo().Count > 0)
                {
                    OnDoneNewGoodsHandler();
                }
                else
                {
                    OnReadyNewGoodsHandler();
                }
            }


            //请求新股申购信息数据
            HttpNetworkManager.Instance.SendGetNewGoodsInfoRequest();

            return true;
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            //添加面板
            _subPanelDic.Add(ENewGoodsPanel.ReadyPanel, _cachedView.ReadyNewGoodsGo);
            _subPanelDic.Add(ENewGoodsPanel.IngPanel, _cachedView.IngNewGoodsGo);
            _subPanelDic.Add(ENewGoodsPanel.DonePanel, _cachedView.DoneNewGoodsGo);

            _cachedView.ReadyNewGoodsButton.uictrl = this;
            _cachedView.IngNewGoodsButton.uictrl = this;
            _cachedView.DoneNewGoodsButton.uictrl = this;

            //添加Key
            _subButtonDic.Add(ENewGoodsPanel.ReadyPanel, _cachedView.ReadyNewGoodsButton);
            _subButtonDic.Add(ENewGoodsPanel.IngPanel, _cachedView.IngNewGoodsButton);
            _subButtonDic.Add(ENewGoodsPanel.DonePanel, _cachedView.DoneNewGoodsButton);

            _cachedView.uictrl = this;

            _uiTrans.parent = MarketManager.Instance.UITrans;

            return true;
        }

        /// <summary>
        /// A repeat of the current tab is a no-op. Otherwise the current tab is deselected and
        /// hidden, which is skipped while it is None because None has no dictionary entry, and then
        /// the new tab is selected and shown.
        /// </summary>
        private void OpenSubPanel(ENewGoodsPanel panel)
        {
            if (_curPanel == panel)
                return;

            if (_curPanel != ENewGoodsPanel.None)
            {
                _subButtonDic[_curPanel].IsSelect = false;
                _subPanelDic[_curPanel].SetActive(false);
            }

            _subButtonDic[panel].IsSelect = true;
            _subPanelDic[panel].SetActive(true);
            _curPanel = panel;
        }

        /// <summary>
        /// Hides every pooled header and row, then lays the list out top-down: a header starts a
        /// new date group and takes 40 units, and each row takes 70. For three items dated the 1st,
        /// the 1st and the 2nd, the header sits at 0, the rows at -40 and -110, a second header at
        /// -180 and the last row at -220.
        /// </summary>
        private void UpdateReadyNewGoodsInfo()
        {
            var list = AppManager.Instance.MarketData.ReadyNewGoodsInfo();
            var date = System.DateTime.Now;

            Vector3 initPos = Vector3.zero;
            int dateIndex = 0;

            _readyNewGoodsDateList.SetActive(false);   
            _readyNewGoodsList.SetActive(false);

            for (int i = 0; i < list.Count; ++i)
            {
                var info = list[i];
                var time = CommonTools.getDateTime(info.applybuydatabegin);
                // dateIndex == 0 forces a header for the first item, because date starts as the
                // current time. After that, a nonzero CompareDate against the previous group's
                // date opens a new group.
                if (dateIndex == 0 || CommonTools.CompareDate(date, time) != 0)
                {
                    var timeItem = _readyNewGoodsDateList.GetItem(dateIndex, _cachedView.ReadyNewGoodsGo.transform, initPos);
                    timeItem.UpdateItem(string.Format("申购开始日期：{0}月{1}日", time.Month, time.Day), "申购数量", "申购单价");
                    initPos += Vector3.down * 40;
                    dateIndex++;
                    date = time;
                    timeItem.UITrans.gameObject.SetActive(true);
                }

                var item = _readyNewGoodsList.GetItem(i, _cachedView.ReadyNewGoodsGo.transform, initPos);
                item.Data = info;
                initPos += Vector3.down * 70;
                item.UITrans.gameObject.SetActive(true);
            }

            // Scrolling is enabled only at 15 or more items.
            if (list.Count < 15)
            {
                _cachedView.ReadyScrollView.enabled = false;
            }
            else
            {
                _cachedView.ReadyScrollView.enabled = true;
            }

            OnUpdateBuyNewGoodsInformationCount(_cachedView.ReadyOnlyBtn, list.Count);
        }

        /// <summary>
        /// Same layout as the upcoming list, but grouped by applybuydataend instead of
        /// applybuydatabegin.
        /// </summary>
        private void UpdateIngNewGoodsInfo()
        {
            var list = AppManager.Instance.MarketData.IngNewGoodsInfo();
            var date = System.DateTime.Now;

            Vector3 initPos = Vector3.zero;
            int dateIndex = 0;

            _ingNewGoodsDateList.SetActive(false);
            _ingNewGoodsList.SetActive(false);

            for (int i = 0; i < list.Count; ++i)
            {
                var info = list[i];
                var time = CommonTools.getDateTime(info.applybuydataend);
                if (dateIndex == 0 || CommonTools.CompareDate(date, time) != 0)
                {
                    var timeItem = _ingNewGoodsDateList.GetItem(dateIndex, _cachedView.IngNewGoodsGo.transform, initPos);
                    timeItem.UpdateItem(string.Format("申购结束日期：{0}月{1}日", time.Month, time.Day), "申购数量", "申购单价");
                    initPos += Vector3.down * 40;
                    dateIndex++;
                    date = time;
                    timeItem.UITrans.gameObject.SetActive(true);
                }

                var item = _ingNewGoodsList.GetItem(i, _cachedView.IngNewGoodsGo.transform, initPos);
                item.Data = info;
                initPos += Vector3.down * 70;
                item.UITrans.gameObject.SetActive(true);
            }

            if (list.Count < 15)
            {
                _cachedView.IngScrollView.enabled = false;
            }
            else
            {
                _cachedView.IngScrollView.enabled = true;
            }

            OnUpdateBuyNewGoodsInformationCount(_cachedView.IngBtn, list.Count);
        }

        /// <summary>
        /// Same layout again, grouped by the listing date and filling ListData instead of Data,
        /// with different column titles in its headers.
        /// </summary>
        private void UpdateDoneNewGoodsInfo()
        {
            var list = AppManager.Instance.MarketData.DoneNewGoodsInfo();
            var date = System.DateTime.Now;

            Vector3 initPos = Vector3.zero;
            int dateIndex = 0;

            _doneNewGoodsDateList.SetActive(false);
            _doneNewGoodsList.SetActive(false);

            for (int i = 0; i < list.Count; ++i)
            {
                var info = list[i];
                var time = CommonTools.getDateTime(info.listed);
                if (dateIndex == 0 || CommonTools.CompareDate(date, time) != 0)
                {
                    var timeItem = _doneNewGoodsDateList.GetItem(dateIndex, _cachedView.DoneNewGoodsGo.transform, initPos);
                    timeItem.UpdateItem(string.Format("上市日期：{0}月{1}日", time.Month, time.Day), "中签率", "上市单价");
                    initPos += Vector3.down * 40;
                    dateIndex++;
                    date = time;
                    timeItem.UITrans.gameObject.SetActive(true);
                }

                var item = _doneNewGoodsList.GetItem(i, _cachedView.DoneNewGoodsGo.transform, initPos);
                item.ListData = info;
                initPos += Vector3.down * 70;
                item.UITrans.gameObject.SetActive(true);
            }

            if (list.Count < 15)
            {
                _cachedView.DoneScrollView.enabled = false;
            }
            else
            {
                _cachedView.DoneScrollView.enabled = true;
            }

            OnUpdateBuyNewGoodsInformationCount(_cachedView.DoneBtn, list.Count);
        }

        /// <summary>
        /// Maps a tab value to its handler. None or any other value is ignored.
        /// </summary>
        public void OnMainTagClick(ENewGoodsPanel tag)
        {
            switch (tag)
            {
                case ENewGoodsPanel.ReadyPanel:
                    OnReadyNewGoodsHandler();
                    break;
                case ENewGoodsPanel.IngPanel:
                    OnIngNewGoodsHandler();
                    break;
                case ENewGoodsPanel.DonePanel:
                    OnDoneNewGoodsHandler();
                    break;
            }
        }

        public void OnReadyNewGoodsHandler()
        {
            OpenSubPanel(ENewGoodsPanel.ReadyPanel);
            // Each tab handler opens its tab and sends a statistics record whose second argument
            // differs per tab: 1, 2 or 3.
            StatisticsManager.Instance.SendStatiticsData(12, 1, 0);
        }

        public void OnIngNewGoodsHandler()
        {

            OpenSubPanel(ENewGoodsPanel.IngPanel);
            StatisticsManager.Instance.SendStatiticsData(12, 2, 0);
        }

        public void OnDoneNewGoodsHandler()
        {

            OpenSubPanel(ENewGoodsPanel.DonePanel);
            StatisticsManager.Instance.SendStatiticsData(12, 3, 0);
        }


        /// <summary>
        /// Checks only _isInit, so the lists are rebuilt even while the panel is closed.
        /// </summary>
        public void OnBuyNewGoodsInfoUpdate()
        {
            if (!_isInit)
                return;

            UpdateReadyNewGoodsInfo();
            UpdateIngNewGoodsInfo();
            UpdateDoneNewGoodsInfo();
        }

        public void OnReturnClickHandler()
        {

            GUIFrontUIManager.Instance.CloseUI<UICtrlBuyNewGoodsPanel>();
        }

        public override void AndroidReturnEvent()
        {
            // The back button and the swipe both close the panel, but only while it is open.
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                this.OnReturnClickHandler();
            }
        }

        #region ----------行情中心发现已发行新股信息条数----

        /// <summary>
        /// Chooses the tab text by the label's GameObject name, so a label with any other name is
        /// left unchanged. Counts up to 99 are shown as they are, for example (42), and 100 or more
        /// show as (99+).
        /// </summary>
        private void OnUpdateBuyNewGoodsInformationCount(UILabel label, int count)
        {
            if (!_isInit)
                return;

            switch (label.name)
            {
                case "ReadyOnlyLabel":
                    if (count < 100)
                    {
                        label.text = "即将申购(" + count.ToString() + ")";
                    }
                    else
                    {
                        label.text = "即将申购(99+)";
                    }
                    break;

                case "IngLabel":
                    if (count < 100)
                    {
                        label.text = "正在申购(" + count.ToString() + ")";
                    }
                    else
                    {
                        label.text = "正在申购(99+)";
                    }
                    break;

                case "DoneLabel":
                    if (count < 100)
                    {
                        label.text = "中签公告(" + count.ToString() + ")";
                    }
                    else
                    {
                        label.text = "中签公告(99+)";
                    }
                    break;
            }
        }
        #endregion
    }
}
