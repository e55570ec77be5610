/*
 * Shows CommentManager's current comment list as pooled items stacked vertically inside a scroll
 * view. Init parents the panel under CommentManager's transform, and both Open and the list-update
 * event rebuild the items from CurCommentsList. Its buttons call back into CommentManager to close
 * or to switch to the input panel.
 */
using UnityEngine;
using E;

namespace E
{
    [UICtrlBase]
    public class UICtrlCommentIndexPanel : UICtrlViewRelateBase<UIViewCommentIndexPanel>
    {
        private UIItemPool<UICtrlItemComment> _commentItemPool = new UIItemPool<UICtrlItemComment>();

        public override void Awake()
        {
            // Registered in Awake, before Init, so the handler checks _isInit before touching the
            // view.
            AddListener("OnUpdateInformationArticleComment", OnUpdateInformationArticleComment);
        }

        public override bool Init()
        {
            if (!base.Init()) return false;
            // Parented under CommentManager's transform so the list is placed within the manager's
            // UI.
            _uiTrans.parent = CommentManager.Instance.UITrans;
            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) return false;
            OnUpdateInformationArticleComment();
            return true;
        }

        private void OnUpdateInformationArticleComment()
        {
            if (!_isInit) return;
            var list = CommentManager.Instance.CurCommentsList;
            int index = 0;
            Vector3 pos = Vector3.zero;

            // Runs to the larger of the pool size and the list size. Reused items get new data and
            // surplus pooled items get null; with 5 pooled items and 2 comments, items 2 to 4 get
            // null.
            while(index < _commentItemPool.Count || index < list.Count)
            {
                UICtrlItemComment item = _commentItemPool.GetItem(index, _cachedView.ItemRoot, pos);
                if(index < list.Count)
                {
                    item.Data = list[index];
                }
                else
                {
                    item.Data = null;
                }
                index++;
                // Each item starts below the previous one by that item's height; for heights 200
                // and 150, items 1 and 2 sit at y -200 and -350.
                pos += Vector3.down * item.Height;
            }

            // Refreshes the scroll view after the item positions change.
            _cachedView.ScrollView.UpdatePosition();
        }

        public void OnMoreHandler()
        {
            AppManager.Instance.VData.SendGetMoreVList();
        }

        public void OnReturnClickHandler()
        {
            CommentManager.Instance.OnCloseCommentPanel();
        }

        public void OnCommentClickHandler()
        {
            // Opens the input panel for the target CommentManager already holds.
            CommentManager.Instance.ChangeCommentPanel();
        }
        /// <summary>
        /// Android监听返回事件
        /// </summary>
        public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
        }
    }
}
