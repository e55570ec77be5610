using UnityEngine;

namespace E
{
    /// <summary>
    /// Ui ctrl item pre warning.
    /// </summary>
    public class UICtrlItemPreWarning : UICtrlViewItemBase<UIViewItemPreWarning>
    {
        private PreWarning _data;

        public PreWarning Data
        {
            set { this._data = value; UpdateItem(); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="E.UICtrlItemPreWarning"/> is edit.
        /// </summary>
        /// <value><c>true</c> if is edit; otherwise, <c>false</c>.</value>
        private bool _isEdit;
        public bool IsEdit
        {
            set { _isEdit = value; UpdateState(); }
            get { return _isEdit; }
        }

        #region UnityMethod
        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }

            _cachedView.uictrl = this;
            return true;
        }
        #endregion

        /// <summary>
        /// Updates the item.
        /// </summary>
        public void UpdateItem()
        {
            if (_data == null)
            {
                this._uiTrans.gameObject.SetActive(false);
            }
            else
            {
                this._uiTrans.gameObject.SetActive(true);
                _cachedView.GoodsNameLabel.text = _data.GoodsName;
                _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(_data.DzpId);
            }
        }

        /// <summary>
        /// Updates the state.
        /// </summary>
        private void UpdateState()
        {
            _cachedView.DeleteButton.gameObject.SetActive(_isEdit);
        }

        public void OnDeleteClickHandler()
        {
            UserManager.Instance.DeletePreWarning(_data.Id);
        }
    }
}
