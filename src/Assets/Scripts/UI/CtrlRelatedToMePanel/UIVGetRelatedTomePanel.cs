// -----------------------------------------------
// intro: ui view, do not include any logic code
// -----------------------------------------------

using UnityEngine;
    
namespace E
{
    [UIAttribute("UIPrefab/HBGetRelatedTomePanel", EUILayerID.Fixed, false)]
    public class UIViewGetRelatedTomePanel : UIViewBase
    {
        public UIScrollViewDragToRefresh ScrollView;
        public Transform ItemRoot;
        public  GameObject RedDot;
        public  GameObject notip;
    }
}
