/*
 * A row for one goods in a holdings list with a delete action. Setting Data fills the row at once,
 * and a click passes the goods' dzpid and goodsid to the owning UICtrlDzpProfitIndex. Float profit
 * and current price are colored by sign: red above zero, green below, gray at zero. A null record
 * shows "--" in every text field.
 */
using UnityEngine;
using LitJson;

namespace E
{
    public class UICtrlItemDeleteGoodsProfit : UICtrlViewItemBase<UIViewItemDeleteGoodsProfit>
    {
        ProfitGoodsInfo _data;
        /// <summary>
        /// Set by the owner after creating the row; while it is null, clicks are ignored.
        /// </summary>
        public UICtrlDzpProfitIndex uictrl;

        public UICtrlItemDeleteGoodsProfit() { }

        /// <summary>
        /// Write-only and redraws immediately, so assign it only after Init has created the view.
        /// </summary>
        public ProfitGoodsInfo Data
        {
            set
            {
                _data = value;
                UpdateItem();
            }
        }
        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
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
                _cachedView.GoodsName.text = _data.goodsname;
                _cachedView.GoodsIndex.text = _data.goodsindex.ToString();
                _cachedView.GoodsValue.text = CommonTools.ProfitGetYi(_data.value);
                _cachedView.GoodsCount.text = CommonTools.ProfitGetYi(_data.count);
                _cachedView.CurPrice.text = CommonTools.ProfitGetYi(_data.curprice);
                _cachedView.CostPrice.text = CommonTools.ProfitGetYi(_data.costprice);
                _cachedView.FloatProfit.text = CommonTools.ProfitGetYi(_data.floatprofit);
                // Nonzero percentages are fractions scaled by 100 with a "%" suffix, e.g. -0.031
                // shows ProfitGetYi(-3.1) + "%" in green. Zero prints the raw value without
                // ProfitGetYi or "%".
                if (_data.floatprofitpercent > 0)
                {
                    _cachedView.FloatProfit.color = new Color(251 / 255.0f, 99 / 255.0f, 98 / 255.0f);
                    _cachedView.FloatProfitPercent.color = new Color(251 / 255.0f, 99 / 255.0f, 98 / 255.0f);
                    _cachedView.FloatProfitPercent.text = "+" + CommonTools.ProfitGetYi(_data.floatprofitpercent * 100) + "%";
                }
                else if (_data.floatprofitpercent < 0)
                {
                    _cachedView.FloatProfit.color = new Color(77 / 255.0f, 175 / 255.0f, 124 / 255.0f);
                    _cachedView.FloatProfitPercent.color = new Color(77 / 255.0f, 175 / 255.0f, 124 / 255.0f);
                    _cachedView.FloatProfitPercent.text = CommonTools.ProfitGetYi(_data.floatprofitpercent * 100) + "%";
                }
                else
                {
                    _cachedView.FloatProfit.color = new Color(175 / 255.0f, 175 / 255.0f, 175 / 255.0f);
                    _cachedView.FloatProfitPercent.color = new Color(175 / 255.0f, 175 / 255.0f, 175 / 255.0f);
                    _cachedView.FloatProfitPercent.text = _data.floatprofitpercent.ToString();
                }
                // topdown affects only the current price color, not its text.
                if (_data.topdown > 0)
                {
                    _cachedView.CurPrice.color = new Color(251 / 255.0f, 99 / 255.0f, 98 / 255.0f);
                }
                else if (_data.topdown < 0)
                {
                    _cachedView.CurPrice.color = new Color(77 / 255.0f, 175 / 255.0f, 124 / 255.0f);
                }
                else
                {
                    _cachedView.CurPrice.color = new Color(175 / 255.0f, 175 / 255.0f, 175 / 255.0f);
                }
            }
            else
            {
                // Only the texts are reset; the colors keep whatever the previous data set.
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

        /// <summary>
        /// Forwards this row's dzpid and goodsid to the owner's OnClickDeleteButton.
        /// </summary>
        public void OnButtonClickHandler()
        {
            if (uictrl == null)
            {
                return;
            }
            uictrl.OnClickDeleteButton(_data.dzpid, _data.goodsid);
        }
    }
}
