// -----------------------------------------------
// intro: ui view, do not include any logic code
// -----------------------------------------------

using UnityEngine;

namespace E
{
    /// <summary>
    /// num shows the quantity; changSprite and changLabel show the exchange button's tint and text;
    /// button is the collider enabled only when exchange is allowed.
    /// </summary>
    [UIAttribute("UIPrefab/HBDhShangChengXiangQing", EUILayerID.Active, false)]
    public class UIViewHBGoodsDetailsPanel : UIViewBase
    {
        public UITexture image;
        public UILabel title;
        public UILabel price1;
        public UILabel detailsLabel;
        public UILabel num;
        public UILabel changLabel;
        public UISprite changSprite;
        public UISprite downsprite;
        public BoxCollider button;

    }
}
