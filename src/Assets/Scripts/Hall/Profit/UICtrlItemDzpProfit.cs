/*
 * Drives one row of a profit list for a single dzp entry. Assigning Data stores a ProfitDzpInfo
 * and immediately redraws the row's six labels through UpdateItem. Amounts go through
 * CommonTools.ProfitGetYi, and the sign of each percentage picks the colour shared by an amount
 * label and its percentage label. A click on a filled row, when CanClick allows it, opens the dzp
 * profit panel. It then seeds the UICtrlDzpProfitIndex singleton with this row's name and value,
 * refreshes that singleton, and asks ProfitData for that dzp's goods list.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemDzpProfit : UICtrlViewItemBase<UIViewItemDzpProfit>
    {

        /// <summary>
        /// Row currently shown; null means the row shows placeholders and ignores clicks.
        /// </summary>
        private ProfitDzpInfo _data;
        /// <summary>
        /// Starts true; only OpenDzpProfitPanel reads it, so false makes the row display-only.
        /// </summary>
        private bool canClick = true;



        /// <summary>
        /// Write-only; every assignment, null included, redraws the row at once.
        /// </summary>
        public ProfitDzpInfo Data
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

        /// <summary>
        /// Returns false without linking the view when base setup fails; otherwise gives the cached
        /// view a reference back to this controller.
        /// </summary>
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
                _cachedView.dzpName.text = _data.dzpname;
                _cachedView.dzpvalue.text = CommonTools.ProfitGetYi(_data.value);
                _cachedView.floatProfit.text = CommonTools.ProfitGetYi(_data.floatprofit);
                _cachedView.accumuProfit.text = CommonTools.ProfitGetYi(_data.allProfit);
                // Colour follows the sign of floatprofitpercent, not of floatprofit, for both
                // labels. The fraction is scaled by 100, e.g. 0.052 becomes 5.2 before formatting
                // and is shown with a leading plus and trailing percent sign. The tint is red for
                // positive, green for negative and grey for exactly zero.
                if (_data.floatprofitpercent > 0)
                {
                    _cachedView.floatProfitPercent.text = "+" + CommonTools.ProfitGetYi(_data.floatprofitpercent * 100) + "%";
                    _cachedView.floatProfit.color = new Color(224f / 255f, 62f / 255f, 63f / 255f);
                    _cachedView.floatProfitPercent.color = new Color(224f / 255f, 62f / 255f, 63f / 255f);
                }
                else if(_data.floatprofitpercent <0)
                {
                      _cachedView.floatProfitPercent.text = CommonTools.ProfitGetYi(_data.floatprofitpercent * 100) + "%";
                      _cachedView.floatProfit.color = new Color( 77f/ 255f, 175f/ 255f, 124f/ 255f);
                      _cachedView.floatProfitPercent.color = new Color(77f / 255f, 175f / 255f, 124f / 255f);
                }
                else
                {
                    // Zero is written with plain ToString, without ProfitGetYi formatting or a
                    // percent sign.
                    _cachedView.floatProfitPercent.text = _data.floatprofitpercent.ToString();
                    _cachedView.floatProfit.color = new Color(175f / 255f, 175f / 255f, 175f / 255f);
                    _cachedView.floatProfitPercent.color = new Color(175f / 255f, 175f / 255f, 175f / 255f);
                }



                // Same sign-to-colour rule, applied to the accumulated profit pair.
                if (_data.accumulativeprofitpersent > 0)
                {
                    _cachedView.accumuProfitPercent.text = "+" + CommonTools.ProfitGetYi(_data.accumulativeprofitpersent * 100) + "%";
                    _cachedView.accumuProfit.color = new Color(224f / 255f, 62f / 255f, 63f / 255f);
                    _cachedView.accumuProfitPercent.color = new Color(224f / 255f, 62f / 255f, 63f / 255f);
                }
                else if(_data.accumulativeprofitpersent < 0)
                {
                    _cachedView.accumuProfitPercent.text = CommonTools.ProfitGetYi(_data.accumulativeprofitpersent*100) + "%";
                    _cachedView.accumuProfit.color = new Color( 77f/ 255f, 175f/ 255f, 124f/ 255f);
                    _cachedView.accumuProfitPercent.color = new Color( 77f/ 255f, 175f/ 255f, 124f/ 255f);
                }
                else
                {
                    _cachedView.accumuProfitPercent.text = _data.accumulativeprofitpersent.ToString();
                    _cachedView.accumuProfit.color = new Color(175f / 255f, 175f / 255f, 175f / 255f);
                    _cachedView.accumuProfitPercent.color = new Color(175f / 255f, 175f / 255f, 175f / 255f);
                }
            }
            else
            {
                // Placeholders replace only text; colours from the last non-null data stay as they
                // were.
                _cachedView.dzpName.text = "--";
                _cachedView.dzpvalue.text = "--";
                _cachedView.floatProfit.text = "--";
                _cachedView.floatProfitPercent.text = "--";
                _cachedView.accumuProfit.text = "--";
                _cachedView.accumuProfitPercent.text = "--";
            }
        }

        public void OpenDzpProfitPanel()
        {
            // Rows without data do nothing on click.
            if (_data == null)
            {
                return;
            }

            if (canClick)
            {
                // The panel opens first; the index singleton then gets the name and total value
                // and refreshes before the goods request for this dzp is sent.
                UICtrlSelfOption.Instance.OpenDzpProfitPanel();

                UICtrlDzpProfitIndex.Instance.DzpName = _data.dzpname;
                UICtrlDzpProfitIndex.Instance.TotalValue = _data.value;
                UICtrlDzpProfitIndex.Instance.UpdateProfitGoodsInfoByDzp();
                AppManager.Instance.ProfitData.SendGetProfitGoodsInfoOfDzpRequest(EProfitResquestType.DzpProfitList, _data.dzpid, 0);
            }
        }
    }
}
