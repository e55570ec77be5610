/*
 * Shows the sub-topics of one parent topic as a vertical list. Open hides the pooled rows and asks
 * TopicData for the custom topics of the current aid. The list is drawn only when the
 * "OnUpdateCustomTopicInfo" event later arrives, and it reads Title and CustomTopicList from that
 * same shared TopicData. Close empties the shared list, and the return path also blanks Title
 * before closing.
 */
using UnityEngine;
using System.Collections.Generic;
namespace E
{
    [UICtrlBase]
    public class UICtrlCustomPanel : E.UICtrlViewRelateBase<UIViewCustomPanel>
    {
        /// <summary>
        /// Rows are requested by index; SetActive(false) hides every row the pool holds before a
        /// redraw.
        /// </summary>
        private UIItemPool<UICtrlItemTopicList> _ItemPool = new UIItemPool<UICtrlItemTopicList>();
        public UICtrlCustomPanel()
            : base()
        {
        }

        public override void Awake()
        {
            base.Awake();
            AddListener("OnUpdateCustomTopicInfo",OnUpdateCustomTopicInfo);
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

        public override bool Open(object value,bool ignoreAnim)
        {
            if (!base.Open(value,ignoreAnim))
            {
                return false;
            }
            _cachedView.ScrollView.ResetPosition();
            _ItemPool.SetActive(false);
            // The reply is not awaited here; rows appear when the listener registered in Awake
            // fires.
            AppManager.Instance.TopicData.SendCustomTopicRequest(AppManager.Instance.TopicData.aid);
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            { 
                return false;
            }
            Clear();
            return true;
        }

        private void OnUpdateCustomTopicInfo()
        {
            // Ignored while _isInit is false, because _cachedView is used below.
            if (!_isInit)
            {
                return;
            }
            //显示父话题名称
            _cachedView.nameLabel.text = AppManager.Instance.TopicData.Title;
            
            _ItemPool.SetActive(false);
            List<PopularTopicInfo> list = AppManager.Instance.TopicData.CustomTopicList;
            // Rows stack downward, each shifted by the previous row's own Height; e.g. heights 100
            // and 140 put the third row at y = -240.
            Vector3 pos = Vector3.zero;
            for (int i = 0; i < list.Count;++i )
            {
                UICtrlItemTopicList item = _ItemPool.GetItem(i, _cachedView.ItemRoot, pos);
                item.Data = list[i];
                pos += Vector3.down * item.Height;               
            }
        }

        public void Clear()
        {
            _cachedView.nameLabel.text = string.Empty;
            List<PopularTopicInfo> list = AppManager.Instance.TopicData.CustomTopicList;
            // This empties the list held by TopicData itself, so any other reader sees it empty
            // until the next reply.
            list.Clear();
        }
        public void OnReturnHandler()
        {
            UICtrlSpecialTopicPanel.Instance.dragEffect = true;
            AppManager.Instance.TopicData.Title = string.Empty;
            GUIFrontUIManager.Instance.CloseUI(this, false);
        }

        public override void SwipeLeftEvent()
        {
            // A swipe on a closed panel does nothing.
            if (_isOpen)
            {
                OnReturnHandler();
            }
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

    }
}
