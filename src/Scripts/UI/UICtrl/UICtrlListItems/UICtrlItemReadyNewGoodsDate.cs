/*
 * Header row for the new-goods list. UpdateItem puts its three strings into the date label and the
 * two title labels, in that order.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemReadyNewGoodsDate :UICtrlViewItemBase<UIViewItemReadyNewGoodsDate>
    {
        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }

            return true;
        }

        public void UpdateItem(string title1, string title2, string title3)
        {
            _cachedView.DateLabel.text = title1;
            _cachedView.Title1Label.text = title2;
            _cachedView.Title2Label.text = title3;
        }
    }
}
