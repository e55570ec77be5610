/*
 * Shows a key and value pair whose background grows with the taller of its two labels.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemF10 : UICtrlViewItemBase<UIViewItemF10>
    {
        public UICtrlItemF10()
        {
        }
        public float Height
        {
            get
            {
                return _cachedView.Bg.height;
            }
        }

        public void SetTitle(string key, string value)
        {
            _cachedView.TitleLabel.text = key;
            _cachedView.TitleLabel1.text = value;
            // The background is 36 taller than the taller label, so labels of 40 and 60 give 96,
            // which Height then reports for layout.
            if (_cachedView.TitleLabel.height >= _cachedView.TitleLabel1.height)
            {
                _cachedView.Bg.height = _cachedView.TitleLabel.height + 36;
            }
            else
            {
                _cachedView.Bg.height = _cachedView.TitleLabel1.height + 36;
            }
        }
    }
}
