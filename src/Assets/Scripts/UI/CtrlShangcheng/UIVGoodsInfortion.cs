// -----------------------------------------------
// intro: ui view, do not include any logic code
// -----------------------------------------------

using UnityEngine;

namespace E
{
    /// <summary>
    /// ground and bg are resized from the address label's height, and scrollview is enabled only
    /// when bg exceeds 1044; surebutton is turned off after sending.
    /// </summary>
    [UIAttribute("UIPrefab/HBDhShangChengDingDan", EUILayerID.Active, false)]
    public class UIViewHBGoodsInfortionPanel : UIViewBase
    {
        public UILabel goodsName;
        public UILabel num;
        public UILabel userName;
        public UILabel telephone;
        public UILabel zipcode;
        public UILabel address;
        public UIScrollView scrollview;
        public UISprite ground;
        public UISprite bg;
        public BoxCollider surebutton;
    }
}
