/*
 * Shows one deal row in a list where the user marks deals for deletion. The check and uncheck
 * buttons swap two sprites and write the mark into isordelete on every entry of the shared
 * ProfitDealInfoList whose id matches this row. They then notify the owning
 * UICtrlGoodsProfitIndex. Every redraw and every RefreshButton call show the row unchecked again.
 */
using UnityEngine;

namespace E
{
   public class UICtrlItemGoodsProfitDeletedaily : UICtrlViewItemBase<UIViewItemGoodsProfitDeletedaily>
   {

        private ProfitDealInfo _data;

        /// <summary>
        /// Owner notified after each mark change; it must be set before either check button is
        /// clicked.
        /// </summary>
        public UICtrlGoodsProfitIndex uictrl;
		
        public UICtrlItemGoodsProfitDeletedaily()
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
              // Each redraw starts unchecked, whatever isordelete holds for this deal in the
              // shared list.
              _cachedView.checkSprite.SetActive(false);
              _cachedView.unCheckSprite.SetActive(true);

            if (_data != null)
            {
                 _cachedView.dealDate.text = _data.dealdate;
                // A deal type other than Buy or Sale leaves the type label with its previous text.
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
             
			
		}

        /// <summary>
        /// Clicking the checked state clears the mark; the loop walks the whole list, so every
        /// entry sharing this id is updated.
        /// </summary>
        public void OnClickCheckButton()
        {
            _cachedView.checkSprite.SetActive(false);
            _cachedView.unCheckSprite.SetActive(true);

            var  listdata = AppManager.Instance.ProfitData.ProfitDealInfoList;

            for (int i = 0; i < listdata.Count; i++)
            {
                if (_data.id==listdata[i].id)
                {
                     listdata[i].isordelete = false;
                }
            }
            uictrl.OnClickCheckButton();
        }

        public void OnClickUncheckButton()
        {
            _cachedView.checkSprite.SetActive(true);
            _cachedView.unCheckSprite.SetActive(false);

            var listdata = AppManager.Instance.ProfitData.ProfitDealInfoList;

            for (int i = 0; i < listdata.Count; i++)
            {
                if (_data.id==listdata[i].id)
                {
                    listdata[i].isordelete = true;
                }
            }
            uictrl.OnClickCheckButton();
        }

        /// <summary>
        /// Resets only the sprites; the isordelete flags in the shared list are left as they are.
        /// </summary>
        public void RefreshButton()
        {
              _cachedView.checkSprite.SetActive(false);
            _cachedView.unCheckSprite.SetActive(true);
        }
       

    } 
}
