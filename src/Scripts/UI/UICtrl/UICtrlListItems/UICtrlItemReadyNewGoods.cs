/*
 * Shows one new-goods entry in three layouts that share one backing record. Data, ListData and
 * DepositData all store into _data and redraw the row. They differ only in the fourth column:
 * total count, success rate as a percentage, or phone number. A click opens the article whose id
 * is _data.id and logs it as a purchase or deposit click, depending on whether the buy panel is
 * open.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemReadyNewGoods : UICtrlViewItemBase<UIViewItemReadyNewGoods>
    {
        NewGoodsInfo _data;

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }

            _cachedView.uictrl = this;

            return true;
        }

        /// <summary>
        /// All three properties read and write the same _data field. The setter you use decides
        /// which layout is drawn.
        /// </summary>
        public NewGoodsInfo Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateItem();
            }
        }

        public NewGoodsInfo ListData
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateListItem();
            }
        }

        public NewGoodsInfo DepositData
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateDepositItem();
            }
        }

        /// <summary>
        /// _data is dereferenced without a null check, so it must be non-null before any update
        /// runs.
        /// </summary>
        public void UpdateItem()
        {
            _cachedView.NameLabel.text = _data.varieties;
            _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(_data.dzpid);
            _cachedView.PriceLabel.text = _data.publishprice.ToString();
            _cachedView.CountLabel.text = _data.totalnum.ToString();
        }

        public void UpdateListItem()
        {
            _cachedView.NameLabel.text = _data.varieties;
            _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(_data.dzpid);
            _cachedView.PriceLabel.text = _data.publishprice.ToString();
            // Adds a percent sign, so a successrate of 85 shows as "85%".
            _cachedView.CountLabel.text = _data.successrate.ToString() + "%";
        }

        public void UpdateDepositItem()
        {
            _cachedView.NameLabel.text = _data.varieties;
            _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(_data.dzpid);
            _cachedView.PriceLabel.text = _data.publishprice.ToString();
            _cachedView.CountLabel.text = _data.phonenum;
        }

        public void OnClickItem()
        {
            // The id must be non-empty and parse as an int. int.Parse throws on non-numeric text.
            if (_data != null && !string.IsNullOrEmpty(_data.id))
            {
                // Open buy panel means a purchase-button statistic. Otherwise the click is counted
                // as a deposit-button statistic.
                if (UICtrlBuyNewGoodsPanel.Instance.IsOpen)
                {
                    StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexPurchaseButton, -1, 101, int.Parse(_data.id), string.Empty, null);
                }
                else
                {
                    StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexDespositButton, -1, 101, int.Parse(_data.id), string.Empty, null);
                }

                InformationManager.Instance.OpenArticle(int.Parse(_data.id));
            }
        }
    }
}
