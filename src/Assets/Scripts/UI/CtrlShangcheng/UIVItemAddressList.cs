// -----------------------------------------------
// intro: ui view, do not include any logic code
// -----------------------------------------------

using UnityEngine;
    
namespace E
{
    /// <summary>
    /// editorTrans, bg and line are placed or sized from the address label's height; defaultButton
    /// is disabled for the address already marked default.
    /// </summary>
    [UIAttribute("UIPrefab/HBDhShangChengDingDan_Li")]
    public class UIViewItemAddressList : UIViewBase
    {
        public UILabel userName;
        public UILabel userPhone;
        public UISprite defaultSprite;
        public UILabel defaultLabel;
        public UILabel address;
        public Transform editorTrans;
        public BoxCollider defaultButton;
        public UISprite bg;
        public UISprite line;
   
    }
}
