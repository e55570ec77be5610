/*
 * Shows one deal of a goods item as date, type, count and price, with placeholders when Data is
 * null. A click passes the deal and its id to the UICtrlGoodsProfitChangeInfo singleton, marked as
 * coming from the goods deal list, and then opens the deal info panel.
 */
using UnityEngine;

namespace E
{
   public class UICtrlItemGoodsProfitdaily : UICtrlViewItemBase<UIViewItemGoodsProfitdaily>
   {

        private ProfitDealInfo _data;
		
        public UICtrlItemGoodsProfitdaily()
        {
            
        }

        public ProfitDealInfo Data
        {
            set
            {
                _data = value;
                UpdateItem();
            }
        }
       

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (base.Init(parent, pos) == false)
            {
                return false;
            }
            _cachedView.uictrl = this;
            return true;
        }
		
		public void UpdateItem()
		{
            if (_data != null)
            {
                _cachedView.dealDate.text = _data.dealdate;
                // Any deal type other than Buy or Sale keeps the type label's previous text.
                if (_data.dealtype == ProfitType.Buy)
                {
                    _cachedView.dealType.text = "买入";
                }
                else if (_data.dealtype == ProfitType.Sale)
                {
                    _cachedView.dealType.text = "卖出";
                }
				_cachedView.dealCount.text= _data.dealcount.ToString();
                _cachedView.dealPrice.text= _data.dealprice.ToString();
			}
            else
            {
                _cachedView.dealDate.text = "--";
                _cachedView.dealType.text = "--";
                _cachedView.dealCount.text ="--";
                _cachedView.dealPrice.text ="--";
            }
		}



          public void OnButtonClickHandler()
        {
             // The deal, the FromDealofGoods flag and the id are all placed on the singleton
             // before OpengoodsDealInfopanel is called.
             UICtrlGoodsProfitChangeInfo.Instance.DealInfo = _data;
             UICtrlGoodsProfitChangeInfo.Instance.FromDealofGoods = true;
             UICtrlGoodsProfitChangeInfo.Instance.Id = _data.id;
             UICtrlSelfOption.Instance.OpengoodsDealInfopanel();
			
		}
       

    } 
}
