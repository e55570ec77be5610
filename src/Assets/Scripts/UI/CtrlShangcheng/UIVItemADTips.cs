// -----------------------------------------------
// intro: ui view, do not include any logic code
// -----------------------------------------------

using UnityEngine;

namespace E
{
    [UIAttribute("UIPrefab/HBDH_TansChuang_Yulebar", EUILayerID.Top, false)]
    public class UIViewItemADTips : UIItemBase
    {
        public UICtrlItemADTips uictrl;
        public UISprite background;
        public Transform count;
    }
}
