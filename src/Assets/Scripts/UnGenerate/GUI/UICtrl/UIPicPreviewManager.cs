/*
 * Holds the image addresses for the picture preview screen and opens or closes UICtrlPicPreview
 * through GUIFrontUIManager. ShowPics stores the list before opening the screen. ClearPicsPreview
 * closes the screen first and then resets Pics to an empty array instead of null.
 */
namespace E
{
    /// <summary>
    /// 图片预览: 保存要预览的图片地址并打开/关闭预览界面
    /// </summary>
    public class UIPicPreviewManager
    {
        private static UIPicPreviewManager _instance;

        public static UIPicPreviewManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UIPicPreviewManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 预览的图片地址
        /// </summary>
        public string[] Pics = new string[0];

        public void ShowPics(string[] pics)
        {
            // A null or empty list opens nothing and keeps the previous Pics.
            if (pics == null || pics.Length == 0)
            {
                return;
            }
            Pics = pics;
            GUIFrontUIManager.Instance.OpenUI<UICtrlPicPreview>();
        }

        public void ClearPicsPreview()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlPicPreview>();
            Pics = new string[0];
        }
    }
}
