/*
 * Drives a "load more" row whose label shows whether more content exists. A click calls the
 * assigned OnClickHandler only while more is available.
 */
using UnityEngine;
using System;

namespace E
{
    public class UICtrlItemMoreInformation : UICtrlViewItemBase<UIViewItemMoreInformation>
    {
        public System.Action OnClickHandler;

        /// <summary>
        /// Starts true, so the row is clickable before HasMore is first set.
        /// </summary>
        private bool _hasMore = true;
        public bool HasMore
        {
            set
            {
                // The label switches between a get-more prompt and a no-more notice.
                _hasMore = value;
                if (_hasMore)
                {
                    _cachedView.ContentLabel.text = "点击获取更多";
                }
                else
                {
                    _cachedView.ContentLabel.text = "无更多内容";
                }
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if(!base.Init(parent, pos))
            {
                return false;
            }
            _cachedView.uictrl = this;
            return true;
        }

        public void OnMoreClickHandler()
        {
            // Does nothing when no more content exists or no handler has been assigned.
            if(_hasMore && OnClickHandler!=null)
            {
                OnClickHandler();
            }
        }
    }
}
