/*
 * Renders one entry of a self-selected goods list from a GoodsMarketInfo and handles its two
 * clicks. UpdateItem fills names and rates, plus an optional coloured info badge and a price
 * background that flashes when the price changes. It also fills a switchable figure whose kind is
 * read from whichever owner is set, uictrl first and uiCtrlProfit otherwise. A row click either
 * hands the goods to the deal info panel, when the row sits under a parent named profititemroot,
 * or opens the market goods panel. The figure click asks the owner or owners to change the
 * displayed kind.
 */
using UnityEngine;
using System;

namespace E
{
    public class UICtrlItemSelfOption : UICtrlViewItemBase<UIViewItemSelfOption>
    {
        private GoodsMarketInfo _data;
        /// <summary>
        /// Owner consulted for GoodsInfoType; when both owners are set, this one wins in
        /// UpdateItem.
        /// </summary>
        public UICtrlCangpin uictrl;
        public UICtrlSelfGoodsProfit uiCtrlProfit;

        /// <summary>
        /// Write-only; each assignment redraws the row, but null leaves the previous content on
        /// screen.
        /// </summary>
        public GoodsMarketInfo Data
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
            if (_data == null)
            {
                return;
            }

            // Index and KeyIndex goods get the dzp name in front of their own name in the title.
            if (_data.type == EGoodsType.Index || _data.type == EGoodsType.KeyIndex)
            {
                _cachedView.TitleLabel.text = CommonTools.GetDzpName(_data.dzpid) + _data.name;
            }
            else
            {
                _cachedView.TitleLabel.text = _data.name;
            }

            _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(_data.dzpid);
            _cachedView.UpDownLabel.text = _data.TopDownRate.ToString() + "%";
            _cachedView.spriteInfolabel.text = _data.info;

            // Skips the first character and reads two hex digits per channel, e.g. "#FF8000" gives
            // 255, 128, 0. Strings shorter than seven characters throw ArgumentOutOfRangeException
            // and non-hex digits throw FormatException; an empty colour keeps the previous tint.
            if (!string.IsNullOrEmpty(_data.color))
            {
                string r = _data.color.Substring(1, 2);
                string g = _data.color.Substring(3, 2);
                string b = _data.color.Substring(5, 2);

                int red = int.Parse(r, System.Globalization.NumberStyles.HexNumber);
                int gre = int.Parse(g, System.Globalization.NumberStyles.HexNumber);
                int blue = int.Parse(b, System.Globalization.NumberStyles.HexNumber);

                _cachedView.spritbg.color = new Color(red / 255f, gre / 255f, blue / 255f);
            }
            
            // The badge shows only with a positive showtime and non-empty info; the else-if below
            // is the exact complement, so one branch always runs.
            if (_data.showtime>0&&!string.IsNullOrEmpty(_data.info))
            {
                    _cachedView.spritbg.gameObject.SetActive(true);
            }
            else if (_data.showtime <= 0 || string.IsNullOrEmpty(_data.info))
            {
                _cachedView.spritbg.gameObject.SetActive(false);
            }

            if (_data.topdown > 0)
            {
                _cachedView.BgSprite.spriteName = "rednumbg";
                // The label still holds the previous price here, so the background flashes only
                // when the price text changes: alpha drops to 0.5 and fades back to 1 over two
                // seconds. This check must run before the label is overwritten below.
                if (!_cachedView.CurPriceLabel.text.Equals(_data.recentprice.ToString("R")))
                {
                    _cachedView.BgSprite.alpha = 0.5f;
                    TweenAlpha.Begin(_cachedView.BgSprite.gameObject, 2f, 1f);
                }
            }
            else if (_data.topdown < 0)
            {
                _cachedView.BgSprite.spriteName = "oldgreennumbg";
                if (!_cachedView.CurPriceLabel.text.Equals(_data.recentprice.ToString("R")))
                {
                    _cachedView.BgSprite.alpha = 0.5f;
                    TweenAlpha.Begin(_cachedView.BgSprite.gameObject, 2f, 1f);
                }
            }
            else
            {
                // Zero change picks the grey background with no flash.
                _cachedView.BgSprite.spriteName = "graynumbg";
            }
            _cachedView.CurPriceLabel.text = _data.recentprice.ToString("R");
            _cachedView.DealpriceLabel.text = _data.code;

            // With neither owner set, the figure label keeps its previous text; a GoodsInfoType
            // outside these five also leaves it unchanged.
            if (uictrl != null)
            {
                if (uictrl.GoodsInfoType == EGoodsInfoType.Tendency)
                {
                    _cachedView.TopdownLabel.text = _data.TopDownRate.ToString() + "%";

                }
                else if (uictrl.GoodsInfoType == EGoodsInfoType.Topdown)
                {
                    _cachedView.TopdownLabel.text = Math.Round(_data.topdown, 2).ToString();
                }
                else if (uictrl.GoodsInfoType == EGoodsInfoType.ChangeRate)
                {
                    _cachedView.TopdownLabel.text = _data.ChangeRate.ToString()+"%";
                }
                else if (uictrl.GoodsInfoType == EGoodsInfoType.Value)
                {
                    _cachedView.TopdownLabel.text = CommonTools.GetYi(_data.totalprice).ToString();
                }
                else if (uictrl.GoodsInfoType == EGoodsInfoType.DealPrice)
                {
                    _cachedView.TopdownLabel.text = CommonTools.GetYi(_data.dealprice).ToString();
                }

            }
            else if (uiCtrlProfit != null)
            {
                if (uiCtrlProfit.GoodsInfoType == EGoodsInfoType.Tendency)
                {
                    _cachedView.TopdownLabel.text = _data.TopDownRate.ToString() + "%";

                }
                else if (uiCtrlProfit.GoodsInfoType == EGoodsInfoType.Topdown)
                {
                    _cachedView.TopdownLabel.text = Math.Round(_data.topdown, 2).ToString();
                }
                else if (uiCtrlProfit.GoodsInfoType == EGoodsInfoType.ChangeRate)
                {
                    _cachedView.TopdownLabel.text = _data.ChangeRate.ToString() + "%";
                }
                else if (uiCtrlProfit.GoodsInfoType == EGoodsInfoType.Value)
                {
                    _cachedView.TopdownLabel.text = CommonTools.GetYi(_data.totalprice).ToString();
                }
                else if (uiCtrlProfit.GoodsInfoType == EGoodsInfoType.DealPrice)
                {
                    _cachedView.TopdownLabel.text = CommonTools.GetYi(_data.dealprice).ToString();
                }

            }
        }


        public void OnButtonClickHandler()
        {
            if (_data == null)
            {
                return;
            }

            // Rows under profititemroot prefill the change-info singleton for a search-opened deal
            // entry, open the deal info panel and close the UICtrlSelfGoodsProfit window. Other
            // rows log a statistic and open the goods panel.
            if (UITrans.parent.name == "profititemroot")
            {
                UICtrlGoodsProfitChangeInfo.Instance.GoodsId = _data.goodsId;
                UICtrlGoodsProfitChangeInfo.Instance.GoodsName = _data.name;
                UICtrlGoodsProfitChangeInfo.Instance.CurPrice = _data.recentprice;
                UICtrlGoodsProfitChangeInfo.Instance.FromSearchGoodsOpen = true;


                UICtrlSelfOption.Instance.OpengoodsDealInfopanel();
                GUIFrontUIManager.Instance.CloseUI<UICtrlSelfGoodsProfit>();
            }
            else
            {

                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SelfMy, _data.dzpid, selfindex: _data.goodsId.ToString());
                MarketManager.Instance.OpenGoodsPanel(_data);
            }
            //统计发送商品点击数
            StatisticsManager.Instance.SendStatiticsData(33, _data.dzpid);
        }

        public void OnItemClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SelfChangeType);

            // Unlike UpdateItem, both owners are notified when both are set.
            if (uictrl != null)
            {
                uictrl.GoodsInfoTypeClick();
            }
            if (uiCtrlProfit != null)
            {
                uiCtrlProfit.GoodsInfoTypeClick();
            }
        }
    }
}
