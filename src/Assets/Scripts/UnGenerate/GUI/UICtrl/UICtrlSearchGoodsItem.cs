/*
 * One row of the goods search results; assigning Data refreshes the row at once, and a null value
 * hides it. UpdateItem fills in the price, code, name, change rate and a coloured background. A
 * click sends search statistics, opens the goods panel through MarketManager and then sends one
 * more statistic.
 */
using System;
using UnityEngine;

namespace E
{
    public class UICtrlSearchGoodsItem : UICtrlViewItemBase<UIViewSearchGoodsItem>
    {
        private GoodsMarketInfo _data = null;
        public GoodsMarketInfo Data
        {
            set
            {
                _data = value;
                UpdateItem();
            }
            get { return _data; }
        }
        public UICtrlSearchGoodsItem() { }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos)) return false;
            _cachedView.uictrl = this;
            return true;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                // The "R" round-trip format prints the price without rounding away digits.
                _cachedView.CurPriceLabel.text = _data.recentprice.ToString("R");
                // DealpriceLabel shows the goods code, not a price.
                _cachedView.DealpriceLabel.text = _data.code;
                // Index and KeyIndex goods show their dzp name in front of the goods name, so
                // index entries from different dzpid values can be told apart.
                if (_data.type == EGoodsType.Index || _data.type == EGoodsType.KeyIndex)
                {
                    _cachedView.TitleLabel.text = CommonTools.GetDzpName(_data.dzpid) + _data.name;
                }
                else
                {
                    _cachedView.TitleLabel.text = _data.name;
                }
                _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(_data.dzpid);
                // Both rate labels show TopDownRate with "%" appended. The background colour
                // follows the sign of topdown instead: red above 0, green below 0, gray at 0.
                _cachedView.UpDownLabel.text = _data.TopDownRate.ToString() + "%";
                if (_data.topdown > 0)
                {
                    _cachedView.BgSprite.spriteName = "rednumbg";
                }
                else if (_data.topdown < 0)
                {
                    _cachedView.BgSprite.spriteName = "oldgreennumbg";
                }
                else
                {
                    _cachedView.BgSprite.spriteName = "graynumbg";
                }
                _cachedView.TopdownLabel.text = _data.TopDownRate.ToString() + "%";
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        public void OnButtonClickHandler()
        {
            // Clicking a row that has no data does nothing.
            if (_data == null)
            {
                return;
            }
            // Both statistics are sent before the goods panel opens; statistic 35 goes out after
            // it.
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SearchGoods, _data.dzpid, -1, -1, _data.goodsId.ToString());
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SearchKeyWord, -1, -1, -1, AppManager.Instance.UserData.Telephoneno, UICtrlSearchPanel.Instance.SearchText);
            MarketManager.Instance.OpenGoodsPanel(_data);
            StatisticsManager.Instance.SendStatiticsData(35, _data.dzpid, 0);
        }
    }
}
