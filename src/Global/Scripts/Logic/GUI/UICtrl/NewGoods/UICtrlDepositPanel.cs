/*
 * Drives a market panel with three tabbed sub-panels (ready appointments, ongoing appointments,
 * ongoing deposits), each showing a date-grouped list of NewGoodsInfo entries taken from
 * AppManager's MarketData. Init must run first: it maps each EDepositPanel value to its view
 * GameObject and tab button, which OpenSubPanel relies on. Open picks a starting tab and sends a
 * new goods info request, and the OnBuyNewGoodsInfoUpdate notification rebuilds all three lists
 * together. OpenSubPanel is reached only through the three tab handlers, so every tab switch also
 * sends a statistics event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlDepositPanel : UICtrlViewRelateBase<UIViewDepositPanel>
    {
        /// <summary>
        /// Keyed by the three tab values added in Init; OpenSubPanel shows or hides these objects,
        /// so a key missing here throws on lookup.
        /// </summary>
        private Dictionary<EDepositPanel, GameObject> _subPanelDic = new Dictionary<EDepositPanel, GameObject>();
        /// <summary>
        /// Tab buttons for the same three keys; each gets this controller as depositUiCtrl in Init,
        /// and OpenSubPanel keeps its IsSelect flag in step with the visible panel.
        /// </summary>
        private Dictionary<EDepositPanel, UICtrlItemNewGoodsListButton> _subButtonDic = new Dictionary<EDepositPanel, UICtrlItemNewGoodsListButton>();

        /// <summary>
        /// Row pools, one per tab; rows are fetched by the entry's list index, so row i always
        /// shows the i-th NewGoodsInfo of that tab.
        /// </summary>
        UIItemPool<UICtrlItemReadyNewGoods> _readyNewGoodsList = new UIItemPool<UICtrlItemReadyNewGoods>();
        UIItemPool<UICtrlItemReadyNewGoods> _ingNewGoodsList = new UIItemPool<UICtrlItemReadyNewGoods>();
        UIItemPool<UICtrlItemReadyNewGoods> _doneNewGoodsList = new UIItemPool<UICtrlItemReadyNewGoods>();

        /// <summary>
        /// Date header pools, one per tab, indexed by a separate running header count because
        /// several rows can share one header.
        /// </summary>
        UIItemPool<UICtrlItemReadyNewGoodsDate> _readyNewGoodsDateList = new UIItemPool<UICtrlItemReadyNewGoodsDate>();
        UIItemPool<UICtrlItemReadyNewGoodsDate> _ingNewGoodsDateList = new UIItemPool<UICtrlItemReadyNewGoodsDate>();
        UIItemPool<UICtrlItemReadyNewGoodsDate> _doneNewGoodsDateList = new UIItemPool<UICtrlItemReadyNewGoodsDate>();

        /// <summary>
        /// Tab currently shown; while it equals EDepositPanel.invalid, Open chooses a default tab.
        /// </summary>
        private EDepositPanel _curPanel;

        public override void Awake()
        {
            base.Awake();

            // Rebuilds all three lists whenever the new goods data changes; the handler itself
            // skips the work until Init has finished.
            AddListener(ENotifyEvent.OnBuyNewGoodsInfoUpdate.ToString(), new Callback(OnBuyNewGoodsInfoUpdate));

            SetAnimInfoHomePageChildPageNew();
            return;
        }

        public override void Destroy()
        {
            return;
        }

        public override bool Open(System.Object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }

            // Only when no tab is chosen yet: prefer ongoing appointments, then ready
            // appointments, then ongoing deposits, and fall back to ready appointments when all
            // three lists are empty. Later openings keep the last tab.
            if (_curPanel == EDepositPanel.invalid)
            {
                if (AppManager.Instance.MarketData.IngAppointmentInfo().Count > 0)
                {
                    OnIngAppointmentHandler();
                }
                else if (AppManager.Instance.MarketData.ReadyAppointmentInfo().Count > 0)
                {
                    OnReadyAppointmentHandler();
                }
                else if (AppManager.Instance.MarketData.IngDepositInfo().Count > 0)
                {
                    OnIngDepositHandler();
                }
                else
                {
                    OnReadyAppointmentHandler();
                }
            }

            // Sent on every successful opening, even when a tab was already chosen.
            HttpNetworkManager.Instance.SendGetNewGoodsInfoRequest(null);

            return true;
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            // Pairs each tab with its view content; OpenSubPanel looks these up by key, so Init
            // must run before any tab is opened.
            _subPanelDic.Add(EDepositPanel.ReadyAppointmentPanel, _cachedView.ReadyInformationGo);
            _subPanelDic.Add(EDepositPanel.IngAppointmentPanel, _cachedView.IngAppointment);
            _subPanelDic.Add(EDepositPanel.IngDepositPanel, _cachedView.IngDeposit);

            _cachedView.ReadyAppointmentButton.depositUiCtrl = this;
            _cachedView.IngAppointmentButton.depositUiCtrl = this;
            _cachedView.IngDepositButton.depositUiCtrl = this;

            _subButtonDic.Add(EDepositPanel.ReadyAppointmentPanel, _cachedView.ReadyAppointmentButton);
            _subButtonDic.Add(EDepositPanel.IngAppointmentPanel, _cachedView.IngAppointmentButton);
            _subButtonDic.Add(EDepositPanel.IngDepositPanel, _cachedView.IngDepositButton);

            _cachedView.uictrl = this;

            _uiTrans.parent = MarketManager.Instance.UITrans;

            return true;
        }

        private void OpenSubPanel(EDepositPanel panel)
        {
            // Re-selecting the tab already shown changes nothing, so button and panel state are
            // not toggled twice.
            if (_curPanel == panel)
            {
                //同一子面板 不用处理
                return;
            }

            // Turns off the old tab's highlight and content before showing the new one; skipped
            // while no tab is open yet, since invalid has no dictionary entry.
            if (_curPanel != EDepositPanel.invalid)
            {
                _subButtonDic[_curPanel].IsSelect = false;
                _subPanelDic[_curPanel].SetActive(false);
            }

            _subButtonDic[panel].IsSelect = true;
            _subPanelDic[panel].SetActive(true);

            _curPanel = panel;
            return;
        }

        /// <summary>
        /// Lays out the list top to bottom, adding a 40-unit date header whenever an entry's
        /// appointmentbegin date differs from the last header's, and a 70-unit row per entry.
        /// Example: three entries where the first two share a day give a header at 0, rows at -40
        /// and -110, a second header at -180 and the last row at -220.
        /// </summary>
        private void UpdateReadyAppointment()
        {
            List<NewGoodsInfo> newGoodsList = AppManager.Instance.MarketData.ReadyAppointmentInfo();
            DateTime tempDateTime = DateTime.Now;
            Vector3 nextPos = Vector3.zero;
            int dataNum = 0;

            // Hides every pooled row and header first, so leftovers from a longer earlier list
            // stay hidden; only the ones reused below are shown again.
            _readyNewGoodsList.SetActive(false);
            _readyNewGoodsDateList.SetActive(false);

            for (int i = 0; i < newGoodsList.Count; i++)
            {
                NewGoodsInfo data = newGoodsList[i];

                //日期和时间
                DateTime nextDateTime = CommonTools.getDateTime(data.appointmentbegin);
                // dataNum == 0 forces a header for the first entry regardless of the DateTime.Now
                // seed in tempDateTime; after that a header is added only when CompareDate reports
                // a date different from the last header's.
                if (dataNum == 0 || CommonTools.CompareDate(tempDateTime, nextDateTime) != 0)
                {
                    //建立时间模板
                    UICtrlItemReadyNewGoodsDate dateTimeItem = _readyNewGoodsDateList.GetItem(dataNum, _cachedView.ReadyInformationGo.transform, nextPos);
                    dateTimeItem.UpdateItem(string.Format("预约开始日期：{0}月{1}日", nextDateTime.Month, nextDateTime.Day), "联系电话", "确权价");                             
                    nextPos += Vector3.down*40;
                    dataNum++;

                    tempDateTime = nextDateTime;

                    dateTimeItem.UITrans.gameObject.SetActive(true);
                }

                //已建立相关内容
                UICtrlItemReadyNewGoods item = _readyNewGoodsList.GetItem(i, _cachedView.ReadyInformationGo.transform, nextPos);
                item.DepositData = data;

                nextPos += Vector3.down * 70;
                item.UITrans.gameObject.SetActive(true);
            }

            OnUpdateDepositInformationCount(_cachedView.ReadyOnlyBtn, newGoodsList.Count);
        }

        /// <summary>
        /// Same layout as UpdateReadyAppointment, but grouped by appointmentend and built in the
        /// ongoing-appointment container.
        /// </summary>
        private void UpdateIngAppointment()
        {
            List<NewGoodsInfo> newGoodsList = AppManager.Instance.MarketData.IngAppointmentInfo();
            DateTime tempDateTime = DateTime.Now;
            Vector3 nextPos = Vector3.zero;
            int dataNum = 0;

            _ingNewGoodsDateList.SetActive(false);
            _ingNewGoodsList.SetActive(false);
            for (int i = 0; i < newGoodsList.Count; i++)
            {
                NewGoodsInfo data = newGoodsList[i];

                //日期和时间
                DateTime nextDateTime = CommonTools.getDateTime(data.appointmentend);
                if (dataNum == 0 || CommonTools.CompareDate(tempDateTime, nextDateTime) != 0)
                {
                    //建立时间模板
                    UICtrlItemReadyNewGoodsDate dateTimeItem = _ingNewGoodsDateList.GetItem(dataNum, _cachedView.IngAppointment.transform, nextPos);
                    dateTimeItem.UpdateItem(string.Format("预约结束日期：{0}月{1}日", nextDateTime.Month, nextDateTime.Day), "联系电话", "确权价");
                    nextPos += Vector3.down * 40;
                    dataNum++;

                    tempDateTime = nextDateTime;

                    dateTimeItem.UITrans.gameObject.SetActive(true);
                }

                //已建立相关内容
                UICtrlItemReadyNewGoods item = _ingNewGoodsList.GetItem(i, _cachedView.IngAppointment.transform, nextPos);
                item.DepositData = data;

                nextPos += Vector3.down * 70;
                item.UITrans.gameObject.SetActive(true);
            }

            OnUpdateDepositInformationCount(_cachedView.IngBtn, newGoodsList.Count);
        }

        /// <summary>
        /// Same layout again, grouped by trusteeshipend and built in the ongoing-deposit container.
        /// </summary>
        private void UpdateIngDeposit()
        {
            List<NewGoodsInfo> newGoodsList = AppManager.Instance.MarketData.IngDepositInfo();
            DateTime tempDateTime = DateTime.Now;
            Vector3 nextPos = Vector3.zero;
            int dataNum = 0;

            _doneNewGoodsDateList.SetActive(false);
            _doneNewGoodsList.SetActive(false);
            for (int i = 0; i < newGoodsList.Count; i++)
            {
                NewGoodsInfo data = newGoodsList[i];

                //日期和时间
                DateTime nextDateTime = CommonTools.getDateTime(data.trusteeshipend);
                if (dataNum == 0 || CommonTools.CompareDate(tempDateTime, nextDateTime) != 0)
                {
                    //建立时间模板
                    UICtrlItemReadyNewGoodsDate dateTimeItem = _doneNewGoodsDateList.GetItem(dataNum, _cachedView.IngDeposit.transform, nextPos);
                    dateTimeItem.UpdateItem(string.Format("托管结束日期：{0}月{1}日", nextDateTime.Month, nextDateTime.Day), "联系电话", "确权价");
                    nextPos += Vector3.down * 40;
                    dataNum++;

                    tempDateTime = nextDateTime;

                    dateTimeItem.UITrans.gameObject.SetActive(true);
                }

                //已建立相关内容
                UICtrlItemReadyNewGoods item = _doneNewGoodsList.GetItem(i, _cachedView.IngDeposit.transform, nextPos);
                item.DepositData = data;

                nextPos += Vector3.down * 70;
                item.UITrans.gameObject.SetActive(true);
            }

            OnUpdateDepositInformationCount(_cachedView.DoneBtn, newGoodsList.Count);
        }

        //点击"即将预约/正在预约/正在托管" 按钮响应
        public void OnMainTagClick(EDepositPanel tag)
        {
            // Values other than the three tabs are ignored.
            switch (tag)
            {
                case EDepositPanel.ReadyAppointmentPanel:
                    OnReadyAppointmentHandler();
                    break;
                case EDepositPanel.IngAppointmentPanel:
                    OnIngAppointmentHandler();
                    break;
                case EDepositPanel.IngDepositPanel:
                    OnIngDepositHandler();
                    break;
            }
        }

        //即将预约
        public void OnReadyAppointmentHandler()
        {
            OpenSubPanel(EDepositPanel.ReadyAppointmentPanel);
            // Sent on every call, even when OpenSubPanel returns early because this tab is already
            // shown; the second argument is 1, 2 and 3 for the three tabs.
            StatisticsManager.Instance.SendStatiticsData(13, 1, 0);
        }

        //正在预约
        public void  OnIngAppointmentHandler()
        {
            OpenSubPanel(EDepositPanel.IngAppointmentPanel);
            StatisticsManager.Instance.SendStatiticsData(13, 2, 0);
        }

        //正在托管
        public void OnIngDepositHandler()
        {
            OpenSubPanel(EDepositPanel.IngDepositPanel);
            StatisticsManager.Instance.SendStatiticsData(13, 3, 0);
        }

        public void OnBuyNewGoodsInfoUpdate()
        {
            // Notifications that arrive before Init are dropped, since the views and dictionaries
            // are not set up yet.
            if (!_isInit)
            {
                return;
            }

            UpdateReadyAppointment();
            UpdateIngAppointment();
            UpdateIngDeposit();
        }

        /// <summary>
        /// 关闭按钮 响应
        /// </summary>
        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlDepositPanel>(false);
        }

        /// <summary>
        /// The Android back key behaves like a left swipe.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            // Closes only while the panel is open, so a swipe or back press on a closed panel does
            // nothing.
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }

        /// <summary>
        /// Chooses the caption by the label's object name; a label with any other name is left
        /// unchanged. Counts of 100 or more are capped, e.g. 42 shows as (42) and 150 as (99+).
        /// </summary>
        private void OnUpdateDepositInformationCount(UILabel label, int count)
        {
            if (!_isInit)
            {
                return;
            }

            switch (label.name)
            {
                case "ReadyOnlyLabel":
                    {
                        if (count < 100)
                            label.text = "即将预约(" + count.ToString() + ")";
                        else
                            label.text = "即将预约(99+)";
                    }
                    break;

                case "IngLabel":
                    {
                        if(count < 100)
                            label.text = "正在预约(" + count.ToString() + ")";
                        else
                            label.text = "正在预约(99+)";
                    }
                    break;

                case "DoneLabel":
                    {
                        if (count < 100)
                            label.text = "正在托管(" + count.ToString() + ")";
                        else
                            label.text = "正在托管(99+)";
                    }
                    break;
            }

        }
    } //end class UICtrlDepositPanel

} //end namespace E
