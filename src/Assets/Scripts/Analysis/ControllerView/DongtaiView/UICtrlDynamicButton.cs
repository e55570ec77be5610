/*
 * Floating front-UI button that toggles _tag between Message and Bar and sets the title text from
 * it. It keeps the scroll view's position and clip offset across close and open through the
 * PlayerPrefs key "ButtonPos". Close writes the four floats as comma-separated, invariant-culture
 * text; Open parses them back. A click closes the button, flips the tag, notifies UICtrlMainTag
 * and reopens it, so each toggle runs that save-and-restore.
 */
using System.Globalization;
using System.Text;
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlDynamicButton : UICtrlViewRelateBase<UIViewDynamicButton>
    {
        public static UICtrlDynamicButton Instance
        {
            get
            {
                UICtrlDynamicButton t = _instance == null ? GUIManager.Instance.GetUI<UICtrlDynamicButton>() : _instance;
                _instance = t;
                return t;
            }
        }

        public EMainTag IndexTag
        {
            get
            {
                return _tag;
            }
        }

        private static UICtrlDynamicButton _instance;
        private EMainTag _tag = EMainTag.Message;
        private StringBuilder sb = new StringBuilder();

        public override void Awake()
        {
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
            if (_tag == EMainTag.Message)
            {
                _cachedView.title.text = "贴吧";
            }
            else
            {
                _cachedView.title.text = "动态";
            }
            // The fallback is sb's content, which is empty before the first Close. Empty text
            // skips the restore. A saved value needs at least four invariant-culture numbers, for
            // example "12.5,-40,0,40".
            string temp = PlayerPrefs.GetString("ButtonPos", sb.ToString());
            if (!string.IsNullOrEmpty(temp))
            {
                string[] tmp = temp.Split(',');
                float x_one = (float)double.Parse(tmp[0], CultureInfo.InvariantCulture);
                float y_one = (float)double.Parse(tmp[1], CultureInfo.InvariantCulture);
                float x_two = (float)double.Parse(tmp[2], CultureInfo.InvariantCulture);
                float y_two = (float)double.Parse(tmp[3], CultureInfo.InvariantCulture);

                _cachedView.scrollView.transform.localPosition = new Vector2(x_one, y_one);
                _cachedView.scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(x_two, y_two);
            }
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            // Clears sb and the old key, then saves the current position and clip offset.
            sb.Remove(0, sb.Length);
            PlayerPrefs.DeleteKey("ButtonPos");
            float x_one = _cachedView.scrollView.transform.localPosition.x;
            float y_one = _cachedView.scrollView.transform.localPosition.y;
            float x_two = _cachedView.scrollView.GetComponent<UIPanel>().clipOffset.x;
            float y_two = _cachedView.scrollView.GetComponent<UIPanel>().clipOffset.y;
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", x_one, y_one, x_two, y_two);
            PlayerPrefs.SetString("ButtonPos", sb.ToString());
            PlayerPrefs.Save();

            return true;
        }

        public void OnClickDynamicButton()
        {
            // Closing first saves the position. The reopen at the end restores it, and Open then
            // sets the title again from the new _tag.
            GUIFrontUIManager.Instance.CloseUI<UICtrlDynamicButton>(false);
            if (_tag == EMainTag.Message)
            {
                _tag = EMainTag.Bar;
                _cachedView.title.text = "贴吧";
            }
            else
            {
                _tag = EMainTag.Message;
                _cachedView.title.text = "动态";
            }
            UICtrlMainTag.Instance.OnMessageClickHandler();
            GUIFrontUIManager.Instance.OpenUI<UICtrlDynamicButton>(null, false);
        }
    }
}
