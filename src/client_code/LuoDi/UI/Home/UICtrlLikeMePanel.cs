/*
 * Shows the people who liked the current user as a pooled, vertically stacked scroll list with
 * pull-to-refresh and pull-for-more. Open empties the cached list, redraws it, asks UserData for
 * the newest entries and shows a loading tip. The "OnUpdateLikeMeInfoList" event then redraws from
 * UserData.LikeMeInfo and closes the tip. Drag gestures start UserData requests whose callbacks
 * end the scroll view's loading state. UpdateHasMore keeps get-more dragging enabled only while
 * UserData.LikeMeMore is true.
 */
using System.Collections.Generic;
using UnityEngine;
namespace E
{
    [UICtrlBase]
    public class UICtrlLikeMePanel : UICtrlViewRelateBase<UIViewLikeMePanel>
    {
        /// <summary>
        /// True only between Open and the first redraw, so the redraw run inside Open leaves the
        /// loading tip alone and the next redraw closes it.
        /// </summary>
        bool IsJiaZai = false;
        #region Awake
        public UICtrlLikeMePanel()
        {
        }

        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();
            AddListener("OnUpdateLikeMeInfoList", OnUpdateLikeMeInfoList);
        }
        #endregion
        #region Init
        public override bool Init()
        {
            if (!base.Init())
                return false;

            _cachedView.uictrl = this;
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }

        UIItemPool<UICtrlItemLikeMeInfo> _dongtaiItemPool = new UIItemPool<UICtrlItemLikeMeInfo>();

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            IsJiaZai = true;
            // Clearing before the first redraw keeps rows from an earlier visit off screen while
            // the new request is pending.
            clear();
            OnUpdateLikeMeInfoList();
            AppManager.Instance.UserData.SendGetNewLikeMeInfo();
            _cachedView.ScrollView.ResetPosition();
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            return true;
        }
        //动态为空 不能拖动了
        void Nomove()
        {
            // Takes the last child under the panel's second child and subtracts the height of that
            // child's first UISprite from its local y to get its lower edge. Scrolling is turned
            // off when that edge is at or above -1130; for example, y -900 with height 200 gives
            // -1100, so scrolling is disabled.
            var count = _uiTrans.GetChild(1).childCount;
            if (_uiTrans.GetChild(1).childCount <= 0)
                return;
            Transform go1 = _uiTrans.GetChild(1).GetChild(count - 1);
            if (go1.childCount <= 0)
                return;
            var pos = go1.localPosition.y - go1.GetChild(0).GetComponent<UISprite>().height;
            if (pos >= -1130)
            {
                this._cachedView.ScrollView.enabled = false;
            }
            else
            {
                this._cachedView.ScrollView.enabled = true;
            }
        }

        void OnUpdateLikeMeInfoList()
        {
            if (!_isInit)
                return;
            //关闭加载提示
            if (!IsJiaZai)
            {
                GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
            }
            IsJiaZai = false;
            // The drag indicator stays hidden for an empty list and is shown again below once at
            // least one entry exists.
            this._cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            List<ELikeInfo> items = AppManager.Instance.UserData.LikeMeInfo;
            int count = 0;
            Vector3 pos = Vector3.zero;
            _dongtaiItemPool.SetActive(false);
            // Runs to the larger of pool size and entry count, so every pooled row is visited.
            // Rows past the data get null Data and do not advance the offset. Example: 3 entries
            // of heights 100, 120 and 80 with 5 pooled rows are placed at y 0, -100 and -220, and
            // the two spare rows are requested at -300.
            for (; count < _dongtaiItemPool.Count || count < items.Count; ++count)
            {
                UICtrlItemLikeMeInfo item = _dongtaiItemPool.GetItem(count, _cachedView.ItemRoot, pos);
                if (count < items.Count)
                {
                    item.Data = items[count];
                    pos += Vector3.down * item.Height;
                }
                else
                {
                    item.Data = null;
                }
            }
            if (items.Count > 0)
            {
                this._cachedView.ScrollView.DragToRefresh.gameObject.SetActive(true);
            }
            // UpdatePosition runs after the rows are laid out, and Nomove runs last because it
            // reads the final child positions.
            UpdateHasMore();
            _cachedView.ScrollView.UpdatePosition();
            Nomove();
        }
        /// <summary>
        /// Empties the list object returned by UserData.LikeMeInfo, so a redraw shows no rows until
        /// new data fills it.
        /// </summary>
        public void clear()
        {
            List<ELikeInfo> items = AppManager.Instance.UserData.LikeMeInfo;
            items.Clear();
        }
        #endregion

        #region CallBack
        void UpdateHasMore()
        {
            if (AppManager.Instance.UserData.LikeMeMore)
                _cachedView.ScrollView.CanDragToGetMore = true;
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }
        public void OnMoreHandler()
        {
            AppManager.Instance.UserData.SendGetMoreLikeMeInfo(StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }
        public void DragRefresh()
        {
            AppManager.Instance.UserData.SendGetNewLikeMeInfo(StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_GetMoreLikeMe");
        }

        void StopRefreshLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }
        /// <summary>
        /// Passed to the get-more request, this also rechecks LikeMeMore, because the reply may
        /// have changed whether more entries remain.
        /// </summary>
        void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }
        #endregion
        #region OnClick

        /// <summary>
        /// Also closes the loading tip, which may still be open if no reply arrived after Open.
        /// </summary>
        public void OnReturnHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this, false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
        }
        #endregion

        /// <summary>
        /// The Android back key acts like a left swipe, which closes the panel only while it is
        /// open.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (this._isOpen)
                OnReturnHandler();
        }
    }
}
