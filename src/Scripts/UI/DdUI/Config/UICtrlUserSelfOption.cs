/*
 * Shows another user's watchlist, identified by UserManager.Instance.OtherUserid, as pooled rows.
 * Open draws from whatever AppManager.Instance.OtherUserData holds now, then asks it to update.
 * The OnGoodsInfoChange listener added in Awake redraws whenever that command fires. Android
 * return and swipe both lead back, but only while the panel is open.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlUserSelfOption : UICtrlViewRelateBase<UIViewUserSelfOption>
    {
        public UIItemPool<UICtrlItemSelfOption> _itemListPool = new UIItemPool<UICtrlItemSelfOption>();

        private static UICtrlUserSelfOption _instance;
        private float _lastUpdateTime;


        public UICtrlUserSelfOption()
        {
        }

        public static UICtrlUserSelfOption Instance
        {
            get
            {
                var instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlUserSelfOption>() : _instance;
                _instance = instance;
                return instance;
            }
        }

        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();
            // Added once in Awake, so redraws can be requested before the panel opens; the init
            // check in the handler skips them.
            AddListener(CommandEnum.OnGoodsInfoChange, OnSelfOptionGoodsUpdate);
        }



        public override void Destroy()
        {
            base.Destroy();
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

            OnSelfOptionGoodsUpdate();
            OnRefreshPanel();

            return true;
        }
        private void UpdateCangpinItem()
        {
            // All pooled rows are switched off, then rows 0 to Count-1 are reused and switched on
            // 116 units apart (row 2 at y = -232).
            _itemListPool.SetActive(false);
            List<GoodsMarketInfo> infoList = AppManager.Instance.OtherUserData.GetUserOptionGoodsMarketInfo(UserManager.Instance.OtherUserid);
            for (int i = 0; i < infoList.Count; ++i)
            {

                UICtrlItemSelfOption item = _itemListPool.GetItem(i, _cachedView.SelfOptionRoot, new Vector3(0,-i*116f));
                item.Data = infoList[i];
                item.UITrans.gameObject.SetActive(true);

            }
        }
        private void OnSelfOptionGoodsUpdate()
        {
            if (!_isInit)
            {
                return;
            }
            UpdateCangpinItem();
        }
        public void OnRefreshPanel()
        {
            AppManager.Instance.OtherUserData.UpdateUserSelfOptionGoodsMarketInfo(UserManager.Instance.OtherUserid);
        }
        public override void OnReturnEvent()
        {
            base.OnReturnEvent();
        }
        public override void AndroidReturnEvent()
        {
            // Takes the same path as a swipe, so it also does nothing while closed.
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
                OnReturnEvent();
        }
    }
}
