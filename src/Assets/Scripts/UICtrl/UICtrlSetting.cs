/*
 * A settings page that shows the project ID and the image-cache size, with entries for about-us,
 * feedback, logout and cache deletion. Open refreshes both labels each time. DeleteCacheData
 * clears the AsyncImageDownload cache; its completion callback sets the size label to "0M" and
 * shows a success message. Leaving goes to the user-info panel when logged in, otherwise to the
 * login panel.
 */
namespace E
{
    using UnityEngine;

    /// <summary>
    /// 设置页面
    /// </summary>
    [UICtrlBaseAttribute]
    public class UICtrlSetting : UICtrlViewRelateBase<UIViewSetting>
    {
        public UICtrlSetting()
        {

        }

        public override void Awake()
        {
            this.SetAnimInfoHomePageChildPageNew();
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            _cachedView.projectId.text = "当前版本：" + AppManager.Instance.ProjectID;
            // The cache size is read again on every open, and "M" is added to whatever
            // ShowFileSize returns.
            _cachedView.cachSize.text = AsyncImageDownload.Instance.ShowFileSize() + "M";
            return true;
        }

        public override void Destroy()
        {
            base.Destroy();
        }
        public override bool Init()
        {
            if (!base.Init())
                return false;
            this._cachedView.uictrl = this;
            // Attaches the panel under UserManager's UI transform, like the other user-info pages.
            _uiTrans.parent = UserManager.Instance.UITrans;
            return true;
        }
        /// <summary>
        /// 关闭页面
        /// </summary>
        public void OnReturnClickHandler()
        {
            // Login state picks the return target: logged-in users go back to their info page, and
            // anyone else is taken to login.
            if (AppManager.Instance.UserData.IsLogin)
                UserManager.Instance.ReturnUserInfoPanel();
            else
                UserManager.Instance.OpenLoginPanel();
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();

        }
        public override void SwipeLeftEvent()
        {
            // Back gestures leave the page only while it is open.
            if (this._isOpen)
                this.OnReturnClickHandler();
        }
        /// <summary>
        /// 关于我们
        /// </summary>
        public void OnAboutUsClickHanlder()
        {
            UserManager.Instance.OpenAboutUsPanel();
        }
        /// <summary>
        /// 意见和建议
        /// </summary>
        public void OnSendCommentClickHandler()
        {
            UserManager.Instance.OpenProposalPanel();

        }
        /// <summary>
        /// 退出登录
        /// </summary>
        public void OnLogout()
        {
            // Only sends the request; this page does not navigate anywhere itself.
            HttpNetworkManager.Instance.SendLogoutRequest();
        }
        
        public void DeleteCacheData()
        {
            // The label update waits for DeleteCompleteCallBack, so it does not change until the
            // deletion reports completion.
            AsyncImageDownload.Instance.DeleteImageCacheData(DeleteCompleteCallBack);
     }

        private void DeleteCompleteCallBack()
        {
            // The label is set to "0M" directly instead of being measured again.
            _cachedView.cachSize.text = "0M";
            UITipsManager.Instance.HandlerCommonMsg(EResult.DeleteCacheDataSuccess);
        }
    }
}
