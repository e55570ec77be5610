// -----------------------------------------------
// intro: ui view, do not include any logic code
// -----------------------------------------------

using UnityEngine;
    
namespace E
{
    [UIAttribute("UIPrefab/HBWodeHongbiXiangqingList")]
    public class UIViewItemCoinDetailList : FaceViewBase
    {
        public UILabel time;
        public UILabel content;
        public UILabel changNum;
        public UICtrlItemCoinDetailList uictrl;

    }
}
