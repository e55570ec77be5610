/*
 * Shows a scrolling list of messages for one notice, rebuilt from the user data's message list
 * each time the "OnUpdateMyMessageList" event fires. Callers set the image URL, notice id and
 * title through write-only properties: Open copies the title into the view, and later requests use
 * the id. Open shows the loading tip and hides the pooled items. The update handler closes the
 * tip, rebuilds the items upward, updates the more-data state, scrolls to the bottom once while
 * IsBottom is set, and turns scrolling off for short content. The scroll view's refresh gesture
 * requests more messages, and StopRefreshLoad ends its loading states when the reply callback
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlGetMyMessagepanel : UICtrlViewRelateBase<UIViewGetMyMessagepanel>
    {

        #region Fields

        private static UICtrlGetMyMessagepanel  _instance;

        /// <summary>
        /// Pooled item controllers reused across rebuilds; pooled items beyond the current message
        /// count are kept but given null data.
        /// </summary>
        UIItemPool<UICtrlItemMyMessageList> _dongtaiItemPool = new UIItemPool<UICtrlItemMyMessageList>();

        private string _imgurl;
        /// <summary>
        /// Starts true. The next rebuild scrolls to the bottom once and then clears it.
        /// </summary>
        public bool IsBottom = true;
        public bool refreshResvers;

        private int _noticeId;

        private string _titlename;
        #endregion

        #region UICtrlBase overrides

        public static UICtrlGetMyMessagepanel Instance
        {
            // Fetches the panel from the GUI manager on first access and caches it; later accesses
            // return the cached reference.
            get { return _instance == null ? _instance = GUIManager.Instance.GetUI<UICtrlGetMyMessagepanel>() : _instance; }
        }

        public string ImgUrl
        {
            set
            {
                _imgurl = value;
            }
        }

        public int  NoticeId
        {
            set
            {
                _noticeId = value;
            }
        }

        public string TitleName
        {
            set
            {
                _titlename = value;
            }
        }

        public override void Awake()
        {
            AddListener("OnUpdateMyMessageList", OnUpdateMyMessageList);
        }

        public override bool Init()
        {
            if (!base.Init())
                return false;
            _cachedView.uictrl = this;
            // The refresh gesture is wired to OnMoreHandler, so pulling loads more messages
            // instead of calling DragRefresh.
            _cachedView.ScrollView.RefreshAction = OnMoreHandler;
            return true;
        }

        public override bool  Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;

            _cachedView.titleName.text = _titlename;
            // The loading tip stays up until OnUpdateMyMessageList closes it.
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            // Hides every pooled item so entries from an earlier notice are not seen before the
            // new list is drawn.
            _dongtaiItemPool.SetActive(false);

            return true;
        }

        /// <summary>
        /// Measures the last child under the panel's second child: its y position plus the height
        /// of the sprite on that child's second child. A total of 1130 or less disables the scroll
        /// view and hides the refresh widget; a larger total re-enables the scroll view. The method
        /// returns early when the container has at most one child, or the last child has at most
        /// one child.
        /// </summary>
        private void Nomove()
        {
            int count = this._uiTrans.GetChild(1).childCount;

            if (this._uiTrans.GetChild(1).childCount <= 1)
                return;

            Transform trans = this._uiTrans.GetChild(1).GetChild(count - 1);

            if (trans.childCount <= 1)
                return;

            float pos = trans.localPosition.y + trans.GetChild(1).GetComponent<UISprite>().height;

            if (pos <= 1130f)
            {
                _cachedView.ScrollView.enabled = false;
                _cachedView.refresh.gameObject.SetActive(false);
            }
            else
            {
                _cachedView.ScrollView.enabled = true;
            }
        }

        private void OnUpdateMyMessageList()
        {
            // Ignores events that arrive before the view is initialised.
            if (!_isInit)
                return;
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
            // Drag-to-refresh stays hidden unless at least one message is placed.
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            List<EMyMessageInfo> messagelist = AppManager.Instance.UserData.MyMessageInfo;
            int i = 0;
            // Items are laid out upward from (330, 15). Each placed item moves the next slot up by
            // its own height plus 110; for example, two items of height 90 sit at y 15 and y 215.
            Vector3 itemPos = new Vector3(330f, 15f, 0f);
            _dongtaiItemPool.SetActive(false);
            // Loops to the larger of the pool size and the message count, so surplus pooled items
            // get null data.
            for (; i < _dongtaiItemPool.Count || i < messagelist.Count; i++)
            {
                UICtrlItemMyMessageList item = _dongtaiItemPool.GetItem(i, _cachedView.ItemRoot, itemPos);
                if (i < messagelist.Count)
                {
                    item.IsGetComment = true;
                    // Each message is stamped with the panel's image URL before it is handed to
                    // its item.
                    messagelist[i].imgurl = _imgurl;
                    item.Data = messagelist[i];
                    itemPos += Vector3.up * item.Height;
                    itemPos += Vector3.up * 110;
                    _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(true);
                }
                else
                {
                    item.Data = null;
                }
            }
            // These run after all items are placed. Nomove runs last because it measures the final
            // layout.
            UpdateHasMore();
            MyMessageButtom();
            Nomove();
        }

        public void MyMessageButtom()
        {
            if (IsBottom)
            {
                // The scroll to the bottom is deferred through the job scheduler by frame instead
                // of running at once. SetDragAmount is called first without and then with its last
                // flag set.
                JobScheduler.AddJob(() =>
                {
                    _cachedView.ScrollView.SetDragAmount(0.5f, 1f, false);
                    _cachedView.ScrollView.SetDragAmount(0.5f, 1f, true);
                }, JobScheduler.EJobIntervalType.ByFrame, -1, 1);
                // Cleared at once, so later rebuilds do not scroll to the bottom again until
                // IsBottom is set back to true.
                IsBottom = false;
            }
        }

        /// <summary>
        /// When the user data reports no more messages, getting more is turned off and the refresh
        /// control shows its no-more state. When more exist, nothing changes, so this method never
        /// turns CanDragToGetMore back on.
        /// </summary>
        void UpdateHasMore()
        {
            if (AppManager.Instance.UserData.MyMessageMore)
            {
                return;
            }
            _cachedView.ScrollView.CanDragToGetMore = false;
            _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
        }

        public void OnMoreHandler()
        {
            this.refreshResvers = true;
            // StopRefreshLoad is passed as the callback that ends the loading state.
            AppManager.Instance.UserData.SendGetMoreMyMessageInfo(_noticeId, StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        public void DragRefresh()
        {
            // Reloads messages for the current notice id and puts the refresh control into its
            // refreshing state. Init does not wire this method to the scroll view.
            AppManager.Instance.UserData.SendGetMyMessage(_noticeId, StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_MyMessageInfo");
        }

        void StopRefreshLoad()
        {
            if (!_isInit)
                return;
            // Ends the get-more-from-top state, checks for more data, then ends the refresh state.
            // Skipped if the panel is not initialised.
            _cachedView.ScrollView.CallBackFromTopAfterRecvGetMoreData();
            UpdateHasMore();
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        void StopGetMoreLoad()
        {
            if (!_isInit)
                return;
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }
        public void OnReturnHandler()
        {
            // Requests the news list before closing, then also closes the loading tip in case it
            // is still showing.
            HttpNetworkManager.Instance.SendGetMyNewsList();
            GUIFrontUIManager.Instance.CloseUI(this);
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
        }
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
                OnReturnHandler();
        }
        #endregion
    }
}
