/*
 * Shows a 4-column grid of 24 preset avatar choices inside the user panel. Items are created once,
 * in Init, from a pool. Each item gets an image id and a back-reference so it can call
 * OnChangeUserImage. That method sends the change over HttpNetworkManager and then leaves the
 * panel. Leaving goes to the user info page when logged in, or to login otherwise. A separate
 * button opens a web view for uploading a custom image.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlChooseImagePanel : UICtrlViewRelateBase<UIViewChooseImagePanel>
    {
        private UIItemPool<UICtrlItemChooseImage> _itemPool = new UIItemPool<UICtrlItemChooseImage>();
        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }

            return true;
        }
        public override void Destroy()
        {
            base.Destroy();
        }
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            _uiTrans.parent = UserManager.Instance.UITrans;

            // Lays out rows of 4, with 169 between columns and 184 between rows going down. For
            // example, i = 9 gives row 2, col 1, at (169, -368), with ImageId 22.
            for (int i = 0; i < 24; i++)
            {
                int row = i / 4;
                int col = i % 4;
                UICtrlItemChooseImage item = _itemPool.GetItem(i, _cachedView.ItemRoot, row * Vector3.down * 184f + col * Vector3.right * 169f);
                // Image ids run from 13 to 36 for the 24 slots.
                item.ImageId = i + 13;
                item.uictrl = this;
            }
            return true;
        }
        public void OnReturnClickHandler()
        {
            if (AppManager.Instance.UserData.IsLogin)
            {
                UserManager.Instance.ReturnUserInfoPanel();
            }
            else
            {
                UserManager.Instance.OpenLoginPanel();
            }
        }
        /// <summary>
        /// 点击上传图片按钮
        /// </summary>
        public void OnLoadClickHandler()
        {
            // Opens a page under the game server address in a web view instead of handling the
            // upload here.
            UniWebViewManager.Instance.OpenUrl(AppManager.Instance.GameIP + "/mobile/change_head.jsp");
        }
        /// <summary>
        /// 在用户中心换头像
        /// </summary>
        /// <param name="image"></param>
        public void OnChangeUserImage(int image)
        {
            // The request is sent before navigating away; the panel does not wait for a reply.
            HttpNetworkManager.Instance.SendChangeUserImage(image);
            OnReturnClickHandler();
        }
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }
    }
}
