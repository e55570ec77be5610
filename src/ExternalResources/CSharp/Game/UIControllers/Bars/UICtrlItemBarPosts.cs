/*
 * Binds a BarPostsInfo to a fixed-height row with a name, an image and follow or unfollow buttons.
 * Assigning Data refreshes the row. Init subscribes the row to the "OnUpdateBarInfo" message. When
 * that message names the row's barid, the row copies the follow state from AppManager's stored bar
 * data and refreshes. The follow buttons send attention requests for the current user rather than
 * changing the row directly.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemBarPosts:UICtrlViewItemBase<UIViewItemBarPosts>
    {
        private BarPostsInfo _data;

        /// <summary>
        /// Assigning Data refreshes the row immediately; null hides it.
        /// </summary>
        public BarPostsInfo Data 
        {
            get
            {
                return this._data;
            }

            set 
            {
                this._data = value;

                this.UpdateItem();
            }
        }

        public int Height
        {
            get
            {
                return 94;
            }
        }


        public override bool Init(UnityEngine.Transform parent, UnityEngine.Vector3 pos)
        {
            if (!base.Init(parent, pos)) return false;
            _cachedView.uictrl = this;
            // The listener lets a follow change made elsewhere update this row without rebinding
            // Data.
            Messenger<int>.AddListener("OnUpdateBarInfo", OnUpdateAttentionInfo);
            return true;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                this._uiTrans.gameObject.SetActive(true);
                _cachedView.NameLabel.text = _data.barname;
                ResourceManager.Instance.RetrieveUIMaterial(_data.image, _cachedView.ImageTexture);

                // GuanzhuGo shows while the bar is not followed and NoGuanzhuGo while it is;
                // exactly one is active.
                _cachedView.GuanzhuGo.SetActive(!_data.isAttation);
                _cachedView.NoGuanzhuGo.SetActive(_data.isAttation);
            }
            else 
            {
                this._uiTrans.gameObject.SetActive(false);
            }
        }

        private void OnUpdateAttentionInfo(int barid)
        {
            // Rows that are hidden or bound to another bar ignore the message.
            if (_data != null && _data.barid == barid && this._uiTrans.gameObject.activeSelf)
            {
                BarPostsInfo info = AppManager.Instance.BarPosysData.GetOneBarData(barid);
                // Only the follow flag is copied from the stored data; other fields of _data stay
                // as bound.
                _data.isAttation = info.isAttation;
                UpdateItem();
            }
        }

        public void OnClickHandler()
        {
            if (_data != null)
            {
                UICtrlVelleNoPostBarManager.Instance.OnClickItemBar(_data.barid);
            }
        }

        public void OnGuanzhuClickHandler()
        {
            if (_data != null)
            {
                // The row waits for the server's update message instead of flipping its buttons
                // here.
                AppManager.Instance.BarPosysData.SendBarAttentionRequest(AppManager.Instance.UserData.UserId, _data.barid, true);
            }
        }

        public void OnNoGuanzhuClickHandler()
        {
            if (_data != null)
            {
                AppManager.Instance.BarPosysData.SendBarAttentionRequest(AppManager.Instance.UserData.UserId, _data.barid, false);
            }
        }
    }
}
