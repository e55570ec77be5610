/*
 * Text input panel where the user writes a comment and sends it to CommentManager's current
 * target. Sends are throttled to one accepted send per three seconds of real time, and each
 * accepted send opens a loading tip. The panel closes through its return button, a swipe, the
 * Android return key, or CommentManager after a successful send. Every close clears the input and
 * the loading tip.
 */
using UnityEngine;
using E;

namespace E
{
    [UICtrlBase]
    public class UICtrlInformationCommentPanel : UICtrlViewRelateBase<UIViewInformationCommentPanel>
    {
        public override void Awake()
        {
            base.Awake();
            SetAnimInfoHomePageChildPageNew();
        }

        public override bool Init()
        {
            if (!base.Init()) return false;
            _cachedView.uictrl = this;
            SetAnimInfoMsgDialog();

            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) return false;
            // Re-enabled on every opening so the finish button can be used whenever the panel is
            // shown.
            _cachedView.FinishButton.enabled = true;
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim)) return false;
            // Cleared on every close, so a reopened panel starts empty.
            _cachedView.CommentInput.value = string.Empty;

            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);

            return true;
        }

        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this);
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
        }

        /// <summary>
        /// Real-time stamp of the last accepted send. It starts at 0, so a press within the first
        /// three seconds after startup is also refused.
        /// </summary>
        private float _lastSendTime;
        public void OnSendClickHandler()
        {
            // Example: a last send at 10.0 s and a press at 12.5 s give 2.5 < 3, so a tip is shown
            // and nothing is sent.
            if (Time.realtimeSinceStartup - _lastSendTime < 3f)
            {
                UITipsManager.Instance.ShowMsg("发送过于频繁，请稍后再试！");
                return;
            }
            if (!string.IsNullOrEmpty(_cachedView.CommentInput.value))
            {
                CommentManager.Instance.SendComment(_cachedView.CommentInput.value);
                // Stamped only after an actual send, so refused or empty presses do not restart
                // the three-second window.
                _lastSendTime = Time.realtimeSinceStartup;
                GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            }
            else
            {
                UITipsManager.Instance.ShowMsg("内容不能为空");
            }
        }

        /// <summary>
        /// Android监听返回事件
        /// </summary>
        public override void AndroidReturnEvent()
        {
            // Handled the same way as a swipe.
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            // Returns only while open, so events arriving after close are ignored.
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }
    }
}
