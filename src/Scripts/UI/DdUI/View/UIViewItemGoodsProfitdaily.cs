/*
 * Deal-record row with date, type, count and price labels; clicking the row forwards to uictrl.
 */
using UnityEngine;

namespace E
{
    public class UIViewItemGoodsProfitdaily : UIItemBase
    {
        public UILabel dealDate;
        public UILabel dealType;
        public UILabel dealCount;
        public UILabel dealPrice;

        public UICtrlItemGoodsProfitdaily uictrl;

        void OnClick()
        {
            uictrl.OnButtonClickHandler();
        }
    }
}
