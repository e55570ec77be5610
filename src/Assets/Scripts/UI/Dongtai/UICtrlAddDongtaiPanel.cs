/*
 * Controller for the panel where a new Dongtai post is written. Send checks a 4-second cooldown
 * and an empty-text check, then passes the text to `DongtaiManager`. It disables the finish button
 * and shows a loading tip until `DongtaiManager` closes the panel after a successful post, which
 * clears the input.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlAddDongtaiPanel : UICtrlViewRelateBase<UIViewAddDongtaiPanel>
    {
        private float _lastSendTime = 0;

        public override void Awake()
        {
            base.Awake();
            SetAnimInfoMsgDialog();
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // Open turns the finish button back on; it stays off after a send.
            _cachedView.FinishButton.enabled = true;
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            _cachedView.CommentInput.value = string.Empty;
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
            return true;
        }

        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this, false);
        }

        public void OnSendClickHandler()
        {
            // Uses real time since startup, so the cooldown runs even while game time is paused.
            // Example: a send at 10.0 s blocks any send until 14.0 s, and a blocked click shows a
            // message and leaves the text as it is.
            if (Time.realtimeSinceStartup - _lastSendTime < 4)
            {
                UITipsManager.Instance.ShowMsg("发送过于频繁，请稍后再试！");
                return;
            }
            if (!string.IsNullOrEmpty(_cachedView.CommentInput.value))
            {
                DongtaiManager.Instance.OnAddDongtai(_cachedView.CommentInput.value);
                _cachedView.FinishButton.enabled = false;
                _lastSendTime = Time.realtimeSinceStartup;
                GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>(null, false);
            }
            else
            {
                UITipsManager.Instance.ShowMsg("内容不能为空");
            }
        }

        /// <summary>
        /// The Android back key and a left swipe both close the panel, and only while it is open.
        /// </summary>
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
