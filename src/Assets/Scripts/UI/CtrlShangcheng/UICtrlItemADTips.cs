/*
 * Item controller whose Pos property stores a position and immediately moves the view's transform
 * to it.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemADTips : UICtrlViewItemBase<UIViewItemADTips>
    {
        private Vector3 _pos;

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
                return false;
            _cachedView.uictrl = this;
            return true;
        }

        public Vector3 Pos
        {
            get { return _pos; }
            set
            {
                _pos = value;
                _cachedView.transform.localPosition = _pos;
            }
        }
    }
}
