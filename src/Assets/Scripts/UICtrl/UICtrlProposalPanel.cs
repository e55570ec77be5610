/*
 * A feedback page. Submit sends the text from ContentInput through UserData.SendFeedBackRequest.
 * SuccessTips shows a confirmation tip, and SuccessContinue hides it and clears the input for
 * another message. Swipe-left and the Android back key close the panel through GUIFrontUIManager.
 */
namespace E
{
    using UnityEngine;

    /// <summary>
    /// 建议页面
    /// </summary>
    [UICtrlBaseAttribute]
    public class UICtrlProposalPanel : UICtrlViewRelateBase<UIViewProposalPanel>
    {
        public UICtrlProposalPanel()
        {

        }
        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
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
        /// 留言成功提示消息
        /// </summary>
        public void SuccessTips()
        {
            // Ignored unless the panel is both initialised and open, so a success report that
            // comes in after closing shows nothing.
            if (!this._isInit || !this._isOpen)
                return;
            this._cachedView.sucessTips.gameObject.SetActive(true);
        }
        /// <summary>
        /// 继续留言
        /// </summary>
        public void SuccessContinue()
        {
           
            // Hiding the tip and emptying the input lets the user type a new message on the same
            // page.
            this._cachedView.sucessTips.gameObject.SetActive(false);
            this._cachedView.ContentInput.value = string.Empty;
        }
        /// <summary>
        /// 退回提交页面
        /// </summary>
        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this,false);
        }
        /// <summary>
        /// 确定提交建议
        /// </summary>
        public void OnSubmitClickHandler()
        {
            // Null or empty input sends nothing; whitespace-only text is still sent.
            if (!string.IsNullOrEmpty(this._cachedView.ContentInput.value))
            {
                AppManager.Instance.UserData.SendFeedBackRequest(this._cachedView.ContentInput.value);
            }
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
