/*
 * Shows one market quote tile and forwards its buttons. Assigning Data picks a red, green or gray
 * background from the sign of topdown and flashes the background when the new price differs from
 * the one on screen. It then fills price, deal amount and market value, name, trading state and
 * change rate; null data shows placeholders. The stick, hide and show buttons pass dzpid to the
 * UICtrlDzpEditPanel singleton. The main button opens the item's market view only while that
 * panel's itemCanClick is true.
 */
using System;
using UnityEngine;

namespace E
{
    public class UICtrlItemCangpin : UICtrlViewItemBase<UIViewItemCangpin>
    {
        private GoodsMarketInfo _data;

        public GoodsMarketInfo Data
        {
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
        /// 刷新
        /// </summary>
        private void UpdateItem()
        {
            if (_data != null)
            {
                // The flash check must run before CurPriceLabel is overwritten below, because it
                // compares against the price that is still shown.
                if (_data.topdown > 0)
                {
                    _cachedView.BgSprite.spriteName = "rednumbg";
                    // R gives the round-trip string, so a label of 12.5 against a new price of
                    // 12.6 differs, and the alpha drops to 0.5 and then tweens back to 1 over 2
                    // seconds.
                    if (!_cachedView.CurPriceLabel.text.Equals(_data.recentprice.ToString("R")))
                    {
                        _cachedView.BgSprite.alpha = 0.5f;
                        TweenAlpha.Begin(_cachedView.BgSprite.gameObject, 2, 1);
                    }
                }
                else if(_data.topdown < 0)
                {
                    _cachedView.BgSprite.spriteName = "oldgreennumbg";
                    if (!_cachedView.CurPriceLabel.text.Equals(_data.recentprice.ToString("R")))
                    {
                        _cachedView.BgSprite.alpha = 0.5f;
                        TweenAlpha.Begin(_cachedView.BgSprite.gameObject, 2, 1);
                    }
                }
                else
                {
                    // When topdown is 0 there is no flash.
                    _cachedView.BgSprite.spriteName = "graynumbg";
                }
                
                _cachedView.CurPriceLabel.text = _data.recentprice.ToString("R");
                _cachedView.DealpriceLabel.text = "成交额:" + CommonTools.GetYi(_data.dealprice) + " 市值:" + CommonTools.GetYi(_data.totalprice);
                _cachedView.TitleLabel.text = CommonTools.GetDzpName(_data.dzpid);
                // isOpen chooses between the trading text and the closed text.
                _cachedView.StateLabel.text = _data.isOpen ? "交易中" : "已收盘";                
                _cachedView.UpDownLabel.text = _data.TopDownRate.ToString() + "%";
            }
            else
            {
                _cachedView.CurPriceLabel.text = "--";
                _cachedView.DealpriceLabel.text = "成交额：-- 总市值：--";                
                _cachedView.TitleLabel.text = "--";
                _cachedView.StateLabel.text = string.Empty;
                _cachedView.UpDownLabel.text = "--";
            }
        }

        /// <summary>
        /// 点击置顶自选股按钮
        /// </summary>
        public void OnClickStickButton()
        {
            if (_data != null)
            {
                UICtrlDzpEditPanel.Instance.DzpInfoSort(_data.dzpid);
            }
        }
        /// <summary>
        /// 删除单品自选股
        /// </summary>
        public void OnClickHideButton()
        {
            if(_data == null)
                return;
            UICtrlDzpEditPanel.Instance.DzpInfoHide(_data.dzpid);
        }

        /// <summary>
        /// 增加单品自选股
        /// </summary>
        public void OnClickShowButton()
        {
            if (_data == null)
                return;
            UICtrlDzpEditPanel.Instance.DzpInfoShow(_data.dzpid);
        }
        /// <summary>
        /// 打开单品大盘
        /// </summary>
        public void OnButtonClickHandler()
        {
            if (_data == null)
                return;
            // Clicks are ignored while the edit panel's itemCanClick is false; otherwise
            // AllDzpCanRefresh is cleared before the market view opens and the two statistics
            // records are sent.
            if (UICtrlDzpEditPanel.Instance.itemCanClick == true)
            {
                AppManager.Instance.AllDzpCanRefresh = false;
                MarketManager.Instance.OpenAllGoodsListInfo(_data.dzpid);
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.BourseClick, _data.dzpid);
                StatisticsManager.Instance.SendStatiticsData(16, _data.dzpid);
            }
        }
    }
}
