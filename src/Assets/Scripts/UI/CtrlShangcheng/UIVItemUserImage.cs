// -----------------------------------------------
// intro: ui view, do not include any logic code
// -----------------------------------------------

using UnityEngine;
    
namespace E
{
    [UIAttribute("UIPrefab/YonghuTouxiang_Li")]
    public class UIViewItemChooseImage : UIViewBase
    {
        public UISprite Image;
    }
}
