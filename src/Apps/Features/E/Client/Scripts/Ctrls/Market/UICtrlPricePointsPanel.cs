/*
 * Drives a market panel that lists price points for the current goods. Opening it shows a tips UI,
 * and each "OnUpdatePricePiontsMessage" rebuilds the rows from MarketData.PricePiontsList, sorted
 * by the chosen mode, and closes that tips UI. The price and count header clicks flip the sort
 * direction, recolor the headers and rebuild without closing the tips UI. While scrolling,
 * OnMoveUpdate moves rows between the top and bottom of itemList. Closing empties the shared list,
 * and the return button, Android back and a left swipe all leave through OnReturnClickHandler.
 */
using System.Collections.Generic;
using UnityEngine;
using E;
using System;

namespace E
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    [UICtrlBase]
    public class UICtrlPricePointsPanel : UICtrlViewRelateBase<UIViewPricePointsPanel>
    {
        /// <summary>
        /// The largest percent among the current entries, or 0 when there are none; it is
        /// recomputed on every refresh.
        /// </summary>
        public float factor;
        /// <summary>
        /// When true, the next UpdatePricePiontsInfo skips closing UICtrlJiaZaiTips; that refresh
        /// then resets it to false.
        /// </summary>
        private bool IsJiaZai;
        private UIItemPool<UICtrlItemPricePoints> _itemPools = new UIItemPool<UICtrlItemPricePoints>();
        private static UICtrlPricePointsPanel _instance;
        private List<EPricePionts> list;
        /// <summary>
        /// The current sort mode; any value other than the four handled ones sorts by price
        /// descending.
        /// </summary>
        private EpriceType _type;
        /// <summary>
        /// Rows in display order, top first; MoveUp and MoveDown rotate it so that index 0 stays
        /// the top row.
        /// </summary>
        private List<UICtrlItemPricePoints> itemList = new List<UICtrlItemPricePoints>();
        /// <summary>
        /// The baseline scroll y subtracted in OnMoveUpdate; Init sets it to 0.
        /// </summary>
        private float beginPos = 0f;

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            beginPos = 0;
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            // Runs only after the base close succeeds, and empties the shared MarketData list.
            this.Clear();
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // This tips UI stays up until the first message-driven refresh closes it.
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>(null, false);
            return true;
        }

        public override void Awake()
        {
            base.Awake();
            base.AddListener("OnUpdatePricePiontsMessage", new Callback(UpdatePricePiontsInfo));
            SetAnimInfoMsgDialog();
        }

        public override void Update()
        {
            base.Update();
            if (!_isInit)
            {
                return;
            }
        }

        /// <summary>
        /// Worked case with beginPos 0: with the scroll view at y 800 and the top row at y 0, 800 +
        /// 0 - 700 = 100 &gt; 0, so the top row moves to the bottom. With the scroll view at y 448
        /// and the second row at y -70, 378 &lt; 400, so the bottom row moves to the top. Both
        /// checks can fire in one call, and at least two rows are needed.
        /// </summary>
        public void OnMoveUpdate()
        {
            if (itemList.Count < 2)
            {
                return;
            }
            float a = _cachedView.ScrollView.transform.localPosition.y - beginPos + itemList[0].UITrans.localPosition.y -700;
            if (a > 0)
            {
                MoveDown();
            }
            a = _cachedView.ScrollView.transform.localPosition.y - beginPos + itemList[1].UITrans.localPosition.y;
            if (a < 400)
            {
                MoveUp();
            }
        }

        /// <summary>
        /// Places the bottom row 70 units above the top row and gives it the entry before the top
        /// row's entry. Nothing happens once the top row shows the first entry, or an entry not in
        /// list.
        /// </summary>
        private void MoveUp()
        {
            UICtrlItemPricePoints item = itemList[itemList.Count - 1];
            UICtrlItemPricePoints item2 = itemList[0];
            if (list.IndexOf(item2.Data) <= 0)
            {
                return;
            }
            item.UITrans.localPosition = new Vector3(0f, item2.UITrans.localPosition.y + 70f);
            itemList.Remove(item);
            itemList.Insert(0, item);
            item.Data = list[list.IndexOf(item2.Data) - 1];
            // Marks the scroll view's bounds stale so they are recalculated with the moved row.
            _cachedView.ScrollView.mCalculatedBounds = false;
        }
        /// <summary>
        /// The mirror of MoveUp: the top row goes 70 units below the bottom row and takes the next
        /// entry, stopping at the last entry.
        /// </summary>
        private void MoveDown()
        {
            UICtrlItemPricePoints item = itemList[0];
            UICtrlItemPricePoints item2 = itemList[itemList.Count - 1];
            if (list.IndexOf(item2.Data) == list.Count - 1)
            {
                return;
            }
            item.UITrans.localPosition = new Vector3(0f, item2.UITrans.localPosition.y - 70f);
            itemList.Remove(item);
            itemList.Add(item);
            item.Data = list[list.IndexOf(item2.Data) + 1];
            _cachedView.ScrollView.mCalculatedBounds = false;
        }

        public void UpdatePricePiontsInfo()
        {
            if (!_isInit)
            {
                return;
            }
            // A message-driven refresh closes the tips UI, while a refresh from a sort click skips
            // this.
            if (!IsJiaZai)
            {
                GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
            }
            IsJiaZai = false;
            // Resets the scroll position and clip offset so the rebuilt list starts from its top.
            _cachedView.ScrollView.transform.localPosition = new Vector3(0f, 448f, 0);
            _cachedView.ScrollView.transform.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 3f);
            _cachedView.title.text = UICtrlGoodsMarket.Instance.GoodsName;
            Vector3 pos = Vector3.zero;
            // The sort below reorders this shared MarketData list in place.
            list = AppManager.Instance.MarketData.PricePiontsList;
            List<float> listPercent = new List<float>();
            for (int i = 0; i < list.Count; i++)
            {
                listPercent.Add(list[i].percent);
            }
            // Sorting ascending puts the maximum last: percents 0.2, 0.5 and 0.1 give a factor of
            // 0.5. The empty case is guarded, so index -1 is never read.
            listPercent.Sort();
            factor = list.Count == 0 ? 0 : listPercent[listPercent.Count - 1];
            list.Sort((EPricePionts o1, EPricePionts o2) =>
            {
                if (_type == EpriceType.CountAscend)
                {
                    return o1.count.CompareTo(o2.count);
                }
                if (_type == EpriceType.CountDescend)
                {
                    return o2.count.CompareTo(o1.count);
                }
                if (_type == EpriceType.PriceAscend)
                {
                    return o1.price.CompareTo(o2.price);
                }
                if (_type == EpriceType.PriceDescend)
                {
                    return o2.price.CompareTo(o1.price);
                }
                return o2.price.CompareTo(o1.price);
            });
            // Pool item i sits 70 units below item i-1, so entry 3 lands at y -210 under itemRoot.
            for (int i = 0; i < list.Count; i++)
            {
                UICtrlItemPricePoints item = _itemPools.GetItem(i, _cachedView.itemRoot, pos);
                pos += Vector3.down * 70f;
                item.Data = list[i];
                item.UITrans.gameObject.SetActive(true);
            }
            _cachedView.ScrollView.ResetPosition();
        }

        /// <summary>
        /// Blanks the title and hides every pooled row; the data list itself is left alone.
        /// </summary>
        public void ClearPricePiontsInfo()
        {
            _cachedView.title.text = string.Empty;
            _itemPools.SetActive(false);
        }

        /// <summary>
        /// The active sort column gets the red label, one red arrow and the opposite gray arrow;
        /// the other column gets the BlockColor label and both gray arrows. Ascending shows the red
        /// down arrow and descending the red up arrow, and an unhandled mode changes nothing.
        /// </summary>
        public void ChangeShowObj()
        {
            switch (_type)
            {
                case EpriceType.CountAscend:
                    _cachedView.countLabel.color = UIConstDefine.RedColor;
                    _cachedView.priceLabel.color = UIConstDefine.BlockColor;
                    _cachedView.priceGrayDown.SetActive(true);
                    _cachedView.priceGrayUp.SetActive(true);
                    _cachedView.priceRedDown.SetActive(false);
                    _cachedView.priceRedUp.SetActive(false);
                    _cachedView.countGrayDown.SetActive(false);
                    _cachedView.countGrayUp.SetActive(true);
                    _cachedView.countRedUp.SetActive(false);
                    _cachedView.countRedDown.SetActive(true);
                    break;
                case EpriceType.CountDescend:
                    _cachedView.countLabel.color = UIConstDefine.RedColor;
                    _cachedView.priceLabel.color = UIConstDefine.BlockColor;
                    _cachedView.priceGrayDown.SetActive(true);
                    _cachedView.priceGrayUp.SetActive(true);
                    _cachedView.priceRedDown.SetActive(false);
                    _cachedView.priceRedUp.SetActive(false);
                    _cachedView.countGrayDown.SetActive(true);
                    _cachedView.countGrayUp.SetActive(false);
                    _cachedView.countRedUp.SetActive(true);
                    _cachedView.countRedDown.SetActive(false);
                    break;
                case EpriceType.PriceAscend:
                    _cachedView.countLabel.color = UIConstDefine.BlockColor;
                    _cachedView.priceLabel.color = UIConstDefine.RedColor;
                    _cachedView.priceGrayDown.SetActive(false);
                    _cachedView.priceGrayUp.SetActive(true);
                    _cachedView.priceRedDown.SetActive(true);
                    _cachedView.priceRedUp.SetActive(false);
                    _cachedView.countGrayDown.SetActive(true);
                    _cachedView.countGrayUp.SetActive(true);
                    _cachedView.countRedUp.SetActive(false);
                    _cachedView.countRedDown.SetActive(false);
                    break;
                case EpriceType.PriceDescend:
                    _cachedView.countLabel.color = UIConstDefine.BlockColor;
                    _cachedView.priceLabel.color = UIConstDefine.RedColor;
                    _cachedView.priceGrayDown.SetActive(true);
                    _cachedView.priceGrayUp.SetActive(false);
                    _cachedView.priceRedDown.SetActive(false);
                    _cachedView.priceRedUp.SetActive(true);
                    _cachedView.countGrayDown.SetActive(true);
                    _cachedView.countGrayUp.SetActive(true);
                    _cachedView.countRedUp.SetActive(false);
                    _cachedView.countRedDown.SetActive(false);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// From price descending this switches to ascending; from any other mode, including a count
        /// sort, the first click gives price descending.
        /// </summary>
        public void OnClickPriceSort()
        {
            if (_type == EpriceType.PriceDescend)
            {
                _type = EpriceType.PriceAscend;
            }
            else
            {
                _type = EpriceType.PriceDescend;
            }
            ChangeShowObj();
            IsJiaZai = true;
            UpdatePricePiontsInfo();

        }

        public void ONClickCountSort()
        {
            if (_type == EpriceType.CountDescend)
            {
                _type = EpriceType.CountAscend;
            }
            else
            {
                _type = EpriceType.CountDescend;
            }
            ChangeShowObj();
            IsJiaZai = true;
            UpdatePricePiontsInfo();
        }

        private void Clear()
        {
            AppManager.Instance.MarketData.PricePiontsList.Clear();

        }

        public void OnReturnClickHandler()
        {
            // Re-enables the goods market flag and hides the rows before both UIs close.
            UICtrlGoodsMarket.Instance.IsCanLandProfit = true;
            this.ClearPricePiontsInfo();
            GUIFrontUIManager.Instance.CloseUI<UICtrlPricePointsPanel>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
        }

        /// <summary>
        /// Android back acts as a left swipe, which returns only while the panel is open.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }

        public static UICtrlPricePointsPanel Instance
        {
            get
            {
                // Looks the panel up through GUIManager and caches it; a null result leads to
                // another lookup on the next call.
                UICtrlPricePointsPanel instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlPricePointsPanel>() : _instance;
                _instance = instance;
                return instance;
            }
        }
    }

}
