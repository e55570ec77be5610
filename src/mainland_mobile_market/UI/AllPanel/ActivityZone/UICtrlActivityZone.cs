/*
 * Shows a list of activity entries as pooled item views stacked down the view root, and runs a
 * small market menu whose options need a logged-in user. Awake subscribes to the
 * "UpdateMyEpinahongActivity" event and Destroy unsubscribes it. Each time that event fires,
 * OnUpdateDallanorActivity rebuilds the list from AppManager.Instance.MarketData.DallaNorActivity.
 * Open sends a data request and draws the current list straight away. The return button, Android
 * back and swipe-left all close the panel through GUIFrontUIManager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBase()]
    public class UICtrlDallanorActivity : UICtrlViewRelateBase<UIViewDallanorActivity>
    {
        public UICtrlDallanorActivity()
        {
        }

        /// <summary>
        /// Items are requested from this pool by list index on each refresh, and Update is passed
        /// to the pool only while it holds items.
        /// </summary>
        private UIItemPool<UICtrlItemActivityZone> _itemPools = new UIItemPool<UICtrlItemActivityZone>();

        public override void Awake()
        {
            base.Awake();
            // The listener lives from Awake until Destroy, so list refreshes can arrive whenever
            // the controller exists, not only while it is open.
            AddListener("UpdateMyEpinahongActivity", OnUpdateDallanorActivity);
        }

        public override void Destroy()
        {
            RemoveListener("UpdateMyEpinahongActivity", OnUpdateDallanorActivity);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            // Put on the cached view only after base.Init succeeds, because a failed init returns
            // early and leaves the view untouched.
            _cachedView.uictrl = this;

            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // Asks for activity data with argument 1, then draws whatever list MarketData holds at
            // this moment. The list is drawn again whenever the update event fires.
            HttpNetworkManager.Instance.SendGetDallanorActivity(1);
            OnUpdateDallanorActivity();
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (_itemPools.Count > 0)
            {
                _itemPools.Update();
            }
        }

        public void OnUpdateDallanorActivity()
        {
            // Events raised before Init or while the panel is closed are ignored, so no items are
            // laid out for a hidden view.
            if (!_isInit || !_isOpen)
            {
                return;
            }

            // Each entry sits 320 units below the one before it: entry 0 at y 0, entry 1 at y
            // -320, entry 2 at y -640.
            Vector3 nextPos = Vector3.zero;
            List<DallanorActivity> list = AppManager.Instance.MarketData.DallaNorActivity;
            for (int i = 0; i < list.Count; i++)
            {
                UICtrlItemActivityZone item = _itemPools.GetItem(i, _cachedView.root, nextPos);
                nextPos += Vector3.down * 320;
                item.Data = list[i];
            }
        }

        public void OnReturnClick()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlDallanorActivity>(false);
        }


        public void OnClickMarket()
        {
            // Opens the market menu. Every menu option below hides it again before doing anything
            // else.
            _cachedView.marketstate.SetActive(true);
        }

        public void OnClickHongbiDetail()
        {
            _cachedView.marketstate.SetActive(false);
            // Each of the three menu actions checks login the same way and shows the Unlogin tip
            // when the user is not logged in.
            if (AppManager.Instance.UserData.IsLogin)
            {
                UserManager.Instance.OpenMyCoinDetailPanel();
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        public void OnClickHongbiRule()
        {
            _cachedView.marketstate.SetActive(false);
            if (AppManager.Instance.UserData.IsLogin)
            {
                // The rule page address is AppManager.Instance.GameIP followed by a fixed path.
                UniWebViewManager.Instance.OpenUrl(AppManager.Instance.GameIP + "/mobile/red_coin_rule.jsp");
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        public void OnClickExchangeMarket()
        {
            _cachedView.marketstate.SetActive(false);
            if (AppManager.Instance.UserData.IsLogin)
            {
                UserManager.Instance.OpenMyCoinPanel();
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        public void OnClickHidMarket()
        {
            _cachedView.marketstate.SetActive(false);
        }

        public override void AndroidReturnEvent()
        {
            // Android back goes through the swipe-left handler, so both use the same init/open
            // guard before closing.
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }

            OnReturnClick();
        }
    }
}
