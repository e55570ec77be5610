/*
 * Shows PopularTopicInfo entries from TopicData.TopicList in a list of at most ten reused
 * controls. Open and Close reset the positions, and Open requests the newest topics; the
 * "OnUpdatePopularTopicInfo" event then runs OnUpdateList to fill the controls. Each frame, Update
 * runs OnMoveUpdate, which moves a control between the ends of _ItemPool as the user scrolls. The
 * field pos tracks the slot below the last control. IsUnUp and IsUnDown mark a pending refresh or
 * load-more, while upState and downState guard single moves. The pull handlers set these flags
 * before requesting, so the next OnUpdateList knows whether to restart at the first topic.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute]
    /// <summary>
    /// 实时话题面板
    /// </summary>
    public class UICtrlTopicInformationPanel : UICtrlViewRelateBase<UIViewTopicInformationPanel>
    {
        //ui全局静态调用
        private static UICtrlTopicInformationPanel _instance;
        public static UICtrlTopicInformationPanel Instance
        {
            get
            {
                var instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlTopicInformationPanel>() : _instance;
                _instance = instance;
                return instance;
            }
        }
        public bool ismainTopic;
        public override void Awake()
        {
            base.Awake();
            // OnUpdateList ignores this event unless the panel is initialised and open.
            AddListener("OnUpdatePopularTopicInfo", OnUpdateList);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // RefurbishPos also resets the scroll view, so the call just before it is repeated.
            _cachedView.ScrollView.ResetPosition();
            RefurbishPos();
            AppManager.Instance.TopicData.SendGetNewestTopicsRequest();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            RefurbishPos();
            return true;
        }
        /// <summary>
        /// Puts the first control at the origin, clears every control's data and sets both pending
        /// flags, so the next update refills from the first topic.
        /// </summary>
        public void RefurbishPos()
        {
            // While these are set, OnMoveUpdate does not move controls; OnUpdateList clears them.
            IsUnUp = true;
            IsUnDown = true;
            pos = UnityEngine.Vector3.zero;
            if (_ItemPool.Count > 0)
            {
                _ItemPool.GetItem(0).UITrans.localPosition = pos;
            }

            _cachedView.ScrollView.ResetPosition();

            for (int i = 0; i < _ItemPool.Count; i++)
            {
                UICtrlItemTopicList ict = _ItemPool.GetItem(i);
                ict.Data = null;
            }
        }
        private bool IsUnDown = false;
        private bool IsUnUp = false;
        private UIItemPool<UICtrlItemTopicList> _ItemPool = new UIItemPool<UICtrlItemTopicList>();
        public List<PopularTopicInfo> itemlist = new List<PopularTopicInfo>();

        /// <summary>
        /// Y of the next free slot below the last control: MoveDown places a control there and
        /// lowers it by that control's height, while MoveUp raises it by one height.
        /// </summary>
        UnityEngine.Vector3 pos = UnityEngine.Vector3.zero;

        public override void Update()
        {
            base.Update();
           
            if (!_isInit || !_isOpen)
            {
                return;
            }
            OnMoveUpdate();
        }
        /// <summary>
        /// Guards against re-entering a move. When MoveDown reaches the last topic and TopicData
        /// has no more, downState stays set until StopGetMoreLoad clears it.
        /// </summary>
        bool upState = false;
        bool downState = false;
        /// <summary>
        /// 实现循环表功能
        /// </summary>
        public void OnMoveUpdate()
        {
            // Needs at least three controls before recycling.
            if (_ItemPool.Count < 3)
            {
                return;
            }
            // Example: scroll y 600 with the first control at y -50 gives 550, which is above 500,
            // so the top control moves to the bottom unless a load-more is pending.
            float posY = _cachedView.ScrollView.transform.localPosition.y + _ItemPool.GetUnItem(0).UITrans.localPosition.y;
            if (posY > 500)
            {
                if (IsUnDown) return;
                MoveDown();
            }
            // Example: scroll y 100 with the second control at y -450 gives 100 - 450 + 300 = -50,
            // which is below 0, so MoveUp runs unless a refresh is pending.
            posY = _cachedView.ScrollView.transform.localPosition.y + _ItemPool.GetUnItem(1).UITrans.localPosition.y +300;
            if (posY < 0)
            {
                if (IsUnUp) return;
                MoveUp();
            }


        }
        /// <summary>
        /// Moves the bottom control to the front of the pool, places it one height above the top
        /// control and gives it the topic just before the top control's topic.
        /// </summary>
        private void MoveUp()
        {

            if (upState || itemlist.Count == 0 || _ItemPool.GetUnItem(0).Data == null)
            {
                return;
            }
            upState = true;
            UICtrlItemTopicList itemVDongtai = _ItemPool.GetUnItem(_ItemPool.Count - 1);//底部的item
            UICtrlItemTopicList itemU = _ItemPool.GetUnItem(0);//顶部的item;
            // An index of 0 or below covers both the first topic and a topic that is no longer in
            // the list.
            if (itemlist.IndexOf(itemU.Data) <= 0)
            {
                //没有上一个了
                upState = false;
                return;
            }
            _ItemPool.Remove(itemVDongtai);
            _ItemPool.Insert(0, itemVDongtai);
            // The bottom slot is now free, so pos rises by the moved control's height.
            pos += UnityEngine.Vector3.up * itemVDongtai.Height;
            try
            {
                itemVDongtai.Clear();//数据清理，防止数据未赋值时上下调换次序
                itemVDongtai.Data = itemlist[itemlist.IndexOf(itemU.Data) - 1];
            }
            catch
            {
                return;
            }
            itemVDongtai.UITrans.localPosition = new UnityEngine.Vector3(0, itemU.UITrans.localPosition.y + itemVDongtai.Height);

            _cachedView.ScrollView.mCalculatedBounds = false;
            upState = false;
            downState = false;
        }
        /// <summary>
        /// Moves the top control to the end of the pool and gives it the topic after the last
        /// control's topic, placing it at pos.
        /// </summary>
        private void MoveDown()
        {
            if (downState || itemlist.Count == 0)
            {
                return;
            }
            downState = true;
            UICtrlItemTopicList itemU = _ItemPool.GetUnItem(0);//第一个
            UICtrlItemTopicList itemVDongtai = _ItemPool.GetItem(_ItemPool.Count - 1);//最后一个

            // At the last topic with more to load, downState is cleared so the move can retry once
            // new data arrives; with nothing more, it stays set.
            if (itemVDongtai.Data == null || itemlist.IndexOf(itemVDongtai.Data) == itemlist.Count - 1)
            {
                if (AppManager.Instance.TopicData.HasMore)
                {
                    downState = false;
                    return;
                }
                return;
            }

            _ItemPool.Remove(itemU);
            _ItemPool.Add(itemU);
            try
            {
                itemU.Clear();//数据清理，防止数据未赋值时上下调换次序
                itemU.Data = itemlist[itemlist.IndexOf(itemVDongtai.Data) + 1];
            }
            catch
            {
                return;
            }


            itemU.UITrans.localPosition = pos;
            pos += UnityEngine.Vector3.down * itemU.Height;
            _cachedView.ScrollView.mCalculatedBounds = false;
            downState = false;
        }

        /// <summary>
        /// Refills up to ten controls from TopicData.TopicList, stacking them downward from pos.
        /// </summary>
        private void OnUpdateList()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            if (_ItemPool.Count > 0)
            {
                // Starts stacking at the first control's current position.
                pos = _ItemPool.GetItem(0).UITrans.localPosition;
            }
            _ItemPool.SetActive(false);
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);//刷新提示

            itemlist = AppManager.Instance.TopicData.TopicList;//话题的
            int startIndex = 0;

            // Keeps the topic shown by the top control at the top after an update; the loop stops
            // at the first id match.
            if (_ItemPool.Count > 0 && _ItemPool.GetUnItem(0).Data != null)
            {
                foreach (var item in itemlist)
                {
                    if (item.id == _ItemPool.GetItem(0).Data.id)
                    {
                        startIndex = itemlist.IndexOf(item);
                        break;
                    }
                }
            }
            // After a refresh or reopen, filling restarts at the first topic at the origin.
            if (IsUnUp)
            {
                startIndex = 0;
                pos = UnityEngine.Vector3.zero;
            }
            // Example: 25 topics with the top control showing index 5 fills indexes 5 to 14; if
            // only 4 controls exist, 6 new ones are created.
            for (int i = 0; startIndex < itemlist.Count && i < 10; i++, startIndex++)
            {
                if (i < _ItemPool.Count)
                {
                    UICtrlItemTopicList ict = new UICtrlItemTopicList();
                    if (IsUnUp)
                    {
                        // In this branch startIndex equals i, so itemlist[i] is the same topic.
                        ict = _ItemPool.GetItem(i);
                        ict.Data = itemlist[i];
                        ict.Index = i;
                        ict.UITrans.localPosition = pos;
                        pos += UnityEngine.Vector3.down * ict.Height;
                    }
                    else
                    {
                        ict = _ItemPool.GetItem(i);
                        if (ict.Data == null)
                        {
                            ict.Data = itemlist[startIndex];
                            ict.Index = startIndex;
                            ict.UITrans.localPosition = pos;
                            pos += UnityEngine.Vector3.down * ict.Height;
                        }
                        else
                        {
                            ict.Index = startIndex;
                            ict.Data = itemlist[startIndex];
                            ict.UITrans.localPosition = pos;
                            pos += UnityEngine.Vector3.down * ict.Height;
                        }
                        ict.Visible = true;
                    }
                }
                else
                {
                    // New controls are built with Init at pos and added to _ItemPool.
                    UICtrlItemTopicList ict = new UICtrlItemTopicList();

                    ict.Init(_cachedView.ItemRoot, pos);
                    PopularTopicInfo dItem = itemlist[startIndex];
                    ict.Data = dItem;
                    pos += UnityEngine.Vector3.down * ict.Height;
                    _ItemPool.Add(ict);
                }
            }

            UpdateHasMore();
            // Clearing both flags re-enables recycling in OnMoveUpdate.
            IsUnUp = false;
            IsUnDown = false;
        }

        private void UpdateHasMore()
        {
            bool hasMore = AppManager.Instance.TopicData.HasMore;
            if (hasMore)
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        //刷新事件
        #region

        /// <summary>
        /// 加载更多响应事件
        /// </summary>
        public void OnMoreHandler()
        {
            // Marks a load-more as pending so scrolling stops moving controls until data arrives;
            // pos restarts at the first control, so OnUpdateList stacks again from the top.
            IsUnDown = true;
            IsUnUp = false;
            if (_ItemPool.Count > 0)
            {
                pos = _ItemPool.GetItem(0).UITrans.localPosition;
            }
            AppManager.Instance.TopicData.SendGetMoreTopicsRequest(StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        //下拉刷新响应事件
        public void DragRefresh()
        {
            // Marks a refresh so OnUpdateList restarts at the first topic and at the origin.
            IsUnUp = true;
            AppManager.Instance.TopicData.SendGetNewestTopicsRequest(StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_topicinformation");
        }

        void StopRefreshLoad()
        {
            // Puts pos back at the origin and ends the scroll view's refresh state.
            pos = UnityEngine.Vector3.zero;
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            // Clearing downState lets MoveDown go on after it stopped at the end of the list.
            downState = false;
            UpdateHasMore();
        }

        #endregion

        /// <summary>
        /// 返回
        /// </summary>
        #region ui事件响应

        public void OnReturnHandler()
        {
            UICtrlSpecialTopicPanel.Instance.dragEffect = true;
            // Sets dragEffect on the special-topic panel, then closes this panel.
            GUIFrontUIManager.Instance.CloseUI<UICtrlTopicInformationPanel>(false);
        }
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnHandler();
            }

        }
        public override void AndroidReturnEvent()
        {
            // The Android back key takes the same path as a swipe.
            SwipeLeftEvent();
        }
        #endregion

    }
}
