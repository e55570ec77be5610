// -----------------------------------------------
// intro: ui view, do not include any logic code
// -----------------------------------------------

using UnityEngine;
    
namespace E
{
    [UIAttribute("UIPrefab/GetMyMessage", EUILayerID.Fixed, false)]
    public class UIViewGetMyMessagepanel : UIViewBase
    {
        public UIScrollViewDragToRefresh ScrollView;
        public Transform ItemRoot;

        public UIWidget refresh;
        public UILabel titleName;


        
    }
}
