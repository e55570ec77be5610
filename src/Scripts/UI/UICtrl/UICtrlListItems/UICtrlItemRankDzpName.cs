/*
 * Fills one ranking-list row from one of several rank data sources. Each setter writes the goods
 * name, the dzp name and the price, plus a third column whose meaning depends on the source. It
 * then hands colouring and layout to UpdateItem, UpdateFangwen or UpdateSwingItem, which also
 * store goodsId and dzpId. A null value hides the row instead. isShowDzpName and isStrike are read
 * inside the setters, so set them before assigning data. OnButtonClickHandler uses the stored ids
 * to log the click and open the goods link.
 */
using System;
using UnityEngine;

namespace E
{
    public class UICtrlItemRankDzpName : UICtrlViewItemBase<UIViewItemItemDzpName>
    {
        /// <summary>
        /// Copied from the last non-null data. They are not cleared when null hides the row, and a
        /// goodsId of 0 makes clicks do nothing.
        /// </summary>
        int goodsId;
        int dzpId;
        /// <summary>
        /// Read by every update method to show or hide the dzp name and to choose the goods label
        /// width, 200 when shown or 300 when hidden.
        /// </summary>
        public bool isShowDzpName = false;

        ERankInfo _changeRatedata;
        public ERankInfo ChangeRateData
        {
            set
            {
                _changeRatedata = value;
                if (_changeRatedata != null)
                {
                    _cachedView.GoodsLabel.text = _changeRatedata.goodsName;

                    // The text is set just above, so the height checked here belongs to the new
                    // name. A label 50 or taller sits at y -50, and a shorter one at y -47.
                    if (_cachedView.GoodsLabel.height >= 50)
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -50, 0);
                    }
                    else
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -47, 0);
                    }

                    _cachedView.CurPriceLabel.text = CommonTools.ProfitGetYi(_changeRatedata.recentprice);
                    _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(_changeRatedata.dzpId);
                    // Rounded to two decimals before the percent sign, so a rate of 3.14159 shows
                    // as "3.14%".
                    _cachedView.ChangeRateLabel.text = Math.Round(_changeRatedata.ChangeRate, 2) + "%";

                    UpdateItem(_changeRatedata);
                }
                else
                {
                    Hide();
                }
            }
        }

        ERankInfo _fiveMinTopDown;
        /// <summary>
        /// Same layout as ChangeRateData, but the percentage column shows TopDownRate.
        /// </summary>
        public ERankInfo FiveMinTopDown
        {
            set
            {
                _fiveMinTopDown = value;
                if (_fiveMinTopDown != null)
                {
                    _cachedView.GoodsLabel.text = _fiveMinTopDown.goodsName;

                    if (_cachedView.GoodsLabel.height >= 50)
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -50, 0);
                    }
                    else
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -47, 0);
                    }

                    _cachedView.CurPriceLabel.text = CommonTools.ProfitGetYi(_fiveMinTopDown.recentprice);
                    _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(_fiveMinTopDown.dzpId);
                    _cachedView.ChangeRateLabel.text = Math.Round(_fiveMinTopDown.TopDownRate, 2) + "%";

                    UpdateItem(_fiveMinTopDown);                    
                }
                else {
                    Hide();
                }               
            }            
        }


        SwingRateInfo _swingRate;
        /// <summary>
        /// SwingInfo keeps name, dzp id and price in its nested info. Colour is decided by
        /// info.topdown in UpdateSwingItem rather than by isUp.
        /// </summary>
        public SwingRateInfo SwingRate
        {
            set
            {
                _swingRate = value;
                if (_swingRate != null)
                {
                    _cachedView.GoodsLabel.text = _swingRate.info.name;
                    if (_cachedView.GoodsLabel.height >= 50)
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -50, 0);
                    }
                    else
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -47, 0);
                    }
                    _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(_swingRate.info.dzpid);
                    _cachedView.CurPriceLabel.text = CommonTools.ProfitGetYi(_swingRate.info.recentprice);
                    _cachedView.ChangeRateLabel.text = Math.Round(_swingRate.changerate, 2) + "%";

                    UpdateSwingItem(_swingRate.info);
                }
                else
                {
                    Hide();
                }
            }
            
        }

        /// <summary>
        /// Read at assignment time by StrikeRate. True shows dealCount in the third column, and
        /// false shows dealPrice. Both are formatted by ProfitGetYi, not as a percentage.
        /// </summary>
        public bool isStrike =false;

        ERankInfo _strikeRate;
        public ERankInfo StrikeRate
        {
            set
            {
                _strikeRate = value;
                if (_strikeRate != null)
                {
                    _cachedView.GoodsLabel.text = _strikeRate.goodsName;
                    if (_cachedView.GoodsLabel.height >= 50)
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -50, 0);
                    }
                    else
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -47, 0);
                    }

                    _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(_strikeRate.dzpId);
                    _cachedView.CurPriceLabel.text = CommonTools.ProfitGetYi(_strikeRate.recentprice);


                    if (isStrike)
                    {
                        _cachedView.ChangeRateLabel.text = CommonTools.ProfitGetYi(_strikeRate.dealCount);                        
                    }
                    else {
                        _cachedView.ChangeRateLabel.text = CommonTools.ProfitGetYi(_strikeRate.dealPrice);
                    }

                    UpdateItem(_strikeRate);                    
                }
                else
                {
                    Hide();

                }
            }
        }

        ERankInfo _taolunWeekRank;
        /// <summary>
        /// The third column shows the comment count. UpdateFangwen keeps that count grey and
        /// colours only the price.
        /// </summary>
        public ERankInfo TaolunWeekRank
        {
            set
            {
                _taolunWeekRank = value;
                if (_taolunWeekRank != null)
                {
                    _cachedView.GoodsLabel.text = _taolunWeekRank.goodsName;
                    if (_cachedView.GoodsLabel.height >= 50)
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -50, 0);
                    }
                    else
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -47, 0);
                    }

                    _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(_taolunWeekRank.dzpId);
                    _cachedView.CurPriceLabel.text = CommonTools.ProfitGetYi(_taolunWeekRank.recentprice);

                    _cachedView.ChangeRateLabel.text = CommonTools.ProfitGetYi(_taolunWeekRank.comCount);

                    UpdateFangwen(_taolunWeekRank);
                }
                else
                {
                    Hide();
                }
               
            }
        }

        ERankInfo _fangwenTodayRank;
        /// <summary>
        /// Same as TaolunWeekRank, but the count column shows clickCount.
        /// </summary>
        public ERankInfo FangwenTodayRank
        {
            set
            {
                _fangwenTodayRank = value;
                if (_fangwenTodayRank != null)
                {
                    _cachedView.GoodsLabel.text = _fangwenTodayRank.goodsName;
                    if (_cachedView.GoodsLabel.height >= 50)
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -50, 0);
                    }
                    else
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -47, 0);
                    }

                    _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(_fangwenTodayRank.dzpId);
                    _cachedView.CurPriceLabel.text = CommonTools.ProfitGetYi(_fangwenTodayRank.recentprice);

                    _cachedView.ChangeRateLabel.text = CommonTools.ProfitGetYi(_fangwenTodayRank.clickCount);


                    UpdateFangwen(_fangwenTodayRank);
                }
                else
                {
                    Hide();
                }
                
            }
        }

        ERankInfo _downRankRank;
        /// <summary>
        /// Formatted like FiveMinTopDown, using TopDownRate as a percentage and colouring by isUp.
        /// </summary>
        public ERankInfo DownRank
        {
            set
            {
                _downRankRank = value;
                if (_downRankRank != null)
                {
                    _cachedView.GoodsLabel.text = _downRankRank.goodsName;
                    if (_cachedView.GoodsLabel.height >= 50)
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -50, 0);
                    }
                    else
                    {
                        _cachedView.GoodsLabel.transform.localPosition = new Vector3(19f, -47, 0);
                    }

                    _cachedView.DzpNameLabel.text = CommonTools.GetDzpName(_downRankRank.dzpId);
                    _cachedView.CurPriceLabel.text = CommonTools.ProfitGetYi(_downRankRank.recentprice);
                    _cachedView.ChangeRateLabel.text = Math.Round(_downRankRank.TopDownRate, 2) + "%";

                    UpdateItem(_downRankRank);
                }
                else
                {
                    Hide();
                }
                 
            }
        }

        /// <summary>
        /// The sign of isUp picks the colours. Positive makes both labels red, negative makes both
        /// green, and zero uses two different greys (Grey2 for the rate and Grey1 for the price).
        /// </summary>
        void UpdateItem(ERankInfo info)
        {
            goodsId = info.goodsId;
            dzpId = info.dzpId;
            if (info.isUp > 0)
            {
                _cachedView.ChangeRateLabel.color = UIConstDefine.RedLabelColor;
                _cachedView.CurPriceLabel.color = UIConstDefine.RedLabelColor;
            }
            else if (info.isUp < 0)
            {
                _cachedView.ChangeRateLabel.color = UIConstDefine.GreenColor;
                _cachedView.CurPriceLabel.color = UIConstDefine.GreenColor;
            }
            else
            {
                _cachedView.ChangeRateLabel.color = UIConstDefine.Grey2LabelColor;
                _cachedView.CurPriceLabel.color = UIConstDefine.Grey1LabelColor;
            }

            _cachedView.DzpNameLabel.gameObject.SetActive(isShowDzpName);
            if (isShowDzpName)
            {
                _cachedView.GoodsLabel.width = 200;
            }
            else
            {
                _cachedView.GoodsLabel.width = 300;
            }

        }

        /// <summary>
        /// Used for count columns. The third column is Grey2 in every case, and only the price
        /// follows the sign of isUp.
        /// </summary>
        void UpdateFangwen(ERankInfo info)
        {
            goodsId = info.goodsId;
            dzpId = info.dzpId;
            if (info.isUp > 0)
            {
                _cachedView.ChangeRateLabel.color = UIConstDefine.Grey2LabelColor;
                _cachedView.CurPriceLabel.color = UIConstDefine.RedLabelColor;
            }
            else if (info.isUp < 0)
            {
                _cachedView.ChangeRateLabel.color = UIConstDefine.Grey2LabelColor;
                _cachedView.CurPriceLabel.color = UIConstDefine.GreenColor;
            }
            else
            {
                _cachedView.ChangeRateLabel.color = UIConstDefine.Grey2LabelColor;
                _cachedView.CurPriceLabel.color = UIConstDefine.Grey1LabelColor;
            }

            _cachedView.DzpNameLabel.gameObject.SetActive(isShowDzpName);
            if (isShowDzpName)
            {
                _cachedView.GoodsLabel.width = 200;
            }
            else
            {
                _cachedView.GoodsLabel.width = 300;
            }

        }

        /// <summary>
        /// Colours follow the sign of topdown. Zero gives Grey1 to both labels, unlike UpdateItem,
        /// which gives the rate Grey2.
        /// </summary>
        void UpdateSwingItem(GoodsMarketInfo info)
        {
            goodsId = info.goodsId;
            dzpId = info.dzpid;
            if (info.topdown > 0)
            {
                _cachedView.ChangeRateLabel.color = UIConstDefine.RedLabelColor;
                _cachedView.CurPriceLabel.color = UIConstDefine.RedLabelColor;
            }
            else if (info.topdown < 0)
            {
                _cachedView.ChangeRateLabel.color = UIConstDefine.GreenColor;
                _cachedView.CurPriceLabel.color = UIConstDefine.GreenColor;
            }
            else
            {
                _cachedView.ChangeRateLabel.color = UIConstDefine.Grey1LabelColor;
                _cachedView.CurPriceLabel.color = UIConstDefine.Grey1LabelColor;
            }

            _cachedView.DzpNameLabel.gameObject.SetActive(isShowDzpName);
            if (isShowDzpName)
            {
                _cachedView.GoodsLabel.width = 200;
            }
            else
            {
                _cachedView.GoodsLabel.width = 300;
            }



        }

        /// <summary>
        /// A base failure returns false before the view is touched. On success, the view gets a
        /// back-reference to this controller.
        /// </summary>
        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }
            _cachedView.uictrl = this;

            return true;
        }


        public void OnButtonClickHandler()
        {
            // goodsId stays 0 until data has been assigned, so a row without data ignores clicks.
            if (goodsId == 0)
            {
                return;
            }

            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexRankButton, dzpId, -1, -1, goodsId.ToString(), null);
            DongtaiManager.Instance.OnLinkClick(EContentType.Goods, goodsId);
            StatisticsManager.Instance.SendStatiticsData(36, dzpId, 0);
        }

        /// <summary>
        /// Deactivates the whole row object. None of the setters here reactivate it.
        /// </summary>
        void Hide()
        {
            _uiTrans.gameObject.SetActive(false);
        }



    }
}
