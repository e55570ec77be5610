/*
 * Shows the user's memos from UserData.MyMemoInfo, stacking pooled rows downward by each row's
 * height and recording each memo's row height by memo id. Opening resets the scroll, redraws from
 * locally held memos when UserManager.IsReturnMemolist is set, shows a spinning loading indicator
 * and requests the first page. The "OnUpdateMyMemoList" event redraws the list and swaps the
 * indicator for the empty marker when there are no memos. After a delete, "OnUpdateMemoMove"
 * springs the list down by DeleteHeight or resets it. The static Instance is set only in Init.
 */
using UnityEngine;
using System.Collections.Generic;
namespace E
{
    /// <summary>
    /// 我的备忘录   
    /// </summary>
    [UICtrlBase]
    public class UICtrlGetMyMemoPanel : UICtrlViewRelateBase<UIViewGetMyMemoPanel>
    {
        private static UICtrlGetMyMemoPanel _instance;
        private UIItemPool<UICtrlItemMyMemoList> _memoItemPool = new UIItemPool<UICtrlItemMyMemoList>();
        private int _memoId;
        private MemoPanelType _memoType;
        private int _deleteHeight;
        /// <summary>
        /// Maps memo id to row height; only the first height recorded for an id is kept, and
        /// entries are not removed here.
        /// </summary>
        Dictionary<int, int> dicHeight = new Dictionary<int, int>();

        private float timer;

        /// <summary>
        /// 接收到的备忘录那个Item的id
        /// </summary>
        public int MemoId
        {
            get { return _memoId; }
            set { _memoId = value; }
        }

        /// <summary>
        /// Memo添加和编辑界面的Type
        /// </summary>
        public MemoPanelType MemoType
        {
            get { return _memoType; }
            set { _memoType = value; }
        }
        /// <summary>
        /// 删除备忘录Item需要移动的距离
        /// </summary>
        public int DeleteHeight
        {
            get { return _deleteHeight; }
            set { _deleteHeight = value; }
        }

        public static UICtrlGetMyMemoPanel Instance
        {
            get { return _instance; }
        }

        public override void Awake()
        {
            AddListener("OnUpdateMyMemoList", OnUpdateMyMemoList);
            // The "OnUpdateNoMemo" event only refreshes the get-more state.
            AddListener("OnUpdateNoMemo", UpdateHasMore);
            AddListener("OnUpdateMemoMove", OnUpdateMemoMove);
            SetAnimInfoHomePageChildPageNew();
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            _uiTrans.parent = UserManager.Instance.UITrans;
            _cachedView.uictrl = this;
            // Instance stays null until this point, so callers must not use it before the panel is
            // initialised.
            _instance = this;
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
            _cachedView.ScrollView.ResetPosition();
            // The local redraw runs before the loading indicator is shown, so cached memos appear
            // at once when the return flag is set.
            OnUpdateLoaclMyMemoList();
            JiazaiTip();
            AppManager.Instance.UserData.SendGetStartMyMemoList();
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (_uiPanel == null || !_isOpen)
            {
                return;
            }

           if (_cachedView.jiazaiSprite.gameObject.activeSelf == true)
           {
                 // Turns 2 degrees about z on every frame, so the spin speed follows the frame
                 // rate; at 60 fps this is about 120 degrees per second.
                 _cachedView.jiazaiSprite.Rotate (new Vector3(0, 0, 2));
           }

        }
        /// <summary>
        ///删除更新
        /// </summary>
        public void OnUpdateMemoMove()
        {
            if (UserManager.Instance.ReturnMemoPanelType == ReturnMyMemoPanelType.Delete)
            {
                // Distance of the item root above -125. For example, y 275 gives 400; with a
                // DeleteHeight of 182, the root springs down to 93. If y is 0, the distance of 125
                // is under 182, so the scroll view resets instead.
                float height1 = _cachedView.ItemRoot.localPosition.y - -125;

                if (height1 > _deleteHeight)
                {
                    SpringPanel.Begin(_cachedView.ItemRoot.gameObject, _cachedView.ItemRoot.localPosition + Vector3.down * (float)_deleteHeight, 10);
                }
                else
                {
                    _cachedView.ScrollView.ResetPosition();
                }
            }


        }

        /// <summary>
        /// 加载更新
        /// </summary>
        public void OnUpdateMyMemoList()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            // Server-driven redraws start rows at y 0, whereas the local redraw below starts at
            // -80.
            Vector3 pos = new Vector3(0f, 0f, 0f);

            // Hides the loading indicator and shows the empty marker only when the list is empty.
            NoMemoTip();
            var memoList = AppManager.Instance.UserData.MyMemoInfo;       
           int index = 0;
            // All pooled rows are deactivated first; only indices below the memo count are fetched
            // and filled again.
            _memoItemPool.SetActive(false);
            for (; index < memoList.Count; index++)
            {
                UICtrlItemMyMemoList item = _memoItemPool.GetItem(index, _cachedView.ItemRoot, pos);
                item.Data = memoList[index];
                pos += Vector3.down * item.Height;
                if (!dicHeight.ContainsKey(item.memoId))
                {
                    dicHeight.Add(item.memoId, item.Height);
                }
            }
        }
        /// <summary>
        /// 新获得Memo更新
        /// </summary>
        public void OnUpdateLoaclMyMemoList()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            // The local redraw happens only while this flag is set; the return handler clears it.
            if (!UserManager.Instance.IsReturnMemolist)
            {
                return ;
            }
            var memoList = AppManager.Instance.UserData.MyMemoInfo;
            int index = 0;
            // Starts 80 units lower than the server-driven redraw.
            Vector3 pos = new Vector3(0f, -80f, 0f);
         
            _memoItemPool.SetActive(false);
            for (; index < memoList.Count; index++)
            {
                UICtrlItemMyMemoList item = _memoItemPool.GetItem(index, _cachedView.ItemRoot, pos);
                item.Data = memoList[index];
                pos += Vector3.down * item.Height;
                if (!dicHeight.ContainsKey(item.memoId))
                {
                    dicHeight.Add(item.memoId, item.Height);
                }
            }
            _cachedView.ScrollView.UpdatePosition();
        }

        /// <summary>
        /// 是否显示"暂无备忘录信息"
        /// </summary>
        public void NoMemoTip()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            var memoList = AppManager.Instance.UserData.MyMemoInfo;
            if (memoList.Count > 0)
            {
                _cachedView.NOMemoSprite.gameObject.SetActive(false);
                _cachedView.jiazaiSprite.gameObject.SetActive(false);
                _cachedView.jiazaiLabel.gameObject.SetActive(false);
            }
            else
            {
                _cachedView.jiazaiSprite.gameObject.SetActive(false);
                _cachedView.jiazaiLabel.gameObject.SetActive(false);
                _cachedView.NOMemoSprite.gameObject.SetActive(true);
            }
        }

        /// <summary>
        ///加载提示 
        /// </summary>
        public void JiazaiTip() 
        {
            _cachedView.jiazaiSprite.gameObject.SetActive(true);
            _cachedView.jiazaiLabel.gameObject.SetActive(true);
            
            _cachedView.NOMemoSprite.gameObject.SetActive(false);
        }

        /// <summary>
        /// 返回按钮点击事件
        /// </summary>
        public void OnReturnClickHandler()
        {
            // Clearing the flag makes the next Open skip the local redraw.
            UserManager.Instance.IsReturnMemolist = false;
            UserManager.Instance.ReturnUserInfoPanel();            
        }

        /// <summary>
        /// 添加备忘录
        /// </summary>
        public void OnAddMemoClickHandler()
        {
            if (!_isInit)
            {
                return;
            }
            // Recorded so the add/edit panel can read which mode it was opened in.
            _memoType = MemoPanelType.AddMemo;
            UserManager.Instance.OpenAddMemoPanel();           
        }

        public void OnMoreHandler()
        {
            AppManager.Instance.UserData.SendMoreGetMyMemoList(StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }
        /// <summary>
        /// 下拉刷新
        /// </summary>
        public void DragRefresh()
        {
            // Sends no request; it only springs the item root back to the origin.
            SpringPanel.Begin(_cachedView.ItemRoot.gameObject, new Vector3(0f, 0f, 0f), 10);
        }
   
        private void StopGetMoreLoad()
        {
            // A get-more reply that arrives before initialisation is ignored.
            if (!_isInit)
           {
               return;
            }
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }

        private void UpdateHasMore()
        {
            if (AppManager.Instance.UserData.MyMemoMore)//获取更多
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }
        public override void SwipeLeftEvent()
        {
            if (_isOpen) OnReturnClickHandler();
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
    }
}
