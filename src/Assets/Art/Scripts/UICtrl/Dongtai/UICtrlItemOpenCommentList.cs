/*
 * Renders one entry in an expanded comment list. Setting Data stores the item and redraws the row.
 * The row height is computed from the wrapped comment text, and the separator line and background
 * follow that height. A null item hides the row. The click handlers send the stored item's own
 * type and id, or its user id, to the managers that open links and user pages.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemOpenCommentList:UICtrlViewItemBase<UIViewItemOpenCommentList>
    {
        private EDongtaiItem _data;
        public EDongtaiItem Data
        {
            set 
            { 
                _data = value;
                UpdateItem();
            }
            get { return _data; }
        }
        public int Height
        {
            get
            {
                // 128 covers the fixed header and spacing. With a content label 60 high, the row
                // height is 188. The line is placed at -188 and the background is 188 tall.
                int fixedHeight = 128;
                return fixedHeight + _cachedView.content.height;
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos)) return false;

            _cachedView.uictrl = this;

            return true;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                _cachedView.username.text = _data.username;

                // Without a replied-to name, only the colored username is shown. Otherwise NGUI
                // color tags join the username, the 回复 text and linkUserName, and a colon ends the
                // line.
                if (_data.linkUserName == null || _data.linkUserName ==string.Empty)
                {
                    _cachedView.nameTotal.text = "[504daf00]" + _data.username;
                }
                else
                {
                    _cachedView.nameTotal.text = "[504daf00]" + _data.username + "[00000000]i[4f4f4fff]回复[00000000]i[4f4f4fff]" + _data.linkUserName + ":";
                }

                _cachedView.timeInfo.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.publishtime)) + " " + _data.adr;
                _cachedView.content.text = _data.content;
                // The limit is applied before the line is placed, because the line position and
                // Height both read the limited content height.
                LimitHeight(_cachedView.content, 96);

                _cachedView.line.transform.localPosition = new Vector3(0, -(128 + _cachedView.content.height));
            }
            else
            {
                // The background height is still set below for a null item. It then uses whatever
                // text the content label already holds.
                _uiTrans.gameObject.SetActive(false);
            }

            _cachedView.bg.height = Height;
            
        }
        public void OnClickHandler()
        {
            if (_data != null)
            {
                DongtaiManager.Instance.OnLinkClick(_data.type, _data.id);
            }
        }

        public void OnClickUserInfoHandler()
        {
            if (_data != null)
            {
                UserManager.Instance.OpenOhterUserInfoPanel(_data.user_id);
            }
        }
    }
}
