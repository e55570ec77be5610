/*
 * Dzp holding row with value and profit labels; NGUI's OnClick message opens the dzp profit panel
 * through uictrl.
 */
using UnityEngine;

namespace E
{
    public class UIViewItemDzpProfit : UIItemBase
    {
        public UILabel dzpName;
        public UILabel dzpvalue;
        public UILabel floatProfit;
        public UILabel floatProfitPercent;
        public UILabel accumuProfit;
        public UILabel accumuProfitPercent;

        public UICtrlItemDzpProfit uictrl;
        
        void OnClick()
        {
            uictrl.OpenDzpProfitPanel();
        }
    }
}
