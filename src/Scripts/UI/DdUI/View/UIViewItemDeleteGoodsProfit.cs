/*
 * Row view for a goods holding in delete mode: eight figure labels, and a button handler that
 * forwards to uictrl.
 */
using UnityEngine;

namespace E
{
    public class UIViewItemDeleteGoodsProfit : UIItemBase
    {
        public UILabel GoodsName;
        public UILabel GoodsIndex;
        public UILabel GoodsValue;
        public UILabel GoodsCount;
        public UILabel CurPrice;
        public UILabel CostPrice;
        public UILabel FloatProfit;
        public UILabel FloatProfitPercent;

        public UICtrlItemDeleteGoodsProfit uictrl;

        public void OnButtonClickHandler()
        {
            uictrl.OnButtonClickHandler();
        }
    }
}
