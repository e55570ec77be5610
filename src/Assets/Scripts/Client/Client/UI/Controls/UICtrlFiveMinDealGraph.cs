/*
 * Draws a multi-day minute chart of deal prices, with an optional mean-price line and per-minute
 * count bars, and shows a crosshair readout while the chart is touched. Init builds one set of
 * item pools per EMinDataType, and every SetPointsValue call then stores one type's deals. The
 * call rescales all types to a shared price range in PreCheck and redraws every type through
 * UpdatePoint. Update moves the crosshair each frame while ShowLine(true) is in effect, and it
 * polls the accelerometer through one-second coroutines that toggle the magnifier view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace E
{
    public class UICtrlFiveMinDealGraph : MonoBehaviour
    {
        /// <summary>
        /// Horizontal distance between consecutive minute points, in local units; the x position of
        /// each point, the hit width of the crosshair and the item offsets all scale with it.
        /// </summary>
        [HideInInspector]
        public float pointInterval = 2.75f;
        /// <summary>
        /// Vertical span that the lowest-to-highest price range is stretched over.
        /// </summary>
        [HideInInspector]
        public float Height = 260f;
        /// <summary>
        /// Height given to the largest deal count, from which CountFactor is derived.
        /// </summary>
        [HideInInspector]
        public float CountHeight = 160f;

        /// <summary>
        /// Set to true on press, on Start and one frame after release.
        /// </summary>
        public bool IsCanReturn;
        public Transform TouchRoot;
        public Transform itemRoot;
        public Transform countItemRoot;

        public Transform line;
        public Transform line2;
        public UILabel priceLabel;
        public UISprite priceSprite;

        public UILabel TopLabel;
        public UILabel DownLabel;

        public UILabel Date1Label;
        public UILabel Date2Label;
        public UILabel Date3Label;
        public UILabel Date4Label;
        public UILabel Date5Label;

        public GameObject GraphDataGo;
        public UILabel GraphPriceLabel;
        public UILabel GraphTopDownLabel;
        public UILabel GraphCountLabel;
        public UILabel GraphTimeLabel;
        public UILabel GraphMeanLabel;

        public UITexture MinTexture;
        public int LineWidth;

        /// <summary>
        /// Per-type state, keyed by every EMinDataType value: the deals, the reference price used
        /// for the percentage readout, and the plotted price and mean positions.
        /// </summary>
        private Dictionary<EMinDataType, List<MinDeal>> _datas = new Dictionary<EMinDataType, List<MinDeal>>();
        private Dictionary<EMinDataType, float> _ysPrice = new Dictionary<EMinDataType, float>();
        private Dictionary<EMinDataType, List<Vector3>> _pointsValue = new Dictionary<EMinDataType, List<Vector3>>();
        private Dictionary<EMinDataType, List<Vector3>> _meanPointsValue = new Dictionary<EMinDataType, List<Vector3>>();

        /// <summary>
        /// Shared scale across all types, recomputed by PreCheck: the lowest and highest plotted
        /// value and the units per price step.
        /// </summary>
        private float _maxValue;
        private float _minValue;
        private int _maxCountValue;
        private float _factor;
        private float _countFactor;
        private bool _showline;
        /// <summary>
        /// Time the crosshair was last hidden (or Awake ran), read by CheckShowTime.
        /// </summary>
        private float _lastShowLineTime = 0f;
        /// <summary>
        /// True while a rotation-check coroutine is pending, so that Update starts at most one at a
        /// time.
        /// </summary>
        private bool _isRotateChecking;

        private Dictionary<EMinDataType, UIItemPool<UICtrlItemMinLine>> _itemPool = new Dictionary<EMinDataType, UIItemPool<UICtrlItemMinLine>>();
        private Dictionary<EMinDataType, UIItemPool<UICtrlItemMinLine>> _meanItemPool = new Dictionary<EMinDataType, UIItemPool<UICtrlItemMinLine>>();
        private Dictionary<EMinDataType, UIItemPool<UICtrlItemMinCountLine>> _countitemPool = new Dictionary<EMinDataType, UIItemPool<UICtrlItemMinCountLine>>();

        private Camera _cachedCamera;
        private bool _isShowMean;

        /// <summary>
        /// Units of height per traded unit, so a count bar of n deals is n times this value tall.
        /// </summary>
        public float CountFactor
        {
            get
            {
                return _countFactor;
            }
        }

        public bool IsShowLine
        {
            get { return _showline; }
        }

        /// <summary>
        /// Must run once before any SetPointsValue call, because UpdatePoint indexes the pool
        /// dictionaries by type, and those are filled only here. A second call would throw on the
        /// duplicate dictionary keys.
        /// </summary>
        public void Init()
        {
            foreach (int type in Enum.GetValues(typeof(EMinDataType)))
            {
                _itemPool.Add((EMinDataType)type, new UIItemPool<UICtrlItemMinLine>());
                _meanItemPool.Add((EMinDataType)type, new UIItemPool<UICtrlItemMinLine>());
                _countitemPool.Add((EMinDataType)type, new UIItemPool<UICtrlItemMinCountLine>());
            }

            InitData();
        }

        /// <summary>
        /// Refills the data dictionaries with an empty entry for each type, so that PreCheck,
        /// UpdatePoint and UpdateLinePos can index any type before it has data.
        /// </summary>
        private void InitData()
        {
            _datas.Clear();
            _pointsValue.Clear();
            _meanPointsValue.Clear();
            _ysPrice.Clear();

            foreach (int type in Enum.GetValues(typeof(EMinDataType)))
            {
                _datas.Add((EMinDataType)type, new List<MinDeal>());
                _pointsValue.Add((EMinDataType)type, new List<Vector3>());
                _meanPointsValue.Add((EMinDataType)type, new List<Vector3>());
                _ysPrice.Add((EMinDataType)type, 0);
            }
        }

        /// <summary>
        /// Stores one type's deals and its reference price, then redraws every type, because a new
        /// type can widen or narrow the shared price range. A null list is ignored. An empty list
        /// replaces the old data and leaves the date label unchanged.
        /// </summary>
        public void SetPointsValue(EMinDataType type, float ysPrice, List<MinDeal> datas, bool isShowMean = false)
        {
            if (datas == null)
                return;

            // The first deal's date labels the band for this type: Now goes to the rightmost
            // label, Date5Label, and FourDay goes to the leftmost, Date1Label.
            if (datas != null && datas.Count > 0)
            {
                UILabel dateLabel = Date1Label;
                switch (type)
                {
                    case EMinDataType.Now:
                        dateLabel = Date5Label;
                        break;
                    case EMinDataType.OneDay:
                        dateLabel = Date4Label;
                        break;
                    case EMinDataType.TwoDay:
                        dateLabel = Date3Label;
                        break;
                    case EMinDataType.ThreeDay:
                        dateLabel = Date2Label;
                        break;
                    case EMinDataType.FourDay:
                        dateLabel = Date1Label;
                        break;
                }
                // The text is the month and day, for example "3月7日" for March 7.
                dateLabel.text = string.Format("{0}月{1}日", datas[0].Date.Month, datas[0].Date.Day);
            }

            if (!_datas.ContainsKey(type))
            {
                _datas.Add(type, new List<MinDeal>());
            }

            if (!_pointsValue.ContainsKey(type))
            {
                _pointsValue.Add(type, new List<Vector3>());
            }

            if (!_meanPointsValue.ContainsKey(type))
            {
                _meanPointsValue.Add(type, new List<Vector3>());
            }

            _datas[type] = datas;
            _ysPrice[type] = ysPrice;
            // The mean flag is global: the last call decides it for every type, and it must be set
            // before PreCheck so that mean values count toward the range.
            _isShowMean = isShowMean;
            PreCheck();

            foreach (int eMinDataType in Enum.GetValues(typeof(EMinDataType)))
            {
                UpdatePoint((EMinDataType)eMinDataType);
            }
        }

        /// <summary>
        /// Turns one type's deals into plotted points and draws them with pooled line items. The
        /// pools are switched off first, so leftover items from a longer earlier list stay hidden.
        /// </summary>
        private void UpdatePoint(EMinDataType type)
        {
            List<MinDeal> datas = _datas[type];
            List<Vector3> _points = _pointsValue[type];
            List<Vector3> _meanPoints = _meanPointsValue[type];
            UIItemPool<UICtrlItemMinLine> _item = _itemPool[type];
            UIItemPool<UICtrlItemMinLine> _meanItem = _meanItemPool[type];
            UIItemPool<UICtrlItemMinCountLine> _Counttem = _countitemPool[type];

            _points.Clear();
            _item.SetActive(false);
            _meanItem.SetActive(false);
            _Counttem.SetActive(false);

            for (int i = 0; i < datas.Count; i++)
            {
                // Each type takes a 30-slot band. If a type has value 0, its deal i sits at slot
                // 120 + i, so i = 2 gives x = 122 * 2.75 = 335.5. The height is (price - min) *
                // factor.
                Vector3 vec3 = new Vector3((((int)4 - (int)type) * 30 + i) * pointInterval, (datas[i].Transactionprice - _minValue) * _factor);
                _points.Add(vec3);
            }

            // When the mean is off, the old mean points are kept but not drawn, because the mean
            // pool was switched off above.
            if (_isShowMean)
            {
                _meanPoints.Clear();
                for (int i = 0; i < datas.Count; i++)
                {
                    Vector3 vec3 = new Vector3((((int)4 - (int)type) * 30 + i) * pointInterval, (datas[i].Mean - _minValue) * _factor);
                    _meanPoints.Add(vec3);
                }
            }

            // n points give n - 1 segments, and this same loop places the count bars. A list with
            // 0 or 1 deals draws nothing.
            for (int i = 0; i < _points.Count - 1; i++)
            {
                UICtrlItemMinLine item = _item.GetItem(i, itemRoot, new Vector3(i * pointInterval, 0));

                item.Width = LineWidth;
                item.From = _points[i];
                item.To = _points[i + 1];

                item.UpdateItem(ELineColor.Blue);
                item.UITrans.gameObject.SetActive(true);

                UICtrlItemMinCountLine countItem = _Counttem.GetItem(i, countItemRoot, new Vector3((((int)4 - (int)type) * 30 + i) * pointInterval, 0));

                countItem.Width = LineWidth;
                countItem.FiveMindealctrl = this;
                countItem.Data = datas[i];

                // A bar is coloured by the change from the previous minute. The first minute has
                // no previous one, so it uses its own Pricechangeratio.
                if (i > 0)
                {
                    countItem.SetColor(datas[i].Transactionprice - datas[i - 1].Transactionprice);
                }
                else
                {
                    countItem.SetColor(datas[i].Pricechangeratio);
                }

                countItem.UITrans.gameObject.SetActive(true);
            }

            if (_isShowMean)
            {
                for (int i = 0; i < _meanPoints.Count - 1; i++)
                {
                    UICtrlItemMinLine item = _meanItem.GetItem(i, itemRoot, new Vector3(i * pointInterval, 0));

                    item.Width = LineWidth;
                    item.From = _meanPoints[i];
                    item.To = _meanPoints[i + 1];

                    item.UpdateItem(ELineColor.Yellow);
                    item.UITrans.gameObject.SetActive(true);
                }
            }

            itemRoot.parent.gameObject.SetActive(true);

            // The axis labels show the shared range, not the range of this type alone.
            TopLabel.text = _maxValue.ToString();
            DownLabel.text = _minValue.ToString();
        }

        /// <summary>
        /// Scans the deals of all types and computes the shared price range and the count scale.
        /// Prices, means and counts that are zero or negative are left out. If no price qualifies,
        /// the previous min, max and factor stay in place.
        /// </summary>
        private void PreCheck()
        {
            List<float> data = new List<float>();
            List<int> CountData = new List<int>();
            foreach (List<MinDeal> item in _datas.Values)
            {
                if (item != null)
                {
                    for(int i = 0;i < item.Count;i++)
                    {
                        if (item[i].Transactionprice > 0)
                        {
                            data.Add(item[i].Transactionprice);
                        }

                        if (_isShowMean && item[i].Mean > 0)
                        {
                            data.Add(item[i].Mean);
                        }

                        // 存储成交数量
                        if (item[i].Transactioncount > 0)
                        {
                            CountData.Add(item[i].Transactioncount);
                        }
                    }
                }
            }

            data.Sort();

            if (data.Count > 0)
            {
                _maxValue = data.Last();
                _minValue = data.First();

                // Example: min 10 and max 20 with Height 260 give a factor of 26, so a price of 15
                // plots at y = 130. A flat range gives a factor of 0, which puts every point at y
                // = 0 and avoids dividing by zero.
                _factor = _maxValue == _minValue ? 0 : Height / (_maxValue - _minValue);
            }

            if (CountData.Count > 0)
            {
                CountData.Sort();

                _maxCountValue = CountData.Last();
                // Example: with CountHeight 160 and a largest count of 400, the factor is 0.4, so
                // a count of 100 is 40 units tall.
                _countFactor = CountHeight / _maxCountValue;
            }
        }

        private void Awake()
        {
            // Starting the timer here makes CheckShowTime return false for the first half second.
            _lastShowLineTime = Time.realtimeSinceStartup;
        }

        private void Start()
        {
            IsCanReturn = true;
            // The UI camera is needed to map screen touches into TouchRoot space in UpdateLinePos.
            _cachedCamera = GUIManager.Instance.CachedUIRoot.UIRootCamera;
        }

        private void OnDisable()
        {
            // Clears the pending flag so the rotation check can start again once re-enabled. A
            // coroutine stopped by deactivation would otherwise leave the flag set for good.
            _isRotateChecking = false;
        }

        /// <summary>
        /// Follows the touch while the crosshair is shown. It then starts a rotation check unless
        /// one is already pending; that coroutine clears the flag after one second.
        /// </summary>
        private void Update()
        {
            if (_showline)
                UpdateLinePos();
            if (_isRotateChecking)
                return;
            _isRotateChecking = true;
            if (UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
            {
                // The coroutines are started by name, so these strings must match the IEnumerator
                // method names below.
                StartCoroutine("RotateLandMagnifier");
            }
            else
            {
                StartCoroutine("RotateLand");
            }
        }

        /// <summary>
        /// Receives press and release events for this object. On release, it turns dragging back
        /// on, hides the crosshair and sets IsCanReturn one frame later.
        /// </summary>
        private void OnPress(bool pressed)
        {
            if (pressed == false)
            {
                transform.GetComponent<UIDragScrollView>().enabled = true;
                ShowLine(pressed);
                StartCoroutine(DelayToTurnFalse());
            }
            else
            {
                IsCanReturn = true;
            }
        }

        /// <summary>
        /// Passing true shows the crosshair at once. Passing false hides every crosshair element
        /// and records the time for CheckShowTime.
        /// </summary>
        public void ShowLine(bool pressed)
        {
            _showline = pressed;

            if (pressed)
            {
                UpdateLinePos();
            }
            else
            {
                _lastShowLineTime = Time.realtimeSinceStartup;

                line.gameObject.SetActive(false);
                line2.gameObject.SetActive(false);
                priceLabel.gameObject.SetActive(false);
                GraphDataGo.SetActive(false);
            }
        }

        /// <summary>
        /// Maps the first touch to a point index. Types are visited in enum order: a touch left of
        /// a type's first point snaps to index 0 and moves on to the next type. A touch right of
        /// the last point, or within half an interval of a point, snaps to that index and stops.
        /// With no touch, nothing changes.
        /// </summary>
        private void UpdateLinePos()
        {
            foreach (int type in Enum.GetValues(typeof(EMinDataType)))
            {
                List<MinDeal> datas = _datas[(EMinDataType)type];
                List<Vector3> _points = _pointsValue[(EMinDataType)type];

                if (datas != null && datas.Count > 0)
                {
                    // Input.touches is only read when a touch exists; otherwise touches[0] would
                    // be out of range.
                    if (UnityEngine.Input.touchCount == 0)
                        return;

                    Vector3 worldPos = _cachedCamera.ScreenToWorldPoint(UnityEngine.Input.touches[0].position);
                    Vector3 localPos = TouchRoot.InverseTransformPoint(worldPos);
                    if (_points.Count > 0 && localPos.x < _points[0].x)
                    {
                        SetLinePos((EMinDataType)type, 0);
                        continue;
                    }
                    if (_points.Count > 0 && localPos.x > _points[_points.Count - 1].x)
                    {
                        SetLinePos((EMinDataType)type, _points.Count - 1);
                        return;
                    }
                    int index = 0;
                    foreach (UnityEngine.Vector3 point in _points)
                    {
                        // Each point owns the slice of x within half an interval on either side.
                        // With 2.75, a point at x = 330 catches touches from 328.625 to 331.375.
                        if (point.x - pointInterval / 2 <= localPos.x && localPos.x <= point.x + pointInterval / 2)
                        {
                            SetLinePos((EMinDataType)type, index);
                            return;
                        }

                        index++;
                    }

                    // The touch fell inside the band but matched no point, so the crosshair is
                    // hidden.
                    line.gameObject.SetActive(false);
                    line2.gameObject.SetActive(false);
                    priceLabel.gameObject.SetActive(false);
                    GraphDataGo.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Places the crosshair on one deal and fills the readout panel. An index past the end is
        /// ignored.
        /// </summary>
        private void SetLinePos(EMinDataType type, int index)
        {
            List<Vector3> _points = _pointsValue[type];
            List<MinDeal> datas = _datas[type];

            if (index >= _points.Count)
            {
                return;
            }

            Vector3 point = _points[index];

            // The vertical line follows the point's x, and the horizontal line follows its y.
            line.localPosition = new Vector3(point.x, line.localPosition.y);
            line2.localPosition = new Vector3(line2.localPosition.x, point.y);
            line.gameObject.SetActive(true);
            line2.gameObject.SetActive(true);
            priceLabel.gameObject.SetActive(true);
            priceLabel.text = datas[index].Transactionprice.ToString();
            // The sprite is 8 units wider than the price text, which leaves 4 units of margin on
            // each side, matching the ±4 offsets below.
            priceSprite.width = priceLabel.width + 8;

            // The price tag is placed on the side away from the pointer: on the left half of the
            // screen it is anchored by its right edge at a fixed x, which differs between
            // magnifier and normal mode.
            if (UnityEngine.Input.mousePosition.x < Screen.width / 2)
            {
                priceLabel.pivot = UIWidget.Pivot.Right;
                priceSprite.pivot = UIWidget.Pivot.Right;
                priceSprite.transform.localPosition = new Vector3(4, 1f);
                if (UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
                {
                    priceLabel.transform.localPosition = new Vector3(2115, line2.localPosition.y);
                }
                else
                {
                    priceLabel.transform.localPosition = new Vector3(662, line2.localPosition.y);
                }
            }
            else
            {
                priceLabel.pivot = UIWidget.Pivot.Left;
                priceSprite.pivot = UIWidget.Pivot.Left;
                priceSprite.transform.localPosition = new Vector3(-4, 1f);
                priceLabel.transform.localPosition = new Vector3(-4, line2.localPosition.y);
            }   

            GraphDataGo.SetActive(true);
            GraphTimeLabel.text = datas[index].Date.Hour + ":" + datas[index].Date.Minute;
            GraphPriceLabel.text = datas[index].Transactionprice.ToString();
            GraphMeanLabel.text = datas[index].Mean.ToString();
            float ysPrice = _ysPrice[type];
            if (ysPrice > 0)
            {
                // The change is shown as a percentage of the reference price, rounded to two
                // places. For example, 0.5 against 20 gives "2.5%". Without a positive reference
                // price, the raw change is shown.
                GraphTopDownLabel.text = Math.Round(datas[index].Pricechangeratio / ysPrice * 100, 2).ToString() + "%";
            }
            else
            {
                GraphTopDownLabel.text = datas[index].Pricechangeratio.ToString();
            }
            
            GraphCountLabel.text = datas[index].Transactioncount.ToString();

            // Rises turn the readout red and falls turn it green. A change of zero keeps the
            // current colours.
            if (datas[index].Pricechangeratio > 0)
            {
                this.GraphTimeLabel.color = UIConstDefine.RedColor;
                this.GraphPriceLabel.color = UIConstDefine.RedColor;
                this.GraphTopDownLabel.color = UIConstDefine.RedColor;
                this.GraphMeanLabel.color = UIConstDefine.RedColor;
                this.GraphCountLabel.color = UIConstDefine.RedColor;
            }
            else if (datas[index].Pricechangeratio < 0)
            {
                this.GraphTimeLabel.color = UIConstDefine.GreenColor;
                this.GraphPriceLabel.color = UIConstDefine.GreenColor;
                this.GraphTopDownLabel.color = UIConstDefine.GreenColor;
                this.GraphMeanLabel.color = UIConstDefine.GreenColor;
                this.GraphCountLabel.color = UIConstDefine.GreenColor;
            }
        }

        /// <summary>
        /// True once more than half a second has passed since the crosshair was last hidden.
        /// </summary>
        public bool CheckShowTime()
        {
            return (Time.realtimeSinceStartup - _lastShowLineTime) > 0.5;
        }

        /// <summary>
        /// Empties the date and readout labels and hides the chart. The stored deals and scale are
        /// kept.
        /// </summary>
        public void Clear()
        {
            Date1Label.text = string.Empty;
            Date2Label.text = string.Empty;
            Date3Label.text = string.Empty;
            Date4Label.text = string.Empty;
            Date5Label.text = string.Empty;

            GraphPriceLabel.text = string.Empty;
            GraphTopDownLabel.text = string.Empty;
            GraphCountLabel.text = string.Empty;
            GraphTimeLabel.text = string.Empty;
            GraphMeanLabel.text = string.Empty;

            itemRoot.parent.gameObject.SetActive(false);
        }
        /// <summary>
        /// Waits one frame so that IsCanReturn is set after the release has been handled.
        /// </summary>
        IEnumerator DelayToTurnFalse()
        {
            yield return null;
            IsCanReturn = true;
        }
        /// <summary>
        /// After one second, a strong tilt one way (x above 0.85) leaves the magnifier view. The
        /// pending flag is cleared first, so the next Update can start another check.
        /// </summary>
        IEnumerator RotateLandMagnifier()
        {
            yield return new WaitForSeconds(1.0f);
            _isRotateChecking = false;
            if (UnityEngine.Input.acceleration.x > 0.85f)
            {
                UICtrlGoodsMarketMagnifier.Instance.OnReturnMagnifier();
            }
        }
        /// <summary>
        /// After one second, a strong tilt the other way (x below -0.85) opens the magnifier, but
        /// only when the market allows it.
        /// </summary>
        IEnumerator RotateLand()
        {
            yield return new WaitForSeconds(1.0f);
            _isRotateChecking = false;
            if (UnityEngine.Input.acceleration.x < -0.85f && UICtrlGoodsMarket.Instance.IsCanLandProfit)
            {
                UICtrlGoodsMarket.Instance.OnClickMagnifier();
            }
        }
    }
}
