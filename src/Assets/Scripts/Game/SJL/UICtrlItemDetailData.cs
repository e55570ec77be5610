/*
 * Fills one row of the deal detail list from a DetailDataInfo and blanks the row when the data is
 * null. Init looks up the UICtrlMinDealGraph among the parents so the row's button can forward to
 * it.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemDetailData : UICtrlViewItemBase<UIViewItemDetailData>
    {
        private DetailDataInfo _data;

        private UICtrlMinDealGraph _minDeal;

        public DetailDataInfo Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateItem();
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
                return false;
            _cachedView.uictrl = this;
            _minDeal = UITrans.GetComponentInParent<UICtrlMinDealGraph>();
            return true;
        }

        /// <summary>
        /// 刷新Item数据
        /// </summary>
        public void UpdateItem()
        {
            if (_data != null)
            {
                // TimeOfDay prints in TimeSpan's default form, for example 14:05:30, and the date
                // is dropped.
                _cachedView.time.text = CommonTools.getDateTime(_data.time).TimeOfDay.ToString();
                _cachedView.price.text = _data.price.ToString();
                // Count is shown without its sign, so -300 and 300 both read 300.
                _cachedView.count.text = Mathf.Abs(_data.count).ToString();
                
            }
            else
            {
                _cachedView.time.text = string.Empty;
                _cachedView.price.text = string.Empty;
                _cachedView.count.text = string.Empty;
            }
        }
        public void OnClickFiveLevelButton()
        {
            // If the lookup failed in Init, this click only retries it; the graph gets the click
            // only once a reference is held.
            if (_minDeal == null)
                _minDeal = UITrans.GetComponentInParent<UICtrlMinDealGraph>();
            else
                _minDeal.OnClickFivelevelButton();
        }
    }


}
