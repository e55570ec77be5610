/*
 * Runs a market panel that lists large trades for the current goods and shows three ratios as
 * radial gauges with pointers. All data comes from AppManager.Instance.MarketData. Data reaches
 * the panel through UpdateLargeSingleInfo, which runs on Open and on the
 * "OnUpdatelargeSingleMessage" event. It computes the gauge targets, sorts the trade list by the
 * selected column and fills up to 30 pooled row items. The sort buttons change _type, restyle the
 * column headers through ChangeShowObj and rebuild the rows. Each frame, Update steps the gauge
 * animations that RequestCallBack starts. Once ismove is set after a fill, Update also moves one
 * row from one end of the scroll view to the other as the view scrolls.
 */
namespace E
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    [UICtrlBase]
    public class UICtrlLargeSinglePanel : UICtrlViewRelateBase<UIViewLargeSinglePanel>
    {
        /// <summary>
        /// When true, the next UpdateLargeSingleInfo skips closing the UICtrlJiaZaiTips panel. That
        /// call then clears the flag. The sort buttons set it before rebuilding.
        /// </summary>
        bool IsJiaZai = false;
        /// <summary>
        /// Current sort order of the rows. It starts as newest-first by time, and the sort
        /// comparison also falls back to time descending.
        /// </summary>
        private ELargeType _type = ELargeType.TimeDescend;
        private static UICtrlLargeSinglePanel _instance;
        /// <summary>
        /// Looks the controller up from GUIManager while the cache is null, then caches it. After
        /// one successful lookup, later calls skip GUIManager.
        /// </summary>
        public static UICtrlLargeSinglePanel Instance
        {
            get
            {
                UICtrlLargeSinglePanel ctrl = _instance == null ? GUIManager.Instance.GetUI<UICtrlLargeSinglePanel>() : _instance;
                _instance = ctrl;
                return _instance;
            }
        }

        /// <summary>
        /// Row items currently in the scroll view. Pool index 0 is the top row, and MoveUp and
        /// MoveDown keep that order while rows are recycled.
        /// </summary>
        private UIItemPool<UICtrlItemLargeSingleList> _itemPools = new UIItemPool<UICtrlItemLargeSingleList>(); // 大单列表

        /// <summary>
        /// Registers UpdateLargeSingleInfo for the large-trade message, so each data push rebuilds
        /// the panel.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            AddListener("OnUpdatelargeSingleMessage", UpdateLargeSingleInfo);
            this.SetAnimInfoMsgDialog();
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            // Gives the view a back-reference to this controller.
            _cachedView.uictrl = this;
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }

            // Stops row recycling while the panel is closed. The next fill turns it back on.
            ismove = false;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }

            // The rows are refreshed before the gauges are reset below. The gauges stay at zero,
            // because no turning flag is set here. Only RequestCallBack starts their animation.
            this.UpdateLargeSingleInfo();

            _cachedView.ShowListTitle.text = "成交量≥50";
            _cachedView.showListObj.SetActive(false);

            _cachedView.sprite.fillAmount = 0;
            // A pointer at 180 degrees matches an empty gauge. In the end pose formula used in
            // Update, a fill of 0 gives 180 + 360 = 540, which is the same angle.
            _cachedView.rightPointer.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));

            _cachedView.countSprite.fillAmount = 0;
            _cachedView.leftPointer.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));

            _cachedView.turnoverSprite.fillAmount = 0;
            _cachedView.minPointer.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));

            // The loading tip opens after the refresh has run. It therefore stays open until the
            // next UpdateLargeSingleInfo closes it.
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            _cachedView.ScrollView.ResetPosition();
            return true;
        }

        /// <summary>
        /// Animation targets for the three gauges, each a fraction from 0 to 1.
        /// UpdateLargeSingleInfo writes them and Update reads them.
        /// </summary>
        double greenRate = 0;
        float countPercent;
        float turnoverPercent;
        /// <summary>
        /// While a flag is set, Update moves that gauge toward its target. The flag is cleared once
        /// the target is reached.
        /// </summary>
        bool ratePointerTurning = false;
        bool countPointerTurning = false;
        bool turnoverPointerTurning = false;
        /// <summary>
        /// Allows row recycling in OnMoveUpdate. When set, it also makes a rebuild keep the current
        /// top row. Only UpdateLargeSingleInfo sets it, at the end of a fill.
        /// </summary>
        bool ismove = false;

        public override void Update()
        {
            base.Update();

            // Gauges and rows are only touched while the panel is initialised and open.
            if (!_isInit || !_isOpen)
            {
                return;
            }

            OnMoveUpdate();

            // Each frame the fill moves 0.02 toward greenRate while the pointer spins. Going from
            // 0 to 0.75 takes about 38 frames. The last step clamps the fill to 0.75 and sets the
            // pointer to 180 + 360 × 0.25 = 270 degrees.
            if (ratePointerTurning)
            {
                // The spin is only for show while animating. The final angle is set outright when
                // the fill reaches its target.
                _cachedView.rightPointer.Rotate(0, 0, -360 * Time.fixedDeltaTime);
                if (_cachedView.sprite.fillAmount > greenRate)
                {
                    _cachedView.sprite.fillAmount -= 0.02f;
                    if (_cachedView.sprite.fillAmount <= greenRate)
                    {
                        _cachedView.sprite.fillAmount = (float)greenRate;
                        _cachedView.rightPointer.localRotation = Quaternion.Euler(new Vector3(0, 0, 180 + 360 * (1 - _cachedView.sprite.fillAmount)));
                        ratePointerTurning = false;
                    }
                }
                else
                {
                    _cachedView.sprite.fillAmount += 0.02f;
                    if (_cachedView.sprite.fillAmount >= greenRate)
                    {
                        _cachedView.sprite.fillAmount = (float)greenRate;
                        _cachedView.rightPointer.localRotation = Quaternion.Euler(new Vector3(0, 0, 180 + 360 * (1 - _cachedView.sprite.fillAmount)));
                        ratePointerTurning = false;
                    }
                }
            }
            // Same stepping as the rate gauge, driven by countPercent and the left pointer.
            if (countPointerTurning)
            {
                _cachedView.leftPointer.Rotate(0, 0, -360 * Time.fixedDeltaTime);
                if (_cachedView.countSprite.fillAmount > countPercent)
                {
                    _cachedView.countSprite.fillAmount -= 0.02f;
                    if (_cachedView.countSprite.fillAmount <= countPercent)
                    {
                        _cachedView.countSprite.fillAmount = countPercent;
                        _cachedView.leftPointer.localRotation = Quaternion.Euler(new Vector3(0, 0, 180 + 360 * (1 - _cachedView.countSprite.fillAmount)));
                        countPointerTurning = false;
                    }
                }
                else
                {
                    _cachedView.countSprite.fillAmount += 0.02f;
                    if (_cachedView.countSprite.fillAmount >= countPercent)
                    {
                        _cachedView.countSprite.fillAmount = countPercent;
                        _cachedView.leftPointer.localRotation = Quaternion.Euler(new Vector3(0, 0, 180 + 360 * (1 - _cachedView.countSprite.fillAmount)));
                        countPointerTurning = false;
                    }
                }
            }
            // Same stepping again, driven by turnoverPercent and the min pointer.
            if (turnoverPointerTurning)
            {
                _cachedView.minPointer.Rotate(0, 0, -360 * Time.fixedDeltaTime);
                if (_cachedView.turnoverSprite.fillAmount > turnoverPercent)
                {
                    _cachedView.turnoverSprite.fillAmount -= 0.02f;
                    if (_cachedView.turnoverSprite.fillAmount <= turnoverPercent)
                    {
                        _cachedView.turnoverSprite.fillAmount = turnoverPercent;
                        _cachedView.minPointer.localRotation = Quaternion.Euler(new Vector3(0, 0, 180 + 360 * (1 - _cachedView.turnoverSprite.fillAmount)));
                        turnoverPointerTurning = false;
                    }
                }
                else
                {
                    _cachedView.turnoverSprite.fillAmount += 0.02f;
                    if (_cachedView.turnoverSprite.fillAmount >= turnoverPercent)
                    {
                        _cachedView.turnoverSprite.fillAmount = turnoverPercent;
                        _cachedView.minPointer.localRotation = Quaternion.Euler(new Vector3(0, 0, 180 + 360 * (1 - _cachedView.turnoverSprite.fillAmount)));
                        turnoverPointerTurning = false;
                    }
                }
            }
        }
        /// <summary>
        /// Recycles rows so that a window of pooled items covers a longer list. It needs at least
        /// two rows and ismove set.
        /// </summary>
        public void OnMoveUpdate()
        {
            if (_itemPools.Count < 2 || !ismove)
            {
                return;
            }
            // Adds the scroll view offset to the first row's local y, minus a 400 margin. A
            // positive result means the top row has scrolled more than 400 units above the view,
            // so it is moved to the bottom.
            float topY = _cachedView.ScrollView.transform.localPosition.y + _itemPools.GetUnItem(0).UITrans.localPosition.y - 400;
            if (topY > 0)
            {
                MoveDown();
            }
            // The second row's position decides the other direction. If it sits below 200 in view
            // space, the bottom row is moved to the top.
            float downY = _cachedView.ScrollView.transform.localPosition.y + _itemPools.GetUnItem(1).UITrans.localPosition.y;
            if (downY < 200)
            {
                MoveUp();
            }
        }
        /// <summary>
        /// Takes the bottom row, places it 65 units above the current top row and inserts it at
        /// pool index 0. It then gives that row the list entry just before the old top row's entry.
        /// Nothing happens when the list is empty or the top row already shows the first entry.
        /// </summary>
        private void MoveUp()
        {
            UICtrlItemLargeSingleList item = _itemPools.GetUnItem(_itemPools.Count - 1);
            UICtrlItemLargeSingleList item0 = _itemPools.GetUnItem(0);
            if (list.Count == 0 || list.IndexOf(item0.Data) == 0)
            {
                return;
            }
            item.UITrans.localPosition = new Vector3(0, item0.UITrans.localPosition.y + 65);
            _itemPools.Remove(item);
            _itemPools.Insert(0, item);
            item.Data = list[list.IndexOf(item0.Data) - 1];
            // Clears the scroll view's calculated-bounds flag so its bounds are worked out again
            // with the moved row.
            _cachedView.ScrollView.mCalculatedBounds = false;
        }
        /// <summary>
        /// Takes the top row, places it 65 units below the current bottom row and appends it to the
        /// pool. It then gives that row the list entry after the bottom row's entry. Nothing
        /// happens when the list is empty, when the bottom row's entry is not in the list, or when
        /// the bottom row already shows the last entry.
        /// </summary>
        private void MoveDown()
        {
            UICtrlItemLargeSingleList item = _itemPools.GetUnItem(0);
            UICtrlItemLargeSingleList item0 = _itemPools.GetUnItem(_itemPools.Count - 1);
            if (list.Count == 0 || list.IndexOf(item0.Data) < 0 || list.IndexOf(item0.Data) == list.Count - 1)
            {
                return;
            }
            item.UITrans.localPosition = new Vector3(0, item0.UITrans.localPosition.y - 65);
            _itemPools.Remove(item);
            _itemPools.Add(item);
            item.Data = list[list.IndexOf(item0.Data) + 1];
            _cachedView.ScrollView.mCalculatedBounds = false;
        }

        /// <summary>
        /// Turns recycling off while data is requested for the current goods id. The count argument
        /// is passed through unchanged, and RequestCallBack is the completion callback.
        /// </summary>
        public void SendRequest(int count)
        {
            ismove = false;
            AppManager.Instance.MarketData.SendGetLargeSingle((MarketManager.Instance.Goodsid), count, RequestCallBack);
        }
        /// <summary>
        /// Resets all three gauges and pointers to empty and starts every animation. The targets
        /// are whatever greenRate, countPercent and turnoverPercent hold at that time, as set by
        /// UpdateLargeSingleInfo.
        /// </summary>
        public void RequestCallBack()
        {
            _cachedView.sprite.fillAmount = 0;
            _cachedView.rightPointer.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));

            _cachedView.countSprite.fillAmount = 0;
            _cachedView.leftPointer.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));

            _cachedView.turnoverSprite.fillAmount = 0;
            _cachedView.minPointer.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
            ratePointerTurning = true;
            countPointerTurning = true;
            turnoverPointerTurning = true;
        }

        List<ELargeSingle> list = new List<ELargeSingle>();
        /// <summary>
        /// 接收到服务器大单数据
        /// </summary>
        public void UpdateLargeSingleInfo()
        {
            // Does nothing before Init, so an early message cannot touch the view.
            if (!_isInit)
            {
                return;
            }
            // Hides every pooled row first. Only rows filled below are made visible again, so rows
            // past the end of a shorter list stay hidden.
            _itemPools.SetActive(false);
            if (!IsJiaZai)
            {
                GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
            }
            IsJiaZai = false;
            list = AppManager.Instance.MarketData.LargeSingleList;

            _cachedView.title.text = UICtrlGoodsMarket.Instance.GoodsName;

            int buy = AppManager.Instance.MarketData.LargeSingleBuy;
            int sell = AppManager.Instance.MarketData.LargeSingleSell;
            // The rate is the buy share, as 1 minus the rounded sell share. For buy 30 and sell
            // 10: 1 − 10/40 = 0.75.
            greenRate = 1 - Math.Round((sell * 1f / (buy + sell)), 6);
            // With no buys and no sells the division above gives 0/0. This check replaces that
            // result with 0.
            if (sell == 0 && buy == 0)
            {
                greenRate = 0;
            }

            int count = AppManager.Instance.MarketData.LargeSingleInfo.count;
            int allCount = AppManager.Instance.MarketData.LargeSingleInfo.totalcount;
            // Large-trade count over total count, rounded to 6 places. For example, 20 of 80 gives
            // 0.25. The allCount check below replaces the result of a division by zero with 0.
            countPercent = (float)Math.Round((count * 1f / allCount), 6);
            if (allCount == 0)
            {
                countPercent = 0;
            }


            float turnover = AppManager.Instance.MarketData.LargeSingleInfo.turnover;
            float allTurnover = AppManager.Instance.MarketData.LargeSingleInfo.totalturnover;
            // The same ratio for turnover. A zero total turnover forces 0 below.
            turnoverPercent = (float)Math.Round((turnover / allTurnover), 6);
            if (allTurnover == 0)
            {
                turnoverPercent = 0;
            }

            _cachedView.buyLabel.text = "买盘：" + CommonTools.ProfitGetYi(buy);
            _cachedView.sellLabel.text = "卖盘：" + CommonTools.ProfitGetYi(sell);
            _cachedView.dealCountLabel.text = "大单成交量：" + CommonTools.ProfitGetYi(count);
            _cachedView.totalCountLabel.text = "总成交量：" + CommonTools.ProfitGetYi(allCount);
            _cachedView.turnoverLabel.text = "大单成交额：" + CommonTools.ProfitGetYi(turnover);
            _cachedView.totalTurnoverLabel.text = "总成交额：" + CommonTools.ProfitGetYi(allTurnover);
            // Each gauge background is the light grey colour when its total is zero and the orange
            // colour otherwise.
            _cachedView.dealBg.color = buy + sell == 0 ? new Color(245.0f / 255.0f, 245.0f / 255.0f, 245.0f / 255.0f) : new Color(252.0f / 255.0f, 135.0f / 255.0f, 6.0f / 255.0f);
            _cachedView.countBg.color = allCount == 0 ? new Color(245.0f / 255.0f, 245.0f / 255.0f, 245.0f / 255.0f) : new Color(252.0f / 255.0f, 135.0f / 255.0f, 6.0f / 255.0f);
            _cachedView.turnoverBg.color = allTurnover == 0 ? new Color(245.0f / 255.0f, 245.0f / 255.0f, 245.0f / 255.0f) : new Color(252.0f / 255.0f, 135.0f / 255.0f, 6.0f / 255.0f);
            _cachedView.noData.SetActive(list.Count == 0 ? true : false);

            // The comparison sorts the list in place by _type. The count columns compare absolute
            // values, so a count of −80 sorts as 80. Any other _type falls back to newest time
            // first.
            list.Sort(new Comparison<ELargeSingle>((o1, o2) =>
            {
                if (_type == ELargeType.CountAscend)
                    return Mathf.Abs(o1.count).CompareTo(Mathf.Abs(o2.count));
                else if (_type == ELargeType.CountDescend)
                    return Mathf.Abs(o2.count).CompareTo(Mathf.Abs(o1.count));
                else if (_type == ELargeType.PriceAscend)
                    return o1.price.CompareTo(o2.price);
                else if (_type == ELargeType.PriceDescend)
                    return o2.price.CompareTo(o1.price);
                else if (_type == ELargeType.TimeAscend)
                    return o1.time.CompareTo(o2.time);
                else if (_type == ELargeType.TimeDescend)
                    return o2.time.CompareTo(o1.time);
                else if (_type == ELargeType.OverAscend)
                    return o1.total.CompareTo(o2.total);
                else if (_type == ELargeType.OverDescend)
                    return o2.total.CompareTo(o1.total);
                return o2.time.CompareTo(o1.time);
            }));
            _itemPools.SetActive(false);
            int start = 0;
            // When recycling was active, the rebuild starts from the entry whose id matches the
            // current top row, so the view keeps its place after new data arrives. If several
            // entries match, the last one wins. A sort click clears ismove first, so sorting
            // always starts from entry 0.
            if (ismove && _itemPools.Count > 0 && _itemPools.GetUnItem(0).Data != null)
            {
                foreach (var item in list)
                {
                    if (item.id == _itemPools.GetUnItem(0).Data.id)
                    {
                        start = list.IndexOf(item);
                    }
                }
            }
            // Fills at most 30 rows, or fewer if the list runs out first. Existing pool items are
            // reused in order and keep their current positions. New items are created only when
            // the pool is short, placed at y = −i × 65, so row 3 sits at −195.
            for (int i = 0; start < list.Count && i < 30; i++, start++)
            {
                if (i < _itemPools.Count)
                {
                    UICtrlItemLargeSingleList itemd = _itemPools.GetUnItem(i);
                    itemd.Data = list[start];
                    itemd.Visible = true;
                }
                else
                {
                    UICtrlItemLargeSingleList item = new UICtrlItemLargeSingleList();
                    item.Init(_cachedView.itemRoot, new Vector3(0, -i * 65));
                    ELargeSingle data = list[start];
                    item.Data = data;
                    _itemPools.Add(item);
                }
            }
            // The scroll view is reset after the rows are laid out. Recycling is then turned on so
            // Update can take over.
            _cachedView.ScrollView.ResetPosition();
            ismove = true;

        }

        /// <summary>
        /// Marks the active sort column in red and shows one grey and one red arrow in it.
        /// Ascending shows the grey up arrow and the red down arrow. Descending shows the grey down
        /// arrow and the red up arrow. The other three columns get BlockColor and both grey arrows.
        /// Types not listed change nothing.
        /// </summary>
        public void ChangeShowObj()
        {
            switch (_type)
            {
                case ELargeType.CountAscend:
                    _cachedView.countLabel.color = UIConstDefine.RedColor;
                    _cachedView.countGrayDown.SetActive(false);
                    _cachedView.countGrayUp.SetActive(true);
                    _cachedView.countRedDown.SetActive(true);
                    _cachedView.countRedUp.SetActive(false);

                    _cachedView.timeLabel.color = UIConstDefine.BlockColor;
                    _cachedView.timeGrayDown.SetActive(true);
                    _cachedView.timeGrayUp.SetActive(true);
                    _cachedView.timeRedDown.SetActive(false);
                    _cachedView.timeRedUp.SetActive(false);

                    _cachedView.priceLabel.color = UIConstDefine.BlockColor;
                    _cachedView.priceGrayDown.SetActive(true);
                    _cachedView.priceGrayUp.SetActive(true);
                    _cachedView.priceRedDown.SetActive(false);
                    _cachedView.priceRedUp.SetActive(false);

                    _cachedView.overLabel.color = UIConstDefine.BlockColor;
                    _cachedView.overGrayDown.SetActive(true);
                    _cachedView.overGrayUp.SetActive(true);
                    _cachedView.overRedDown.SetActive(false);
                    _cachedView.overRedUp.SetActive(false);
                    break;
                case ELargeType.CountDescend:
                    _cachedView.countLabel.color = UIConstDefine.RedColor;
                    _cachedView.countGrayDown.SetActive(true);
                    _cachedView.countGrayUp.SetActive(false);
                    _cachedView.countRedDown.SetActive(false);
                    _cachedView.countRedUp.SetActive(true);

                    _cachedView.timeLabel.color = UIConstDefine.BlockColor;
                    _cachedView.timeGrayDown.SetActive(true);
                    _cachedView.timeGrayUp.SetActive(true);
                    _cachedView.timeRedDown.SetActive(false);
                    _cachedView.timeRedUp.SetActive(false);

                    _cachedView.priceLabel.color = UIConstDefine.BlockColor;
                    _cachedView.priceGrayDown.SetActive(true);
                    _cachedView.priceGrayUp.SetActive(true);
                    _cachedView.priceRedDown.SetActive(false);
                    _cachedView.priceRedUp.SetActive(false);

                    _cachedView.overLabel.color = UIConstDefine.BlockColor;
                    _cachedView.overGrayDown.SetActive(true);
                    _cachedView.overGrayUp.SetActive(true);
                    _cachedView.overRedDown.SetActive(false);
                    _cachedView.overRedUp.SetActive(false);
                    break;
                case ELargeType.OverAscend:
                    _cachedView.countLabel.color = UIConstDefine.BlockColor;
                    _cachedView.countGrayDown.SetActive(true);
                    _cachedView.countGrayUp.SetActive(true);
                    _cachedView.countRedDown.SetActive(false);
                    _cachedView.countRedUp.SetActive(false);

                    _cachedView.timeLabel.color = UIConstDefine.BlockColor;
                    _cachedView.timeGrayDown.SetActive(true);
                    _cachedView.timeGrayUp.SetActive(true);
                    _cachedView.timeRedDown.SetActive(false);
                    _cachedView.timeRedUp.SetActive(false);

                    _cachedView.priceLabel.color = UIConstDefine.BlockColor;
                    _cachedView.priceGrayDown.SetActive(true);
                    _cachedView.priceGrayUp.SetActive(true);
                    _cachedView.priceRedDown.SetActive(false);
                    _cachedView.priceRedUp.SetActive(false);

                    _cachedView.overLabel.color = UIConstDefine.RedColor;
                    _cachedView.overGrayDown.SetActive(false);
                    _cachedView.overGrayUp.SetActive(true);
                    _cachedView.overRedDown.SetActive(true);
                    _cachedView.overRedUp.SetActive(false);
                    break;
                case ELargeType.OverDescend:
                    _cachedView.countLabel.color = UIConstDefine.BlockColor;
                    _cachedView.countGrayDown.SetActive(true);
                    _cachedView.countGrayUp.SetActive(true);
                    _cachedView.countRedDown.SetActive(false);
                    _cachedView.countRedUp.SetActive(false);

                    _cachedView.timeLabel.color = UIConstDefine.BlockColor;
                    _cachedView.timeGrayDown.SetActive(true);
                    _cachedView.timeGrayUp.SetActive(true);
                    _cachedView.timeRedDown.SetActive(false);
                    _cachedView.timeRedUp.SetActive(false);

                    _cachedView.priceLabel.color = UIConstDefine.BlockColor;
                    _cachedView.priceGrayDown.SetActive(true);
                    _cachedView.priceGrayUp.SetActive(true);
                    _cachedView.priceRedDown.SetActive(false);
                    _cachedView.priceRedUp.SetActive(false);

                    _cachedView.overLabel.color = UIConstDefine.RedColor;
                    _cachedView.overGrayDown.SetActive(true);
                    _cachedView.overGrayUp.SetActive(false);
                    _cachedView.overRedDown.SetActive(false);
                    _cachedView.overRedUp.SetActive(true);
                    break;
                case ELargeType.PriceAscend:
                    _cachedView.countLabel.color = UIConstDefine.BlockColor;
                    _cachedView.countGrayDown.SetActive(true);
                    _cachedView.countGrayUp.SetActive(true);
                    _cachedView.countRedDown.SetActive(false);
                    _cachedView.countRedUp.SetActive(false);

                    _cachedView.timeLabel.color = UIConstDefine.BlockColor;
                    _cachedView.timeGrayDown.SetActive(true);
                    _cachedView.timeGrayUp.SetActive(true);
                    _cachedView.timeRedDown.SetActive(false);
                    _cachedView.timeRedUp.SetActive(false);

                    _cachedView.priceLabel.color = UIConstDefine.RedColor;
                    _cachedView.priceGrayDown.SetActive(false);
                    _cachedView.priceGrayUp.SetActive(true);
                    _cachedView.priceRedDown.SetActive(true);
                    _cachedView.priceRedUp.SetActive(false);

                    _cachedView.overLabel.color = UIConstDefine.BlockColor;
                    _cachedView.overGrayDown.SetActive(true);
                    _cachedView.overGrayUp.SetActive(true);
                    _cachedView.overRedDown.SetActive(false);
                    _cachedView.overRedUp.SetActive(false);
                    break;
                case ELargeType.PriceDescend:
                    _cachedView.countLabel.color = UIConstDefine.BlockColor;
                    _cachedView.countGrayDown.SetActive(true);
                    _cachedView.countGrayUp.SetActive(true);
                    _cachedView.countRedDown.SetActive(false);
                    _cachedView.countRedUp.SetActive(false);

                    _cachedView.timeLabel.color = UIConstDefine.BlockColor;
                    _cachedView.timeGrayDown.SetActive(true);
                    _cachedView.timeGrayUp.SetActive(true);
                    _cachedView.timeRedDown.SetActive(false);
                    _cachedView.timeRedUp.SetActive(false);

                    _cachedView.priceLabel.color = UIConstDefine.RedColor;
                    _cachedView.priceGrayDown.SetActive(true);
                    _cachedView.priceGrayUp.SetActive(false);
                    _cachedView.priceRedDown.SetActive(false);
                    _cachedView.priceRedUp.SetActive(true);

                    _cachedView.overLabel.color = UIConstDefine.BlockColor;
                    _cachedView.overGrayDown.SetActive(true);
                    _cachedView.overGrayUp.SetActive(true);
                    _cachedView.overRedDown.SetActive(false);
                    _cachedView.overRedUp.SetActive(false);
                    break;
                case ELargeType.TimeAscend:
                    _cachedView.countLabel.color = UIConstDefine.BlockColor;
                    _cachedView.countGrayDown.SetActive(true);
                    _cachedView.countGrayUp.SetActive(true);
                    _cachedView.countRedDown.SetActive(false);
                    _cachedView.countRedUp.SetActive(false);

                    _cachedView.timeLabel.color = UIConstDefine.RedColor;
                    _cachedView.timeGrayDown.SetActive(false);
                    _cachedView.timeGrayUp.SetActive(true);
                    _cachedView.timeRedDown.SetActive(true);
                    _cachedView.timeRedUp.SetActive(false);

                    _cachedView.priceLabel.color = UIConstDefine.BlockColor;
                    _cachedView.priceGrayDown.SetActive(true);
                    _cachedView.priceGrayUp.SetActive(true);
                    _cachedView.priceRedDown.SetActive(false);
                    _cachedView.priceRedUp.SetActive(false);

                    _cachedView.overLabel.color = UIConstDefine.BlockColor;
                    _cachedView.overGrayDown.SetActive(true);
                    _cachedView.overGrayUp.SetActive(true);
                    _cachedView.overRedDown.SetActive(false);
                    _cachedView.overRedUp.SetActive(false);
                    break;
                case ELargeType.TimeDescend:
                    _cachedView.countLabel.color = UIConstDefine.BlockColor;
                    _cachedView.countGrayDown.SetActive(true);
                    _cachedView.countGrayUp.SetActive(true);
                    _cachedView.countRedDown.SetActive(false);
                    _cachedView.countRedUp.SetActive(false);

                    _cachedView.timeLabel.color = UIConstDefine.RedColor;
                    _cachedView.timeGrayDown.SetActive(true);
                    _cachedView.timeGrayUp.SetActive(false);
                    _cachedView.timeRedDown.SetActive(false);
                    _cachedView.timeRedUp.SetActive(true);

                    _cachedView.priceLabel.color = UIConstDefine.BlockColor;
                    _cachedView.priceGrayDown.SetActive(true);
                    _cachedView.priceGrayUp.SetActive(true);
                    _cachedView.priceRedDown.SetActive(false);
                    _cachedView.priceRedUp.SetActive(false);

                    _cachedView.overLabel.color = UIConstDefine.BlockColor;
                    _cachedView.overGrayDown.SetActive(true);
                    _cachedView.overGrayUp.SetActive(true);
                    _cachedView.overRedDown.SetActive(false);
                    _cachedView.overRedUp.SetActive(false);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The first click on the time column sorts newest first, and each further click toggles
        /// the direction. Clicking from another column always starts at descending.
        /// </summary>
        public void OnClickTimeSort()
        {
            if (_type == ELargeType.TimeDescend)
            {
                _type = ELargeType.TimeAscend;
            }
            else
            {
                _type = ELargeType.TimeDescend;
            }
            ChangeShowObj();
            // Setting IsJiaZai keeps the rebuild from closing the loading tip. Clearing ismove
            // rebuilds the list from the first entry.
            IsJiaZai = true;
            ismove = false;
            this.UpdateLargeSingleInfo();
        }
        /// <summary>
        /// Same toggle pattern as the time column, for price.
        /// </summary>
        public void OnClickPriceSort()
        {
            if (_type == ELargeType.PriceDescend)
            {
                _type = ELargeType.PriceAscend;
            }
            else
            {
                _type = ELargeType.PriceDescend;
            }
            ChangeShowObj();
            IsJiaZai = true;
            ismove = false;
            this.UpdateLargeSingleInfo();
        }
        /// <summary>
        /// Same toggle pattern, for the absolute trade count.
        /// </summary>
        public void OnClickCountSort()
        {
            if (_type == ELargeType.CountDescend)
            {
                _type = ELargeType.CountAscend;
            }
            else
            {
                _type = ELargeType.CountDescend;
            }
            ChangeShowObj();
            IsJiaZai = true;
            ismove = false;
            this.UpdateLargeSingleInfo();
        }
        /// <summary>
        /// Same toggle pattern, for the total column, which sorts by each entry's total.
        /// </summary>
        public void OnClickTotalSort()
        {
            if (_type == ELargeType.OverDescend)
            {
                _type = ELargeType.OverAscend;
            }
            else
            {
                _type = ELargeType.OverDescend;
            }
            ChangeShowObj();
            IsJiaZai = true;
            ismove = false;
            this.UpdateLargeSingleInfo();
        }



        /// <summary>
        /// 成投量下拉菜单
        /// </summary>
        public void OnClickShowListButton()
        {
            // Toggles the dropdown. Open resets it to hidden each time the panel opens.
            _cachedView.showListObj.SetActive(!_cachedView.showListObj.activeSelf);
        }
        public void ShowListTitle(string str)
        {
            // Sets the dropdown title. Open resets it to its fixed default text.
            _cachedView.ShowListTitle.text = str;
        }

        /// <summary>
        /// 返回
        /// </summary>
        public void OnReturnClickHandler()
        {
            // Sets the goods market flag before closing, then closes the loading tip too so it
            // does not outlive the panel.
            UICtrlGoodsMarket.Instance.IsCanLandProfit = true;
            GUIFrontUIManager.Instance.CloseUI<UICtrlLargeSinglePanel>();
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
        }
        public override void AndroidReturnEvent()
        {
            // The Android back key is routed through the swipe handler, so both use the same
            // is-open check.
            this.SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            // Ignores the gesture unless the panel is open, so a closed panel is not closed again.
            if (this._isOpen)
                this.OnReturnClickHandler();
        }
    }

}
