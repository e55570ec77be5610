/*
 * Runs a confirm dialog. Init links the view back to this controller so the view's buttons can
 * reach it. Sure closes the dialog first and then calls UITipsManager's InterlocutionSure callback
 * when one is set. Close and AndroidReturnEvent only close it.
 */
namespace E
{
    /// <summary>
    /// 问答确认框: 确定时执行UITipsManager.InterlocutionSure
    /// </summary>
    [UICtrlBase]
    public class UICtrlInterlocutionTips : UICtrlViewRelateBase<UIViewInterlocutionTips>
    {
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

        public void ShowTips(string msg)
        {
            _cachedView.TipsLabel.text = msg;
        }

        public void OnClickSureHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this, false);
            if (UITipsManager.Instance.InterlocutionSure != null)
            {
                UITipsManager.Instance.InterlocutionSure();
            }
        }

        public void OnCloseTips()
        {
            GUIFrontUIManager.Instance.CloseUI(this, false);
        }

        public override void AndroidReturnEvent()
        {
            OnCloseTips();
        }
    }
}
