/*
 * Lets the user set a price alert on the goods whose id is in MarketManager.Instance.Goodsid. Open
 * looks up that goods, fills the header with its name, price and change rate coloured by
 * direction, and empties the four threshold inputs. SaveButtonClickHandler checks the alert type
 * and each filled threshold against the current market values. It then sends all four values and
 * the type bitmask through HttpNetworkManager.
 */
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlAddPreWarning : UICtrlViewRelateBase<UIViewAddPreWarming>
    {
        /// <summary>
        /// Set on every Open. The header and the save checks read name, recentprice, TopDownRate
        /// and topdown from its Marketinfo.
        /// </summary>
        private GoodsInfo goodsinfo;

        public UICtrlAddPreWarning()
            : base()
        {

        }

        public override void Awake()
        {
            base.Awake();
            SetAnimInfoHomePageChildPageNew();
        }

        public override void Destroy()
        {

        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (false == base.Open(value, ignoreAnim))
            {
                return false;
            }

            goodsinfo = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(MarketManager.Instance.Goodsid);
            UpatePanel();

            ClearLabel();
            return true;
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            _cachedView.uictrl = this;

            return true;
        }

        //点击保存
        public void SaveButtonClickHandler()
        {
            // A recent price of 0 blocks saving before any input is read.
            float curPrice = goodsinfo.Marketinfo.recentprice;
            if (curPrice == 0)
            {
                UITipsManager.Instance.ShowMsg(goodsinfo.Marketinfo.name + "处于停牌或者其他原因，暂时不能设置预警");
                return;
            }

            string upStr = _cachedView.UpPriceInput.value;
            string downStr = _cachedView.DownPriceInput.value;
            string topStr = _cachedView.UpRateInput.value;
            string donwStr = _cachedView.DownRateInput.value;
            int type = 0;

            // The alert channels form a bitmask: program only is 1, message only is 2 and both is
            // 3. A value of 0 means no box was ticked, and it is rejected.
            if (_cachedView.ProgramCheckBox.IsSelect) type |= 0x01;
            if (_cachedView.MessageCheckBox.IsSelect) type |= 0x02;

            if (type == 0)
            {
                UITipsManager.Instance.ShowMsg("请选择预警类型");
                return;
            }

            if (string.IsNullOrEmpty(upStr) && string.IsNullOrEmpty(downStr) && string.IsNullOrEmpty(topStr) && string.IsNullOrEmpty(donwStr))
            {
                UITipsManager.Instance.ShowMsg("请设置至少一种预警值");
                return;
            }

            // Each filled threshold must lie on the correct side of the current value. With a
            // price of 10.5, an up price of 10.5 or less and a down price of 10.5 or more are both
            // refused. float.Parse throws on text that is not a number.
            if (!string.IsNullOrEmpty(upStr) && float.Parse(upStr) <= curPrice)
            {
                UITipsManager.Instance.ShowMsg("上涨到价格应该大于现价：" + curPrice);
                return;
            }

            if (!string.IsNullOrEmpty(downStr) && float.Parse(downStr) >= curPrice)
            {
                UITipsManager.Instance.ShowMsg("下跌到价格应该小于现价：" + curPrice);
                return;
            }

            double curRate = goodsinfo.Marketinfo.TopDownRate;
            // The rate limits compare against TopDownRate, which may be negative. At -2.3, an up
            // rate of -1 passes, and a down rate must be below -2.3.
            if (!string.IsNullOrEmpty(topStr) && float.Parse(topStr) <= curRate)
            {
                UITipsManager.Instance.ShowMsg("日涨幅应该大于现涨跌幅：" + curRate + "%  (请注意负数填写负号)");
                return;
            }

            if (!string.IsNullOrEmpty(donwStr) && float.Parse(donwStr) >= curRate)
            {
                UITipsManager.Instance.ShowMsg("日跌幅应该小于现涨跌幅：" + curRate + "%  (请注意负数填写负号)");
                return;
            }



            // Empty inputs are sent as 0, so the request always carries all four values.
            float upPrice = string.IsNullOrEmpty(upStr) ? (float)0 : float.Parse(upStr);
            float downPrice = string.IsNullOrEmpty(downStr) ? (float)0 : float.Parse(downStr);
            float UpRate = string.IsNullOrEmpty(topStr) ? (float)0 : float.Parse(topStr);
            float downRate = string.IsNullOrEmpty(donwStr) ? (float)0 : float.Parse(donwStr);



            HttpNetworkManager.Instance.AddPreWarningRequest(goodsinfo.GoodsId, upPrice, downPrice, UpRate, downRate, type);
        }

        public void UpatePanel()
        {
            if (goodsinfo == null)
                return;
            _cachedView.GoodsNameLabel.text = goodsinfo.Marketinfo.name;
            _cachedView.PriceLabel.text = goodsinfo.Marketinfo.recentprice.ToString();
            _cachedView.TopOrDownLabel.text = goodsinfo.Marketinfo.TopDownRate.ToString() + "%";
            // The sign of topdown picks the colour: red above zero, green below zero and grey at
            // zero.
            if (goodsinfo.Marketinfo.topdown > 0)
            {
                _cachedView.PriceLabel.color = UIConstDefine.RedLabelColor;
                _cachedView.TopOrDownLabel.color = UIConstDefine.RedLabelColor;
                _cachedView.GoodsNameLabel.color = UIConstDefine.RedLabelColor;
            }
            else if (goodsinfo.Marketinfo.topdown < 0)
            {
                _cachedView.PriceLabel.color = UIConstDefine.GreenColor;
                _cachedView.TopOrDownLabel.color = UIConstDefine.GreenColor;
                _cachedView.GoodsNameLabel.color = UIConstDefine.GreenColor;
            }
            else
            {
                _cachedView.PriceLabel.color = UIConstDefine.Grey1LabelColor;
                _cachedView.TopOrDownLabel.color = UIConstDefine.Grey1LabelColor;
                _cachedView.GoodsNameLabel.color = UIConstDefine.Grey1LabelColor;
            }
        }

        //点击返回
        public void OnReturnClickHandler()
        {
             UICtrlGoodsMarket.Instance.IsCanLandProfit = true;
            GUIFrontUIManager.Instance.CloseUI<UICtrlAddPreWarning>();
        }

        private void ClearLabel()
        {
            // Open calls this after UpatePanel, so thresholds typed for a previous goods are not
            // carried over.
            _cachedView.UpPriceInput.value = string.Empty;
            _cachedView.DownPriceInput.value = string.Empty;
            _cachedView.UpRateInput.value = string.Empty;
            _cachedView.DownRateInput.value = string.Empty;
        }

        public override void AndroidReturnEvent()
        {
            // The back button and the swipe both close the panel, but only while it is open.
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                this.OnReturnClickHandler();
            }
        }
    }
}
