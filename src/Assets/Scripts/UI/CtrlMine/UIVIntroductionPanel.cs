/*
 * View holding the introduction panel's counter label and text input.
 */
using UnityEngine;

namespace E
{
    [UIAttribute("UIPrefab/YonghuZiliao", EUILayerID.Active, false)]
    public class UIViewIntroductionPanel : UIViewBase
    {
        public UILabel contentNum;
        public UIInput ContentInput;

        

    }
}
