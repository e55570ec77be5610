/*
 * Shows an app-update prompt whose text and address come from UITipsManager, layered above the
 * main tag panel; OK opens the address with an http prefix, and ESC closes the prompt.
 */
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlUpdateAppTips : UICtrlViewRelateBase<UIViewUpdateAppTips>
    {
        public override bool Open(object value, bool ignoreAnim = false)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            // Depth is the main tag panel's plus 10 so the prompt draws over it.
            _uiTrans.GetComponent<UIPanel>().depth = UICtrlMainTag.Instance.UITrans.GetComponent<UIPanel>().depth + 10;
            UpdateItem();
            return true;
        }

        public override bool Init()
        {
            if (!base.Init())
                return false;
            _cachedView.uictrl = this;
            return true;
        }

		public void UpdateItem()
		{
			_cachedView.TipContent.text = UITipsManager.Instance.AppMsg;
            // The background grows with the text: a 90-pixel label gives 210 + 90 = 300.
            _cachedView.Bg.height = 210 + _cachedView.TipContent.height;
		}

        public void OnClickESCHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this, false);
        }

        public void OnClickOKHandler()
        {
			string url = "http://"+UITipsManager.Instance.AppUrl;
            Application.OpenURL (url);
        }
    }
}
