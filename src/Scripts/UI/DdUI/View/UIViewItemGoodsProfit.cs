/*
 * Goods holding row with figure labels and a line sprite; NGUI's OnClick message on the row
 * forwards to uictrl.OnButtonClickHandler.
 */
using UnityEngine;

namespace E
{
    public class UIViewItemGoodsProfit : UIItemBase
    {
        public UILabel GoodsName;
        public UILabel GoodsIndex;
        public UILabel GoodsValue;
        public UILabel GoodsCount;
        public UILabel CurPrice;
        public UILabel CostPrice;
        public UILabel FloatProfit;
        public UILabel FloatProfitPercent;
        public UISprite line;

        public UICtrlItemGoodsProfit uictrl;

        void OnClick()
        {
            uictrl.OnButtonClickHandler();
        }
    }
}
