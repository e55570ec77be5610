/*
 * Shows one goods row in a profit list. Assigning Data stores a ProfitGoodsInfo and redraws the
 * row through UpdateItem, formatting amounts with CommonTools.ProfitGetYi. The sign of
 * floatprofitpercent colours the profit pair, and the sign of topdown colours the current price.
 * Clicking a filled row, when allowed, opens the goods profit panel, hands the goods id to two
 * profit singletons and requests that goods' deal list from ProfitData.
 */
using UnityEngine;

namespace E
{
   public class UICtrlItemGoodsProfit : UICtrlViewItemBase<UIViewItemGoodsProfit>
    {

        private ProfitGoodsInfo _data;
        /// <summary>
        /// Starts true; false makes OnButtonClickHandler ignore clicks.
        /// </summary>
        private bool canClick=true;
        /// <summary>
        /// When true, the row's separator line is hidden. It is read only during a non-null redraw,
        /// so it must be set before Data to take effect.
        /// </summary>
        public bool IsUnLine;
		
        public UICtrlItemGoodsProfit()
        {
            
        }
 
        /// <summary>
        /// Write-only; each assignment redraws immediately, and null switches the row to
        /// placeholders.
        /// </summary>
        public ProfitGoodsInfo Data
        {
            set
            {
                _data = value;
                UpdateItem();
            }
        }


        public bool CanClick
        {
            set
            {
                canClick = value;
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
                // Line visibility is refreshed only here, so the placeholder branch keeps whatever
                // state the last real data set.
                _cachedView.line.gameObject.SetActive(!IsUnLine);
				_cachedView.GoodsName.text= _data.goodsname;
                _cachedView.GoodsIndex.text=_data.goodsindex.ToString();
                _cachedView.GoodsValue.text= CommonTools.ProfitGetYi(_data.value);
                _cachedView.GoodsCount.text= CommonTools.ProfitGetYi(_data.count);
                _cachedView.CurPrice.text= CommonTools.ProfitGetYi(_data.curprice);
                _cachedView.CostPrice.text= CommonTools.ProfitGetYi(_data.costprice);
                _cachedView.FloatProfit.text= CommonTools.ProfitGetYi(_data.floatprofit);


                // The fraction is scaled to a percentage, e.g. -0.031 becomes -3.1 with a trailing
                // percent sign; only positive values get an explicit plus.
                if (_data.floatprofitpercent > 0)
                {
                     
                   _cachedView.FloatProfit.color = new Color(224f/255f,62f/255f,63f/255f);
                   _cachedView.FloatProfitPercent.color = new Color(224f/255f,62f/255f,63f/255f);
                   _cachedView.FloatProfitPercent.text= "+"+CommonTools.ProfitGetYi(_data.floatprofitpercent * 100)+"%";
                }
                else  if (_data.floatprofitpercent<0)
                {
                    _cachedView.FloatProfit.color = new Color(77f / 255f, 175f / 255f, 124f / 255f);
                    _cachedView.FloatProfitPercent.color = new Color(77f / 255f, 175f / 255f, 124f /255f);

                    _cachedView.FloatProfitPercent.text = CommonTools.ProfitGetYi(_data.floatprofitpercent * 100) + "%";
                }
                else
                {
                    _cachedView.FloatProfit.color = new Color(175f / 255f, 175f / 255f, 175f / 255f);
                    _cachedView.FloatProfitPercent.color = new Color(175f / 255f, 175f / 255f, 175f / 255f);
                    _cachedView.FloatProfitPercent.text = _data.floatprofitpercent.ToString();
                }
                 // The current price colour follows topdown alone, independent of the profit
                 // percentage above: red tint above zero, green below, grey at zero.
                 if (_data.topdown>0)
                 {
                    _cachedView.CurPrice.color = new Color(224f / 255f, 62f / 255f, 63f /255f);
                 }
                 else if (_data.topdown <0)
                 {
                     _cachedView.CurPrice.color = new Color(77f / 255f, 175f / 255f, 124f / 255f);
                 }
                 else
                 {
                    _cachedView.CurPrice.color = new Color(175f / 255f, 175f / 255f, 175f / 255f);
                 }
					
			}
            else
            {
                // Only text is reset; label colours and the separator line keep their previous
                // state.
                _cachedView.GoodsName.text = "--";
                _cachedView.GoodsIndex.text = "--";
                _cachedView.GoodsValue.text = "--";
                _cachedView.GoodsCount.text = "--";
                _cachedView.CurPrice.text = "--";
                _cachedView.CostPrice.text = "--";
                _cachedView.FloatProfit.text = "--";
                _cachedView.FloatProfitPercent.text = "--";
            }
		}

          public void OnButtonClickHandler()
        {
              if (_data == null)
              {
                  return;
              }

              if (canClick)
              {
                  // UICtrlGoodsProfitChangeInfo and UICtrlGoodsProfitIndex both receive the same
                  // goods id before the deal list request goes out.
                  UICtrlSelfOption.Instance.OpenGoodsProfitPanel();
                  UICtrlGoodsProfitChangeInfo.Instance.GoodsId = _data.goodsid;
                  UICtrlGoodsProfitIndex.Instance.GoodsId = _data.goodsid;
                  AppManager.Instance.ProfitData.SendGetGoodsDealInfoListRequest(4, _data.goodsid);
              }
		}
    } 
}
