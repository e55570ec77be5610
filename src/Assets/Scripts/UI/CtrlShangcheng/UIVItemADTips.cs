// -----------------------------------------------
// intro: ui view, do not include any logic code
// -----------------------------------------------

using UnityEngine;

namespace E
{
    [UIAttribute("UIPrefab/HBDH_TansChuang_Yulebar", EUILayerID.Top, false)]
    public class UIViewItemADTips : UIViewBase
    {
        public UISprite background;
        public Transform count;
    }
}
