/*
 * Renders one tab button for a DzpConfig in the index panel. Setting Data fills in the name and
 * sizes the underline and background from the label width. IsSelect switches the colour and
 * underline, and a click asks the owning panel to change to this entry's id.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemDongtaiDzpButton : UICtrlViewItemBase<UIViewItemDongtaiDzpButton>
    {
        public DzpConfig Data
        {
            get { return _data; }
            set { _data = value; UpdateItem(); }
        }
        public bool IsSelect
        {
            set
            {
                _isSelected = value;
                if (_isSelected)
                {
                    _cachedView.DzpName.color = UIConstDefine.RedLabelColor;
                    _cachedView.line.gameObject.SetActive(true);
                }
                else
                {
                    _cachedView.DzpName.color = UIConstDefine.GreyLabelColor;
                    _cachedView.line.gameObject.SetActive(false);
                }
            }
        }
        public int Height
        {
            get
            {
                // Derived from the label width plus 50, matching the background width set in
                // UpdateItem; a 120-wide label gives 170.
                int height = 50;
                height += _cachedView.DzpName.width;
                return height;
            }
        }
        /// <summary>
        /// Must be assigned before any click, since the click handler calls it directly.
        /// </summary>
        public UICtrlDongtaiIndexPanel uictrl;
        private DzpConfig _data;
        private bool _isSelected;

        public UICtrlItemDongtaiDzpButton()
        { }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos)) return false;
            _cachedView.uictrl = this;
            return true;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                _cachedView.DzpName.text = _data.dzpName;
                _cachedView.line.width = _cachedView.DzpName.width;
                _cachedView.bg.width = _cachedView.DzpName.width + 50;
            }
            else
            {
                // A null config hides the item, and a later non-null config does not make it
                // visible again.
                this._uiTrans.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 点击按钮
        /// </summary>
        public void OnClickDzpNameHandler()
        {
            // Passes this entry's dzpId, so Data must be set when clicked.
            uictrl.ChangeDzp(_data.dzpId);
        }
    }
}
