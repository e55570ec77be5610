/*
 * Builds a fixed column of 20 group items when the UI initialises.
 */
using UnityEngine;
using E;

namespace E
{
    [UICtrlBase]
    public class UICtrlGroup : UICtrlViewRelateBase<UIViewGroup>
    {
        public UICtrlGroup()
        {

        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            // Items are spaced 120 units down from GroupRoot and are not kept in any field.
            int count = 20;
            for (int i = 0; i < count; i++)
            {
                UICtrlItemGroup item = new UICtrlItemGroup();
                item.Init(_cachedView.GroupRoot, new Vector3(0, -i * 120));
            }
            return true;
        }
    }
}
