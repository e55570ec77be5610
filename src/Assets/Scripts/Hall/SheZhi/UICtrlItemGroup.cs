/*
 * Item controller for UIViewItemGroup that adds nothing to its base class.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemGroup : UICtrlViewItemBase<UIViewItemGroup>
    {
       
        
    }
}
