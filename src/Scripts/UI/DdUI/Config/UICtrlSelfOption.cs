/*
 * Hosts two tabs, holdings (UICtrlCangpin) and profit (UICtrlProfit), and switches between them.
 * ChangeOption closes the tab recorded in _curOption before opening the requested one. openSelf
 * remembers the tab the user last picked, so Open restores it. Swipe and Android-return listeners
 * are added in Open and removed in Close, and they forward to _curOpenPanel when it is set.
 * UICtrlProfit calls back into this class for its tab buttons.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlSelfOption : UICtrlViewRelateBase<UIViewSelfOption>
    {
        private ESelfOption _curOption;
        private static UICtrlSelfOption _instance;
        /// <summary>
        /// Receives forwarded swipe and return events; while it is null those events are not
        /// forwarded.
        /// </summary>
        public UICtrlBase _curOpenPanel;

        //打開菜單專用
        private bool openSelf = true;
        public UICtrlSelfOption()
        {
        }

        public static UICtrlSelfOption Instance
        {
            get
            {
                var instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlSelfOption>() : _instance;
                _instance = instance;
                return instance;
            }
        }

        public override void Awake()
        {
            base.Awake();
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // Added on every open and removed in Close, so each open and close stays paired. The
            // swipe-right command is routed to SwipeLeftEvent.
            AddListener(CommandEnum.SwipeRightEvent, SwipeLeftEvent);
            AddListener(CommandEnum.AndroidReturnEvent, AndroidReturnEvent);
            if (openSelf)
            {
                ChangeOption(ESelfOption.Cangpin);
            }
            else
            {
                ChangeOption(ESelfOption.GainLoss);
            }
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }

            // Closes the profit tab whichever tab is current.
            GUIFrontUIManager.Instance.CloseUI<UICtrlProfit>(false);

            RemoveListener(CommandEnum.SwipeRightEvent, SwipeLeftEvent);
            RemoveListener(CommandEnum.AndroidReturnEvent, AndroidReturnEvent);

            return true;
        }

        //打開添加持倉界面
        public void OpenSearchGoodsPanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlSelfGoodsProfit>();
        }

        //打開買賣記錄界面
        public void OpengoodsDealInfopanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlGoodsProfitChangeInfo>();
        }

        public void OpenGoodsProfitPanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlGoodsProfitIndex>();
        }

        public void OpenDzpProfitPanel()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlDzpProfitIndex>();
        }

        public void OnCangpingButtonClick()
        {
            ChangeOption(ESelfOption.Cangpin);

            // Remembered so the next Open comes back to holdings.
            openSelf = true;
        }

        /// <summary>
        /// 隐藏盈亏面板顶部长图
        /// </summary>
        public void OnTitleBgHide()
        {
            _cachedView.titleBg.SetActive(false);
        }

        /// <summary>
        /// 显示盈亏面板顶部长图
        /// </summary>
        public void OnTitleBgShow()
        {
            _cachedView.titleBg.SetActive(true);
        }
        public void OnGainLossButtonClick()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SelfProfit);

            // The statistic above is sent on every click. The tab changes only for a logged-in
            // user; otherwise an unlogin tip is shown and openSelf keeps its value.
            if (AppManager.Instance.UserData.IsLogin)
            {
                OnTitleBgHide();
                ChangeOption(ESelfOption.GainLoss);
                openSelf = false;
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        /// <summary>
        /// There is no check against the current tab, so picking the same tab again closes and
        /// reopens it.
        /// </summary>
        private void ChangeOption(ESelfOption option)
        {
            switch (_curOption)
            {
                case ESelfOption.Cangpin:
                    GUIManager.Instance.CloseUI<UICtrlCangpin>(false);
                    break;
                case ESelfOption.GainLoss:
                    GUIFrontUIManager.Instance.CloseUI<UICtrlProfit>(false);
                    break;
            }
            
            switch (option)
            {
                case ESelfOption.Cangpin:
                    UICtrlCangpin cangpinCtrl = GUIManager.Instance.OpenUI<UICtrlCangpin>(null, false);
                    // Holdings opens through GUIManager and is reparented under this UI's
                    // transform; profit opens through GUIFrontUIManager.
                    cangpinCtrl.UITrans.parent = UITrans;
                    break;
                case ESelfOption.GainLoss:
                    GUIFrontUIManager.Instance.OpenUI<UICtrlProfit>();
                    break;
            }
            // Recorded last, so the next call closes the right panel.
            _curOption = option;
        }

        public override void SwipeLeftEvent()
        {
            if (_curOpenPanel != null)
                _curOpenPanel.SwipeLeftEvent();
        }
        public void OnRefreshPanel()
        {
            AppManager.Instance.UserData.UpdateSelfOptionMarketInfo();
        }
        public override void AndroidReturnEvent()
        {
            if (_curOpenPanel != null)
                _curOpenPanel.AndroidReturnEvent();

            // Runs after any forwarding, on every return event.
            ShareManager.Instance.AndroidHomePress();
        }
    }
}
