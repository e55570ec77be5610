/*
 * Opens a link in the in-app web view UI. It stores the link in Url and then reopens
 * UICtrlUniWebView, closing an open instance first so the view opens again for the new link.
 */
namespace E
{
    /// <summary>
    /// 在应用内网页界面打开链接
    /// </summary>
    public class UniWebViewManager
    {
        private static UniWebViewManager _instance;

        public static UniWebViewManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UniWebViewManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 当前(最近一次)打开的链接,网页界面打开时读取
        /// </summary>
        public string Url = string.Empty;

        public void OpenUrl(string url)
        {
            // Empty links are ignored, and Url keeps its previous value.
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            Url = url;
            UICtrlUniWebView webCtrl = GUIManager.Instance.GetUI<UICtrlUniWebView>();
            if (webCtrl != null && webCtrl.IsOpen)
            {
                GUIFrontUIManager.Instance.CloseUI(webCtrl, true);
            }
            GUIFrontUIManager.Instance.OpenUI<UICtrlUniWebView>();
        }
    }
}
