/*
 * Lays out one memo from EMyMemoInfo as a vertical stack of title, date and content on a
 * background sized to fit. Assigning Data runs UpdateItem, which stores memoId and places each
 * label below the previous one using the measured heights. It then resizes ground and moves the
 * bottom line. The handlers pass memoId and ground.height to UICtrlGetMyMemoPanel.Instance, then
 * either send a delete request or open the add-memo panel.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// Ui ctrl item my memo list.
    /// </summary>
    public class UICtrlItemMyMemoList : UICtrlViewItemBase<UIViewItemMyMemoList>
    {
        private EMyMemoInfo _data;

        /// <summary>
        /// Copied from _data in UpdateItem; the handlers send this value to the panel and the
        /// request.
        /// </summary>
        public int memoId;
        public EMyMemoInfo Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateItem();
            }
        }

        /// <summary>
        /// Reading this also switches the title widget on when a title exists, so it changes the
        /// view as well as reporting.
        /// </summary>
        public bool IsTitle
        {
            get 
            { 
                if(_data.title == null||_data.title==string.Empty)
                {
                    return false;
                }
                else
                {
                   _cachedView.title.gameObject.SetActive(true);
                    return true; 
                } 
            }
        }

        /// <summary>
        /// Without a title, the title widget is hidden and its height is forced to 54 before being
        /// added. E.g. a content height of 100 gives 90 + 100 + 54 = 244.
        /// </summary>
        public int Height
        {
            get
            {
                int height = 90;
                if(!IsTitle)
                {
                    _cachedView.title.gameObject.SetActive(false);
                    _cachedView.title.height = 54;
                }
                return height + _cachedView.contentLabel.height + _cachedView.title.height;
            }
        }
        #region UnityMethod
        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }

            _cachedView.uictrl = this;
            return true;
        }
        #endregion
        public void UpdateItem()
        {
            memoId = _data.memoId;
            // Positions run downward from y -38. The gap after the title is its height plus 12,
            // and the gap after the date is a flat 13.
            Vector3 pos = new Vector3(21, -(31 + 7), 0);
            _cachedView.title.transform.localPosition = pos;
            _cachedView.title.text = _data.title;

            pos += Vector3.down * (_cachedView.title.height + 12);
            _cachedView.timeinfo.transform.localPosition = pos;
            _cachedView.timeinfo.text = CommonTools.getDateTime(_data.time).Year.ToString() + "-" + CommonTools.getDateTime(_data.time).Month.ToString()
             + "-" + CommonTools.getDateTime(_data.time).Day.ToString();

            pos += Vector3.down * 13;
            _cachedView.contentLabel.transform.localPosition = pos;
            _cachedView.contentLabel.text = _data.content;

            // Uses the title's height as it is now; Height may later set it to 54 when there is no
            // title.
            _cachedView.ground.height = 90 + _cachedView.contentLabel.height + _cachedView.title.height;
            _cachedView.line.transform.localPosition = new Vector3(360, -_cachedView.ground.height, 0);

        }

        public void OnClickDeleteHandler()
        {
            // The row's background height is handed to the panel before the delete request is
            // sent.
            UICtrlGetMyMemoPanel.Instance.DeleteHeight = _cachedView.ground.height;
            AppManager.Instance.UserData.SendOneMemoRequest(EMemoRequestType.Memo_Delete, memoId, _data.title, _data.content);

        }

        public void OnClickUpdateHandler()
        {
            UICtrlGetMyMemoPanel.Instance.MemoType = MemoPanelType.MyMemo;
            UICtrlGetMyMemoPanel.Instance.MemoId = memoId;
            UserManager.Instance.OpenAddMemoPanel();
        }

        /// <summary>
        /// Unlike OnClickUpdateHandler, this also records DeleteHeight.
        /// </summary>
        public void OnClickHandler()
        {
            UICtrlGetMyMemoPanel.Instance.MemoId = memoId;
            UICtrlGetMyMemoPanel.Instance.MemoType = MemoPanelType.MyMemo;
            UICtrlGetMyMemoPanel.Instance.DeleteHeight = _cachedView.ground.height;
            UserManager.Instance.OpenAddMemoPanel();
        }
    }
}
