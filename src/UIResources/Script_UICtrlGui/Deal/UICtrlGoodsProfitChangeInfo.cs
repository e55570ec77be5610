/*
 * Runs the form for entering or editing one buy or sell record of a goods item. Callers set the
 * write-only properties and the two origin flags before Open, because Open calls InitUpdateInfo,
 * which uses the flags to pick one of three ways to fill the form. The OK button checks the price
 * and count, then sends the record through ProfitData. The canRequestAgain flag blocks repeat
 * sends until the request calls back. RequestResult, registered on an event in Awake, shows the
 * outcome, and returning resets the form, asks ProfitData to refresh the page it came from, closes
 * it and turns market auto-switching back on.
 */
using UnityEngine;
using E;
using System;
using LitJson;

namespace E
{
    [UICtrlBase]
    public class UICtrlGoodsProfitChangeInfo : UICtrlViewRelateBase<UIViewGoodsProfitChangeInfo>
    {
        /// <summary>
        /// Filled on first access to Instance. If GUIManager returns null, the next access tries
        /// again.
        /// </summary>
        private static UICtrlGoodsProfitChangeInfo _instance;

        private int _goodsId = 0;
        private int _Id = 0;
        private string goodsName;
        private float _curPrice = 0.0f;
        /// <summary>
        /// Together with _fromDealOfGoods, this picks the InitUpdateInfo branch. Both are reset to
        /// false in OnReturnClickHandler.
        /// </summary>
        private bool _fromSearchGoodsOpen = false;
        private bool _fromDealOfGoods = false;
        /// <summary>
        /// Only the edit branch of InitUpdateInfo reads this, so it must be set before Open when
        /// FromDealofGoods is true.
        /// </summary>
        private ProfitDealInfo _dealInfo;
        /// <summary>
        /// Starts as Buy. OnClickOKButton overwrites it from the dropdown text before sending.
        /// </summary>
        private ProfitType _profiType = ProfitType.Buy;

        //请求完成前不能再发送请求   false改true 的操作在请求中进行
        private bool canRequestAgain = true;
        public static UICtrlGoodsProfitChangeInfo Instance
        {
            get
            {
                if (_instance == null)
                    _instance = GUIManager.Instance.GetUI<UICtrlGoodsProfitChangeInfo>();

                return _instance;
            }
        }
        /// <summary>
        /// These setters only store values. InitUpdateInfo and OnClickOKButton read them later, so
        /// they must be set before Open.
        /// </summary>
        public int GoodsId
        {
            set
            {
                _goodsId = value;
            }
        }
        public int Id
        {
            set
            {
                _Id = value;
            }
        }
        
        public string GoodsName
        {
            set
            {
                goodsName = value;
            }
        }
        public float CurPrice
        {
            set
            {
                _curPrice = value;
            }
        }
        public bool FromSearchGoodsOpen
        {
            set
            {
                _fromSearchGoodsOpen = value;
            }
        }
        public bool FromDealofGoods
        {
            set
            {
                _fromDealOfGoods = value;
            }
        }
        public ProfitDealInfo DealInfo
        {
            set
            {
                _dealInfo = value;
            }
        }
        public ProfitType ProfiType
        {
            get
            {
                return _profiType;

            }
            set
            {
                _profiType = value;
            }
        }
        public override void Awake()
        {
            // RequestResult runs on every UpdateProfitIndexInfo event, so it checks the view for
            // null itself.
            AddListener("UpdateProfitIndexInfo", RequestResult);
        }
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            SetAnimInfoHomePageChildPageNew();
            return true;
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            //关闭市场自动切换
            UICtrlGoodsMarket.Instance.IsCanLandProfit = false;
            // Fills the fields after base.Open succeeds. The tips panel is hidden afterwards so an
            // earlier result message is not shown again.
            InitUpdateInfo();
            _cachedView.tips.SetActive(false);
            return true;
        }



        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            return true;
        }


        public void InitUpdateInfo()
        {
            // Before Init the cached view is not set up, so nothing is filled.
            if (!_isInit)
                return;
            // Search origin only: shows the name and price passed in. Deal origin only: pre-fills
            // from _dealInfo for editing. Neither flag: a new record for the goods in
            // ProfitDealIndex. If both flags are true, no branch matches and the fields keep their
            // old contents.
            if (_fromSearchGoodsOpen && !_fromDealOfGoods)
            {
                _cachedView.goodsName.text = goodsName;
                _cachedView.goodsPrice.text = _curPrice.ToString();
                _cachedView.time.text = DateTime.Now.ToString("yyyy-MM-dd");
                _cachedView.profitType.value = "买入";
                // The inputs receive prompt text as their values. That text does not parse as a
                // number, so OK refuses it until the user types real values.
                _cachedView.inputCount.value = "请输入数量";
                _cachedView.inputPrice.value = "请输入价格";
            }
            else if (_fromDealOfGoods && !_fromSearchGoodsOpen)
            {
                // With no index data, this returns early and the fields keep whatever they showed
                // before.
                if (AppManager.Instance.ProfitData.ProfitDealIndex == null) return;
                _cachedView.goodsName.text = AppManager.Instance.ProfitData.ProfitDealIndex.goodsname;
                _cachedView.goodsPrice.text = CommonTools.ProfitGetYi(AppManager.Instance.ProfitData.ProfitDealIndex.curprice);
                _cachedView.time.text = _dealInfo.dealdate;
                // A deal type other than Buy or Sale leaves the dropdown as it was.
                if (_dealInfo.dealtype == ProfitType.Buy)
                {
                    _cachedView.profitType.value = "买入";
                }
                else if (_dealInfo.dealtype == ProfitType.Sale)
                {
                    _cachedView.profitType.value = "卖出";
                }
                _cachedView.inputCount.value = _dealInfo.dealcount.ToString();
                _cachedView.inputPrice.value = _dealInfo.dealprice.ToString();
            }
            else if (!_fromDealOfGoods && !_fromSearchGoodsOpen)//添加交易信息
            {
                _cachedView.goodsName.text = AppManager.Instance.ProfitData.ProfitDealIndex.goodsname;
                _cachedView.goodsPrice.text = CommonTools.ProfitGetYi(AppManager.Instance.ProfitData.ProfitDealIndex.curprice);
                _cachedView.time.text = DateTime.Now.ToString("yyyy-MM-dd");
                _cachedView.profitType.value = "买入";
                _cachedView.inputCount.value = "请输入数量";
                _cachedView.inputPrice.value = "请输入价格";
            }
        }

        public void OnClickOKButton()
        {
            string time = _cachedView.time.text;
            string type = _cachedView.profitType.value;
            string price = _cachedView.inputPrice.value;
            string num = _cachedView.inputCount.value;
            float realprice;
            // If parsing fails, realprice is 0. The check at 195 parses again, so an unparsable
            // price is caught there.
            float.TryParse(price, out realprice);
            int realnum;
            int.TryParse(num, out realnum);
            // Dropdown text that matches neither label leaves _profiType unchanged.
            if (type == "买入")
            {
                _profiType = ProfitType.Buy;
            }
            else if (type == "卖出")
            {
                _profiType = ProfitType.Sale;
            }
            // For example, a price of "abc" or the prompt text fails to parse and shows the price
            // tip. A price of "12.5" passes with realprice 12.5.
            if (string.IsNullOrEmpty(_cachedView.inputPrice.value) || !float.TryParse(price, out realprice))
            {
                _cachedView.tips.SetActive(true);
                _cachedView.tipsLabel.text = "请输入正确价格";
                return;
            }
            // A failed parse leaves realnum at 0, so "3.5", "-2" and "0" all show the count tip.
            if (string.IsNullOrEmpty(_cachedView.inputCount.value) || realnum < 1)
            {
                _cachedView.tips.SetActive(true);
                _cachedView.tipsLabel.text = "请输入数量";
                return;
            }

            if (AppManager.Instance.UserData.IsLogin) 
            {
                if (canRequestAgain)
                {
                    // Mode 1 with id 0 adds a new record. Mode 2 with _Id targets the existing
                    // deal. The share argument is whether the share button is currently shown.
                    if (!_fromDealOfGoods)
                        AppManager.Instance.ProfitData.SendgetProfitInfoRequest(1, _goodsId, realprice, realnum, time, (int)_profiType, 0, _cachedView.shareButton.activeSelf, CanRequestAgain);
                    else
                        AppManager.Instance.ProfitData.SendgetProfitInfoRequest(2, _goodsId, realprice, realnum, time, (int)_profiType, _Id, _cachedView.shareButton.activeSelf, CanRequestAgain);
                    // No further sends are allowed until the request invokes CanRequestAgain.
                    canRequestAgain = false;
                }
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        /// <summary>
        /// Handed to SendgetProfitInfoRequest as its completion callback to reopen sending.
        /// </summary>
        public void CanRequestAgain()
        {
            canRequestAgain = true;
        }

        public void RequestResult()
        {
            if (_cachedView == null)
                return;
            _cachedView.tips.SetActive(true);
            // Result 1 picks the add or modify text based on resultType. Results 2, 7 and 24 have
            // fixed messages. Any other value opens the tips panel with its previous label text.
            switch (AppManager.Instance.ProfitData.Result)
            {
                case 1:
                    if (AppManager.Instance.ProfitData.resultType == 1)
                        _cachedView.tipsLabel.text = "添加成功";
                    else if (AppManager.Instance.ProfitData.resultType == 2)
                        _cachedView.tipsLabel.text = "修改成功";
                    break;
                case 2:
                    _cachedView.tipsLabel.text = "操作失败";
                    break;
                case 7:
                    _cachedView.tipsLabel.text = "持仓数量有误";
                    break;
                case 24:
                    _cachedView.tipsLabel.text = "不能添加指数";
                    break;
                default:
                    break;
            }

        }

        public void OnClickShareButton()
        {
            // The share and no-share buttons are toggled as a pair, so exactly one shows after
            // either click.
            _cachedView.shareButton.SetActive(false);
            _cachedView.noShareButton.SetActive(true);
        }
        public void OnClickNoShareButton()
        {
            _cachedView.shareButton.SetActive(true);
            _cachedView.noShareButton.SetActive(false);
        }
        public void OnClickDealTypeButton()
        {

            _cachedView.dealtype.SetActive(true);

        }
        public void OnClickTipsButton()
        {
            // After a success, tapping the tip leaves the page. Otherwise it only dismisses the
            // tip so the input can be corrected.
            if (AppManager.Instance.ProfitData.Result == 1)
            {
                OnReturnClickHandler();
            }
            else
            {
                _cachedView.tips.SetActive(false);
            }
        }
        public void OnClcikCalendar()
        {
            // Flips the calendar and its close control together.
            _cachedView.calendar.SetActive(!_cachedView.calendar.activeSelf);
            _cachedView.closeCalendar.SetActive(!_cachedView.closeCalendar.activeSelf);
        }
        public void OnReturnClickHandler()
        {
            // Resets the view to defaults before the page closes.
            Clear();
            if (_fromSearchGoodsOpen) //由搜索页面展示到详情页面
            {
                AppManager.Instance.ProfitData.SendProfitGoodsInfoRequest(0, null);
            }
            else //由详情页面跳转过来
            {
                AppManager.Instance.ProfitData.SendGetGoodsDealInfoListRequest(4, _goodsId);
            }
            GUIFrontUIManager.Instance.CloseUI<UICtrlGoodsProfitChangeInfo>(false);
            // The flags are cleared after the refresh request has read them. An open that sets
            // neither flag then takes the add-new branch.
            _fromSearchGoodsOpen = false;
            _fromDealOfGoods = false;

            //打开市场
            UICtrlGoodsMarket.Instance.IsCanLandProfit = true;
        }

        public void Clear()
        {
            _cachedView.tips.SetActive(false);
            _cachedView.goodsName.text = "--";
            _cachedView.goodsPrice.text = "--";
            // Same defaults as the add-new branch of InitUpdateInfo, except the name and price
            // show "--".
            _cachedView.time.text = DateTime.Now.ToString("yyyy-MM-dd");
            _cachedView.profitType.value = "买入";
            _cachedView.inputCount.value = "请输入数量";
            _cachedView.inputPrice.value = "请输入价格";
        }


        public override void AndroidReturnEvent()
        {
            // Android back behaves like a left swipe, which leaves the page only while it is open.
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }
    }
}
