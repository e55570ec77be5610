// -----------------------------------------------
// intro: ui view, do not include any logic code
// -----------------------------------------------

using UnityEngine;
    
namespace E
{
    [UIAttribute("UIPrefab/YonghuTouxiang", EUILayerID.Active, false)]
    public class UIViewChooseImagePanel : UIViewBase
    {
        public UIScrollViewDragToRefresh ScrollView;
        public Transform ItemRoot;
        public UILabel changLabel;
        public GameObject Duihuanok;
    }
}
