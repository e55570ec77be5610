/*
 * Runs one row of a comment list. Setting Data fills the content, the name with its location, the
 * like count and the publish time. It then sizes the background and the click collider from the
 * content label's height, and shows the row, or hides it when the data is null. The list sets
 * IsTheFirst, IsTheLast and FloorCountString afterwards; UpdateItem resets the collider size, so
 * those setters must run after Data. Init subscribes the row to "OnCommentLikeUpdate" so it can
 * reload its comment by id. The click handlers, forwarded by the view, send like or unlike
 * requests, open replies or open the commenter's profile.
 */
using LitJson;
using System;
using UnityEngine;

namespace E
{
    public class UICtrlSubItemComment : UICtrlViewItemBase<UIViewSubItemComment>
    {
        private EComment _data;
        public EComment Data
        {
            set
            {
                // The refresh runs at once, so assigning null here hides the row.
                _data = value;
                UpdateItem();
            }
        }

        private bool _isTheFirst;
        public bool IsTheFirst
        {
            set
            {
                _isTheFirst = value;
                // The first row has no separator line above it.
                _cachedView.line.gameObject.SetActive(!_isTheFirst);
                if (_isTheFirst)
                {
                    // Makes the collider 50 taller than Height but keeps the center set in
                    // UpdateItem; the next UpdateItem sets the size back to Height.
                    _cachedView.Collider.size = new Vector3(720, Height + 50, 1);
                }
            }
        }

        private bool _isTheLast;
        public bool IsTheLast
        {
            set
            {
                _isTheLast = value;
                if (_isTheLast)
                {
                    // Same 50-unit enlargement as the first row; it also lasts only until the next
                    // UpdateItem.
                    _cachedView.Collider.size = new Vector3(720, Height + 50, 1);
                }
            }
        }

        private string _floorCountString;
        public string FloorCountString
        {
            set
            {
                _floorCountString = value;
                _cachedView.floorCountLable.text = _floorCountString;
            }
        }

        public float Height
        {
            get
            {
                // A fixed 75 plus the wrapped content label, e.g. a 120-high label gives 195;
                // background and collider follow it.
                return 75 + _cachedView.ContentLabel.height;
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }

            // Gives the view its back-reference, which its click forwarders need.
            _cachedView.uictrl = this;
            // The message carries only a comment id, so every live row gets it and filters by id
            // below.
            Messenger<int>.AddListener("OnCommentLikeUpdate", OnCommentLikeUpdate);
            return true;
        }

        #region 更新内容
        private void OnCommentLikeUpdate(int id)
        {
            // Rows that are hidden or hold another comment ignore the update.
            if (_data != null && _data.id == id && _uiTrans.gameObject.activeSelf)
            {
                // Reloads the comment from the shared comment data; if the lookup returns null,
                // the current data is kept and redrawn.
                _data = AppManager.Instance.CommentData.GetCommentByID(id) ?? _data;
                UpdateItem();
            }
        }
        /// <summary>
        /// 绑定数据刷新
        /// </summary>
        public void UpdateItem()
        {
            if (_data != null)
            {
                _cachedView.ContentLabel.text = _data.content;

                // Spaces are removed so a location made only of spaces counts as empty and gets
                // the fixed placeholder.
                string adrString = _data.adr.Replace(" ", string.Empty);
                _cachedView.UsernameLabel.text = _data.username + "（" + ((string.IsNullOrEmpty(adrString) == false) ? adrString : "未知") + "）";

                // Zero likes shows a fixed word in place of "0".
                if (_data.pointNum == 0)
                {
                    _cachedView.LikeNumLabel.text = "赞";
                }
                else
                {
                    _cachedView.LikeNumLabel.text = _data.pointNum.ToString();
                }

                _cachedView.DateLabel.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.publishtime));

                _cachedView.Collider.size = new Vector3(720, Height, 1);
                // Moves the collider down by half the growth past 120, e.g. Height 195 gives
                // center y (120-195)/2 = -37.5.
                _cachedView.Collider.center = new Vector3(0, (120 - Height) / 2, 0);

                _uiTrans.gameObject.SetActive(true);

                _cachedView.BgSprite.height = (int)Height;

                UpdateLikeButtonState();
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        private void UpdateLikeButtonState()
        {
            // Exactly one of the two buttons is visible: LikeButton when the comment is already
            // liked, NormalLikeButton otherwise.
            _cachedView.LikeButton.gameObject.SetActive(_data.ispoint);
            _cachedView.NormalLikeButton.gameObject.SetActive(!_data.ispoint);
        }
        #endregion

        #region 事件处理逻辑
        /// <summary>
        /// 赞回复点击处理
        /// </summary>
        public void OnLikeClickHandler()
        {
            // The true flag asks to add the like.
            AppManager.Instance.CommentData.SendCancelOrPointPraise(EContentType.Comment, _data.id, true);
        }

        /// <summary>
        /// 取消赞回复点击处理
        /// </summary>
        public void OnUnLikeClickHandler()
        {
            // The false flag asks to cancel the like.
            AppManager.Instance.CommentData.SendCancelOrPointPraise(EContentType.Comment, _data.id, false);
        }

        /// <summary>
        /// 展开回复点击处理
        /// </summary>
        public void OnReplyClickHandler()
        {
            // Opens the comment panel for replies to this comment's id.
            CommentManager.Instance.ChangeCommentPanel(EContentType.Comment, _data.id);
        }

        /// <summary>
        /// 用户点击处理
        /// </summary>
        public void OnClickUserHandler()
        {
            if (_data != null)
            {
                UserManager.Instance.OpenOhterUserInfoPanel(_data.userid);
            }
        }
        #endregion
    }
}
