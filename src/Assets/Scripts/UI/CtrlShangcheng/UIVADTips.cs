// -----------------------------------------------
// intro: ui view, do not include any logic code
// -----------------------------------------------

using UnityEngine;

namespace E
{
    [UIAttribute("UIPrefab/HBDuiHuanCheNggong", EUILayerID.Top, false)]
    public class UIViewADTips : UIViewBase
    {
        public UIWidget _widget;

        public GameObject Duihuanok;

        public GameObject Duihuandefeat;
    }
}
