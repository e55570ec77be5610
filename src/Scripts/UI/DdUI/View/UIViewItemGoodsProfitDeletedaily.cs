/*
 * Deal-record row in delete mode: date, type, count and price labels, checked and unchecked
 * sprites, and two button handlers forwarding to uictrl.
 */
using UnityEngine;

namespace E
{
    public class UIViewItemGoodsProfitDeletedaily : UIItemBase
    {
        public UILabel dealDate;
        public UILabel dealType;
        public UILabel dealCount;
        public UILabel dealPrice;
        public GameObject unCheckSprite;
        public GameObject checkSprite;

        public UICtrlItemGoodsProfitDeletedaily uictrl;

        public void OnClickCheckButton()
        {
            uictrl.OnClickCheckButton();
        }

        public void OnClickUncheckButton()
        {
            uictrl.OnClickUncheckButton();
        }
    }
}
