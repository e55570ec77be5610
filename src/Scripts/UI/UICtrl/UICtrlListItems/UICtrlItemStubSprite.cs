/*
 * Shows one record row. The date label gets the full time string, and the time label gets the part
 * from its first space onward. The type and info labels are prefixed with the color string. Null
 * data fills every label with "--" and greys type and info.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemStubSprite : UICtrlViewItemBase<UIViewItemStubSprite>
    {
        StubSprite _data;
        public StubSprite Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateItem();
            }
        }

        void UpdateItem()
        {
            if (_data != null)
            {
                _cachedView.date.text = _data.time;
                // Keeps the leading space. For "A B" this shows " B". A time string without a
                // space gives IndexOf -1, and Substring(-1) throws.
                _cachedView.time.text = _data.time.Substring(_data.time.IndexOf(" "));
                _cachedView.type.text = _data.color + _data.type;
                _cachedView.info.text = _data.color + _data.info;             
            }
            else
            {
                _cachedView.date.text = "--";
                _cachedView.time.text = "--";
                _cachedView.type.text = "--";
                _cachedView.info.text = "--";
                _cachedView.type.color = UIConstDefine.Grey1LabelColor;
                _cachedView.info.color = UIConstDefine.Grey1LabelColor;
            }
        }
    }
}
