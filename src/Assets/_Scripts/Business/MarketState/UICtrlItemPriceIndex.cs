/*
 * Shows one goods price tile from a GoodsMarketInfo. Assigning Data redraws it: the background
 * sprite follows the sign of topdown, and the price, name and percent labels are filled, with "--"
 * shown when the data is null. When the price text changes on a rising or falling item, the
 * background briefly dims and fades back in. A click opens the goods list for that item and logs a
 * statistics event.
 */
using System;
using UnityEngine;

namespace E
{
    public class UICtrlItemPriceIndex : UICtrlViewItemBase<UIViewItemPriceIndex>
    {
        #region 成员变量
        private GoodsMarketInfo _data;

        #endregion

        #region 成员方法

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos)) return false;
            // Gives the view the controller its OnClick forwards to.
            _cachedView.uictrl = this;
            return true;
        }

        #region 属性方法
        public GoodsMarketInfo Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                UpdateItem();
            }
        }
        #endregion

        private void UpdateItem()
        {
            if (_data != null)
            {
                if (_data.topdown > 0)
                {
                    _cachedView.BgSprite.spriteName = "rednumbg";
                    // Compares against the price still on screen, so it must run before the label
                    // is overwritten below; only a changed price flashes.
                    if (!_cachedView.number.text.Equals(_data.recentprice.ToString("R")))
                    {
                        // Drops to half alpha, then tweens back to full over 2 seconds.
                        _cachedView.BgSprite.alpha = 0.5f;

                        TweenAlpha.Begin(_cachedView.BgSprite.gameObject, 2, 1);
                    }

                }
                else if (_data.topdown < 0)
                {
                    _cachedView.BgSprite.spriteName = "oldgreennumbg";
                    if (!_cachedView.number.text.Equals(_data.recentprice.ToString("R")))
                    {
                        _cachedView.BgSprite.alpha = 0.5f;

                        TweenAlpha.Begin(_cachedView.BgSprite.gameObject, 2, 1);
                    }
                }
                else
                {
                    // An unchanged trend gets the grey background and no flash.
                    _cachedView.BgSprite.spriteName = "graynumbg";
                }
                // The "R" format gives a round-trip string, the same form used in the comparisons
                // above.
                _cachedView.number.text = _data.recentprice.ToString("R");
                _cachedView.nameLabel.text = CommonTools.GetDzpName(_data.dzpid);
                _cachedView.percent.text = _data.TopDownRate + "%";
            }
            else
            {
                _cachedView.number.text = "--";
                _cachedView.nameLabel.text = "--";
                _cachedView.percent.text = "--";
            }
        }

        public void OnClickPriceIndex()
        {
            // Tiles without data ignore clicks.
            if(_data == null)
            {
                return;
            }
            MarketManager.Instance.OpenAllGoodsListInfo(_data.dzpid);
            StatisticsManager.Instance.SendStatiticsData(16, _data.dzpid, 0);
        }
        #endregion
    }
}
