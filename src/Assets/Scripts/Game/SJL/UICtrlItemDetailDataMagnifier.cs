/*
 * Same row as the deal detail item, but for the magnified view: setting Data writes time of day,
 * price and unsigned count, or blanks the labels for null. Its button reaches the graph through
 * UICtrlMinDealGraph.Instance rather than through a parent lookup.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 放大镜显示下的
    /// </summary>
    public class UICtrlItemDetailDataMagnifier : UICtrlViewItemBase<UIViewItemDetailDataMagnifier>
    {
        private DetailDataInfo _data;

        public DetailDataInfo Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateItem();
            }
        }


        #region 覆盖函数
        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
                return false;
            _cachedView.uictrl = this;
            return true;
        }
        #endregion
        /// <summary>
        /// 刷新Item数据
        /// </summary>
        public void UpdateItem()
        {
            if (_data != null)
            {
                // Example: a count of -50 at half past nine shows 09:30:00 and 50.
                _cachedView.time.text = CommonTools.getDateTime(_data.time).TimeOfDay.ToString();
                _cachedView.price.text = _data.price.ToString();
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
            // UICtrlMinDealGraph.Instance must be set by the time this is clicked.
            UICtrlMinDealGraph.Instance.OnClickFivelevelButton();
        }
    }
}
