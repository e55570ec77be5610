/*
 * Shows a QR code image and a share button. Each Open loads the image from UserData.QRCodeUrl into
 * the view's texture through ResourceManager. Share hands off to ShareManager.ShareApp; return,
 * swipe-left and the Android back key close the page.
 */
namespace E
{
    using UnityEngine;

    [UICtrlBaseAttribute]
    public class UICtrlRecommend : UICtrlViewRelateBase<UIViewRecommend>
    {
        public UICtrlRecommend()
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
            // The image is fetched on every open, so a changed QRCodeUrl is picked up the next
            // time the page opens.
            ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UserData.QRCodeUrl, this._cachedView.texture);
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
            return true;
        }
        /// <summary>
        /// 退回上级页面
        /// </summary>
        public void OnReturnClickHandler()
        {

            GUIFrontUIManager.Instance.CloseUI(this, false);
        }
        public void OnShareClickHandler()
        {
            ShareManager.Instance.ShareApp();
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            // Back gestures close the page only while it is open.
            if (this._isOpen)
                this.OnReturnClickHandler();
        }
    }
}
