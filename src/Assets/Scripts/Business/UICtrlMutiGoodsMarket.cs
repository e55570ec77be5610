/*
 * A panel controller tied to UIViewMutiGoodsMarket that adds no behaviour beyond its base.
 */
using UnityEngine;
using E;

namespace E
{
    [UICtrlBase]
    public class UICtrlMutiGoodsMarket : UICtrlViewRelateBase<UIViewMutiGoodsMarket>
    {


        public UICtrlMutiGoodsMarket()
        {
            
        }
    }
}
