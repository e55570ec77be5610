/*
 * Lets the user edit their introduction text. On open, the input is filled from the stored user
 * data and a counter shows the length against a limit of 50. Each text change recolours the
 * counter. Text longer than 66 characters is cut back to its first 65. Submit refuses text over 50
 * characters with a word-limit tip; otherwise it sends the text with the user id and closes the
 * panel. Return, the Android back key and a left swipe all close the panel through the same
 * handler.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlIntroductionPanel : UICtrlViewRelateBase<UIViewIntroductionPanel>
    {
        #region UICtrlBase overrides

        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            _cachedView.ContentInput.value = AppManager.Instance.UserData.Introuction;
            _cachedView.contentNum.text = NormalCountText(_cachedView.ContentInput.value.Length);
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
            _cachedView.uictrl = this;
            // The panel's transform is moved under the user manager's UI root once, at init,
            // rather than on every open.
            _uiTrans.parent = UserManager.Instance.UITrans;
            return true;
        }

        public void SuccessTips()
        {
            if (!_isInit || !_isOpen)
                return;
        }

        /// <summary>
        /// Builds the grey NGUI colour-tagged counter; for example, a length of 12 gives (12/50)
        /// all in grey.
        /// </summary>
        private static string NormalCountText(int length)
        {
            return "[999999FF](" + length + "/50)";
        }

        /// <summary>
        /// Builds the same counter with only the count tagged red, so the number stands out once
        /// the text passes 50.
        /// </summary>
        private static string OverLimitCountText(int length)
        {
            return "[999999FF]([FF3838FF]" + length + "[999999FF]/50)";
        }

        /// <summary>
        /// The grey counter is written first and replaced by the red one when the length exceeds
        /// 50, so exactly 50 still shows grey. Above 66, Remove(65) keeps the first 65 characters:
        /// 70 characters become 65 and the counter reads 65 in red. Lengths from 51 to 66 are kept
        /// but shown in red.
        /// </summary>
        public void OnChangeText()
        {
            _cachedView.contentNum.text = NormalCountText(_cachedView.ContentInput.value.Length);
            if (_cachedView.ContentInput.value.Length > 50)
            {
                _cachedView.contentNum.text = OverLimitCountText(_cachedView.ContentInput.value.Length);
            }
            if (_cachedView.ContentInput.value.Length > 66)
            {
                _cachedView.ContentInput.value = _cachedView.ContentInput.value.Remove(65);
                _cachedView.contentNum.text = OverLimitCountText(_cachedView.ContentInput.value.Length);
            }
        }

        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this, false);
        }

        public void OnSubmitClickHandler()
        {
            // Uses the same 50-character limit as the counter, so text the input still allows (51
            // to 65 characters) is blocked here instead.
            if (_cachedView.ContentInput.value.Length > 50)
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.wordLimit);
                return;
            }
            // The panel closes straight after the send, without waiting for a reply.
            AppManager.Instance.UserData.SendAddintroduction(AppManager.Instance.UserData.UserId, _cachedView.ContentInput.value);
            OnReturnClickHandler();
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
                OnReturnClickHandler();
        }
        #endregion
    }
}
