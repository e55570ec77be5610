/*
 * Controls the shared tips dialog. ShowTips sets the text and shows one of three button groups,
 * and every button ends in CloseTips, which clears UITipsManager.OnSureClickTips. The OK button
 * reads the callback before closing so it survives that clearing. Login and register close without
 * the web refresh and open the matching screen.
 */
using System;

namespace E
{
    /// <summary>
    /// 通用提示框: 只有确定按钮的提示、确定/取消的询问、未登录时的登录/注册
    /// 确定时执行UITipsManager.OnSureClickTips(执行一次后清除)
    /// </summary>
    [UICtrlBase]
    public class UICtrlCommonTips : UICtrlViewRelateBase<UIViewCommonTips>
    {
        public enum ETipsType
        {
            Sure,
            SureOrCancel,
            LoginOrRegister,
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            SetAnimInfoMsgDialog();
            return true;
        }

        public void ShowTips(string msg, ETipsType type)
        {
            _cachedView.TipsLabel.text = msg;
            // Exactly one button group is active, the one matching type.
            _cachedView.SureTrans.gameObject.SetActive(type == ETipsType.Sure);
            _cachedView.SureOrCancelTrans.gameObject.SetActive(type == ETipsType.SureOrCancel);
            _cachedView.LoginorRegieter.gameObject.SetActive(type == ETipsType.LoginOrRegister);
        }

        public void OnSureClick()
        {
            // The callback is captured before CloseTips clears it and runs after the dialog has
            // closed. A callback can therefore open a new tip with a fresh callback without having
            // it wiped.
            Action sure = UITipsManager.Instance.OnSureClickTips;
            CloseTips(true);
            if (sure != null)
            {
                sure();
            }
        }

        public void OnCancelClick()
        {
            CloseTips(true);
        }

        public void OnCloseTips()
        {
            CloseTips(true);
        }

        public void OnloginClickHander()
        {
            // Passing false skips the OnRefurbishWeb broadcast, because another screen opens on
            // top.
            CloseTips(false);
            GUIFrontUIManager.Instance.OpenUI<UICtrlLogin2>();
        }

        public void OnRegisterClickHandler()
        {
            CloseTips(false);
            GUIFrontUIManager.Instance.OpenUI<UICtrlRegister2>();
        }

        public override void AndroidReturnEvent()
        {
            OnCloseTips();
        }

        /// <summary>
        /// 关闭提示,清除确定回调;回到原界面时让被提示框挡住而隐藏的网页重新显示
        /// </summary>
        private void CloseTips(bool backToPage)
        {
            UITipsManager.Instance.OnSureClickTips = null;
            GUIFrontUIManager.Instance.CloseUI(this, false);
            if (backToPage)
            {
                Messenger.Broadcast("OnRefurbishWeb");
            }
        }
    }
}
