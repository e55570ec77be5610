/*
 * Confirmation dialog for removing a favorite from the landscape magnifier chart. Confirming calls
 * UICtrlGoodsMarketMagnifier's uncollect handler and then closes. Cancelling only calls its
 * no-uncollect handler, and the Android back key closes without notifying it.
 */
namespace E
{
    /// <summary>
    /// 横屏K线(放大)界面的删除自选确认框
    /// </summary>
    [UICtrlBase]
    public class UICtrlCommonMagnifierTips : UICtrlViewRelateBase<UIViewCommonMagnifierTips>
    {
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            // Runs only after base.Init succeeds; it links the view back to this controller so the
            // button handlers can reach it.
            _cachedView.uictrl = this;
            return true;
        }

        public void OnSureDelete()
        {
            UICtrlGoodsMarketMagnifier.Instance.OnSureUncollectClickHandler();
            CloseTips();
        }

        public void OnNoDeleteOrCancel()
        {
            UICtrlGoodsMarketMagnifier.Instance.OnNoUncollectClickHandler();
        }

        public void CloseTips()
        {
            GUIFrontUIManager.Instance.CloseUI(this, false);
        }

        public override void AndroidReturnEvent()
        {
            CloseTips();
        }
    }
}
