/*
 * Draws a candlestick chart with a volume strip and three moving-average polylines for a window of
 * bar data. While a touch is tracked, it also shows a crosshair with the selected bar's values.
 * SetPointsValue stores the full series and picks the window, while BackwardShow and ForwardShow
 * shift it through insertCount. Each of these calls PreCheck to compute the value range and scale
 * factors before UpdatePoints lays out pooled items, so that order matters. Update drives
 * crosshair tracking, pinch zoom with two fingers (which changes spacing, window size and bar
 * widths for the next redraw) and a tilt check about once a second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace E
{
    public class UICtrlKDealsGraph : MonoBehaviour
    {

        /// <summary>
        /// Only the first instance to run Awake is stored; later instances leave it unchanged.
        /// </summary>
        private static UICtrlKDealsGraph _instance;
        public UICtrlKLineTopAndLow KLineTopAndLow;
        public static UICtrlKDealsGraph Instance { get { return _instance; } }
        /// <summary>
        /// Pinch zoom changes this spacing, keeping it between its value at Start and that value
        /// plus offsetCunt.
        /// </summary>
        [HideInInspector]
        public float pointInterval = 10;//点与点横向间距
        [HideInInspector]
        public float Height = 260;//绘制纵向整体高度
        [HideInInspector]
        public float CountHeight=160;//量交易 纵向高度
        /// <summary>
        /// Number of bars in the window. Pinch zoom rescales it to keep MaxPoint times
        /// pointInterval near its starting product.
        /// </summary>
        [HideInInspector]
        public int MaxPoint = 67;

        public Transform itemRoot;
        public Transform countItemRoot;
        public Transform line;
        public Transform line2;
        public UILabel closepriceLable;
        public UISprite labelSprite;
        /// <summary>
        /// Gates crosshair tracking in Update. Only FingerGestureSetPoints sets it true, after a
        /// half-second delay; a press down or a two-finger touch clears it.
        /// </summary>
        private bool ispress = false;

        /// <summary>
        /// Set true at Start, on press down and one frame after release; nothing in this class sets
        /// it false.
        /// </summary>
        public bool IsCanReturn=false;//回调标志

        public EKDealData CurData { set { _curData = value; } }
        private EKDealData _curData;

        private UnityEngine.Touch oldTouch1;  //上次触摸点1(手指1)    
        private UnityEngine.Touch oldTouch2;  //上次触摸点2(手指2)  
        /// <summary>
        /// Baselines captured in Start. Zoom limits and the MaxPoint rescaling are measured from
        /// them.
        /// </summary>
        private float oldPointInterval;
        private int oldMaxPoint;
        /// <summary>
        /// Largest amount by which the zoomed spacing may exceed its starting value.
        /// </summary>
        public int offsetCunt = 30;

        public GameObject GraphDataGo;
        public GameObject MADataGo;
        public UILabel MA5Label;
        public UILabel MA10Label;
        public UILabel MA30Label;
       
        public UILabel GraphTimeLabel;
        public UILabel GraphOpenPriceLabel;
        public UILabel GraphClosePriceLabel;
        public UILabel GraphTopPriceLabel;
        public UILabel GraphDownPriceLabel;
        public UILabel GraphTopDownLabel;
        public UILabel GraphCountLabel;
        public UILabel GraphTotalPriceLabel;

        public UILabel dateStartLabel;
        public UILabel dateEndLabel;

        private UIItemPool<UICtrlItemKLine> _itemPool = new UIItemPool<UICtrlItemKLine>();
        private UIItemPool<UICtrlItemKCountLine> _countitemPool = new UIItemPool<UICtrlItemKCountLine>();
        private List<UICtrlItemKLine> _showItems = new List<UICtrlItemKLine>();
        /// <summary>
        /// datas holds the full series and showDatas the visible window. The window is counted from
        /// the end of datas, so an insertCount of 0 shows the last MaxPoint entries.
        /// </summary>
        private List<KDealData> datas;
        private List<KDealData> showDatas;

        /// <summary>
        /// A price maps to y as (price - _minValue) * _factor, which puts the window's lowest value
        /// at 0 and its highest at Height.
        /// </summary>
        private float _maxValue;
        public float MaxValue { get { return _maxValue; } }
        private float _minValue;
        public float MinValue { get { return _minValue; } }
        private int _maxCountValue;
        private float _factor;
        public float Factor { get { return _factor; } }
        private float _countFactor;
        public float CountFactor { get { return _countFactor; } }
        private bool _showline;
        public bool IsShowLine { get { return _showline; } }
        public int LineWidth;//折线宽度

        public int KLineWidth; //K线宽度
        public int KBarlineWidth;//k线 黑色竖线宽度
        private Camera _cachedCamera;

        private RenderTexture _tgtTex;
        private UIItemPool<UICtrlItemMinLine> _maItemPool = new UIItemPool<UICtrlItemMinLine>();

        public System.Action<int> UpdateLineAction;
        public System.Action HideLineAction;

        /// <summary>
        /// Time the crosshair was last hidden; CheckShowTime measures from it.
        /// </summary>
        private float _lastShowLineTime;

        void Awake()
        {
            _lastShowLineTime = Time.realtimeSinceStartup;
            if (_instance == null)
            {
                _instance = this;
            }
        }

        void Start()
        {
            IsCanReturn = true;
            // Camera used to convert touch screen positions into world space for the crosshair.
            _cachedCamera = GUIManager.Instance.CachedUIRoot.UIRootCamera;
            oldPointInterval = pointInterval;
            oldMaxPoint = MaxPoint;
        }

        /// <summary>
        /// True while a tilt coroutine is pending, so Update starts at most one at a time.
        /// OnDisable resets it so checking resumes after the object is re-enabled even if the
        /// pending coroutine never finished.
        /// </summary>
        private bool _isRotateChecking;

        private void OnDisable()
        {
            _isRotateChecking = false;
        }

        void Update()
        {
            if (_showline && ispress)
            {
                UpdateLinePos();
            }
            // Each tilt coroutine waits one second before clearing the flag, so the accelerometer
            // is sampled about once a second. Which coroutine runs depends on whether the
            // magnifier view is active.
            if (!_isRotateChecking)
            {
                _isRotateChecking = true;
                if (UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
                {
                    StartCoroutine("RotateLandMagnifier");
                }
                else
                {
                    StartCoroutine("RotateLand");
                }
            }
            // 如果此时触摸数<2（一个手指或没有手指触碰了屏幕），以下禁用缩放
            if (Input.touchCount < 2)
            {
                // Fewer than two touches turns off the scale flag on whichever view is active;
                // FingerScale turns it back on.
                if (UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
                {
                    UICtrlGoodsMarketMagnifier.Instance.fingerCanScale = false;
                }
                else
                {
                    UICtrlGoodsMarket.Instance.fingerCanScale = false;
                }
            } //  如果此时触摸数为2（两个手指同时触碰屏幕），以下启用缩放
            else if (Input.touchCount == 2)
            {
                // A second finger cancels crosshair tracking and hides the crosshair before
                // zooming.
                ispress = false;
                ShowLine(false);
                FingerScale();
            }
        }

        void OnPress(bool pressed)
        {
            if (!pressed)
            {
                // GetComponent expects a UIDragScrollView on this object. Releasing re-enables
                // drag scrolling, hides the crosshair and, after 0.5 s, sets ispress through
                // FingerGestureSetPoints.
                GetComponent<UIDragScrollView>().enabled = true;
                ShowLine(pressed);
                StartCoroutine(DelayToTurnFalse());
                StartCoroutine("FingerGestureSetPoints");
            }
            else//手指按下
            {
                IsCanReturn = true;
                ispress = false;
            }
        }

        public void ShowLine(bool pressed)
        {
            _showline = pressed;
            if (pressed)
            {
                StartCoroutine("FingerGestureSetPoints");
            }
            else
            {
                // CheckShowTime reports true once more than 0.5 s have passed since this moment.
                _lastShowLineTime = Time.realtimeSinceStartup;
                line.gameObject.SetActive(false);
                line2.gameObject.SetActive(false);
                closepriceLable.gameObject.SetActive(false);
                GraphDataGo.SetActive(false);
                MADataGo.SetActive(false);
               
                if (HideLineAction != null)
                {
                    HideLineAction();
                }
            }
        }

        private void UpdateLinePos()
        {
            if (datas != null && datas.Count > 0)
            {
                // With no touches the crosshair stays where it was.
                if (Input.touchCount == 0)
                {
                    return;
                }
                var pos = _cachedCamera.ScreenToWorldPoint(Input.touches[0].position);
                var posLocal = itemRoot.InverseTransformPoint(pos);
                if( _showItems.Count>0){
                    // A touch left of the first bar snaps to the first bar, and one right of the
                    // last bar snaps to the last bar.
                    if (posLocal.x < _showItems[0].UITrans.localPosition.x)
                    {
                        SetLinePos(_showItems[0]);
                        return;
                    }
                }
                if (_showItems.Count>0){
                    if (posLocal.x > _showItems[_showItems.Count - 1].UITrans.localPosition.x)
                    {
                        SetLinePos(_showItems[_showItems.Count - 1]);
                        return;
                    }
                }
                // Otherwise the first bar within half an interval of the touch is chosen. Example:
                // with an interval of 10 and a touch at x 43, the bar at 40 matches the range 38
                // to 48. If no bar matches, the crosshair and the data panels are hidden.
                int index = 0;
                foreach (var item in _showItems)
                {
                    if (item.UITrans.localPosition.x >= posLocal.x - pointInterval / 2
                        && item.UITrans.localPosition.x <= posLocal.x + pointInterval / 2)
                    {
                        SetLinePos(_showItems[index]);
                        return;
                    }
                    index++;
                }
                line.gameObject.SetActive(false);
                line2.gameObject.SetActive(false);
                closepriceLable.gameObject.SetActive(false);
                GraphDataGo.SetActive(false);
                MADataGo.SetActive(false);
            }
        }

        private void SetLinePos(UICtrlItemKLine item)
        {
            line.localPosition = new Vector3(item.UITrans.localPosition.x, line.localPosition.y);
            line.gameObject.SetActive(true);
            closepriceLable.gameObject.SetActive(true);
            line2.gameObject.SetActive(true);

            // The horizontal line's y uses the same price mapping as the bars, so it sits at the
            // bar's close price.
            line2.localPosition = new Vector3(line2.localPosition.x, (item.Data.closeprice - MinValue) * _factor);
            closepriceLable.text = item.Data.closeprice.ToString();
            labelSprite.width = closepriceLable.width + 8;
            // When the pointer is on the left half of the screen, the price label uses a right
            // pivot and sits at x 2150 in the magnifier view or 662 otherwise. On the right half
            // it uses a left pivot and sits at x 0 or -4.
            if (Input.mousePosition.x < Screen.width / 2)
            {
                closepriceLable.pivot = UIWidget.Pivot.Right;
                labelSprite.pivot = UIWidget.Pivot.Right;
                labelSprite.transform.localPosition = new Vector3(4, 1);
                if (UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
                {
                    closepriceLable.transform.localPosition = new Vector3(2150, line2.transform.localPosition.y);
                }
                else
                {
                    closepriceLable.transform.localPosition = new Vector3(662, line2.transform.localPosition.y);
                }
            }
            else
            {
                closepriceLable.pivot = UIWidget.Pivot.Left;
                labelSprite.pivot = UIWidget.Pivot.Left;
                labelSprite.transform.localPosition = new Vector3(-4, 1);
                if (UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
                {
                    closepriceLable.transform.localPosition = new Vector3(0, line2.transform.localPosition.y);
                }
                else
                {
                    closepriceLable.transform.localPosition = new Vector3(-4, line2.transform.localPosition.y);
                }
            }

            MADataGo.SetActive(true);
            GraphDataGo.SetActive(true);

            // The date is formatted with the invariant culture, so the digits and pattern do not
            // depend on device locale.
            GraphTimeLabel.text = CommonTools.getDateTime(item.Data.date).ToString("yyyyMMdd", DateTimeFormatInfo.InvariantInfo);
            GraphOpenPriceLabel.text = item.Data.openprice.ToString();
            GraphClosePriceLabel.text = item.Data.closeprice.ToString();
            GraphTopPriceLabel.text = item.Data.topprice.ToString();
            GraphDownPriceLabel.text = item.Data.lowprice.ToString();
            GraphTopDownLabel.text = item.Data.topdownrate.ToString()+"%";
            GraphCountLabel.text = item.Data.amout.ToString();
            // Totals above 100000 are formatted by CommonTools.GetWan; smaller totals are shown as
            // plain numbers.
            GraphTotalPriceLabel.text = item.Data.totalprice>100000? CommonTools.GetWan(item.Data.totalprice):item.Data.totalprice.ToString();

      
            MA5Label.text = item.Data.MA5.ToString();
            MA10Label.text = item.Data.MA10.ToString();
            MA30Label.text = item.Data.MA30.ToString();

            // All eight data labels turn red when topdown is positive and green when it is zero or
            // negative. The MA labels keep their color.
            if (item.Data.topdown > 0)
            {
                GraphTimeLabel.color = UIConstDefine.RedColor;
                GraphOpenPriceLabel.color = UIConstDefine.RedColor;
                GraphClosePriceLabel.color = UIConstDefine.RedColor;
                GraphTopPriceLabel.color = UIConstDefine.RedColor;
                GraphDownPriceLabel.color = UIConstDefine.RedColor;
                GraphTopDownLabel.color = UIConstDefine.RedColor;
                GraphCountLabel.color = UIConstDefine.RedColor;
                GraphTotalPriceLabel.color = UIConstDefine.RedColor;
            }
            else
            {
                GraphTimeLabel.color = UIConstDefine.GreenColor;
                GraphOpenPriceLabel.color = UIConstDefine.GreenColor;
                GraphClosePriceLabel.color = UIConstDefine.GreenColor;
                GraphTopPriceLabel.color = UIConstDefine.GreenColor;
                GraphDownPriceLabel.color = UIConstDefine.GreenColor;
                GraphTopDownLabel.color = UIConstDefine.GreenColor;
                GraphCountLabel.color = UIConstDefine.GreenColor;
                GraphTotalPriceLabel.color = UIConstDefine.GreenColor;
            }
        }

        /// <summary>
        /// 上次显示时间
        /// </summary>
        /// <returns></returns>
        public bool CheckShowTime()
        {
            // Because the timestamp is first set in Awake, this also returns false for the first
            // half second of the object's life.
            return Time.realtimeSinceStartup - _lastShowLineTime > 0.5f;
        }

        //回退
        int insertCount=0;
        /// <summary>
        /// insertCount is how many bars the window is shifted back from the end. Example: with 100
        /// bars and MaxPoint 67 it stops at 33, giving the range starting at index 0.
        /// </summary>
        public void BackwardShow()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsAround, -1, -1, -1, string.Empty, null);
            insertCount++;
            // Going past the oldest allowed position clamps the count and returns without
            // redrawing.
            if (datas != null && insertCount > (datas.Count - MaxPoint))
            {
                insertCount = datas.Count - MaxPoint;
                return;
            }
           
            if (datas == null)
            {
                _countitemPool.SetActive(false);
                _itemPool.SetActive(false);
                return;
            }
            showDatas = datas.GetRange(datas.Count - MaxPoint - insertCount, MaxPoint);

            PreCheck();
            UpdatePoints();
        }
        //前行
        public void ForwardShow()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.GoodsAround, -1, -1, -1, string.Empty, null);
            // At the newest position the count is clamped to 0 and nothing is redrawn.
            insertCount--;
            if (insertCount < 0)
            {
                insertCount = 0;
                return;
            }
            
            if (datas == null)
            {
                _countitemPool.SetActive(false);
                _itemPool.SetActive(false);
                return;
            }
            showDatas = datas.GetRange(datas.Count - MaxPoint - insertCount, MaxPoint);

            PreCheck();
            UpdatePoints();
        }

        public void SetPointsValue(List<KDealData> datas,int _fromCount)
        {
            if (datas == null)
            {
                _countitemPool.SetActive(false);
                _itemPool.SetActive(false);
                return;
            }
            this.datas = datas;
            if (datas.Count >= this.MaxPoint)
            {
                // _fromCount offsets only this initial window, because insertCount is reset to 0
                // below. Example: with 100 bars, MaxPoint 67 and _fromCount 10, indices 23 to 89
                // are shown.
                showDatas = datas.GetRange(datas.Count - MaxPoint - _fromCount, MaxPoint);
            }
            else
            {
                // With fewer bars than MaxPoint, the whole list is shown.
                showDatas = datas;
            }

            insertCount=0;
            PreCheck();
            UpdatePoints();
        }

        public void UpdatePoints()
        {
            // Every pooled item is deactivated and then reused by index, so items beyond
            // showDatas.Count stay hidden.
            _showItems.Clear();
            _countitemPool.SetActive(false);
            _itemPool.SetActive(false);
            for (var i = 0; i < showDatas.Count; i++)
            {
                var item = _itemPool.GetItem(i, itemRoot, new Vector3(i * pointInterval, 0));
                item.LineWidth = KBarlineWidth;
                item.Width = KLineWidth;
                // Each item receives this controller, whose MinValue and Factor PreCheck has just
                // set.
                item.Kdealctrl = this;
                item.Data = showDatas[i];

                // Each assignment appends to the top and low lists, which UpdateLable below
                // consumes and clears.
                KLineTopAndLow.data = showDatas[i];

        
                item.UITrans.gameObject.SetActive(true);
                _showItems.Add(item);
                var icitem = _countitemPool.GetItem(i, countItemRoot, new Vector3(i * pointInterval, 0));
                icitem.Width = KLineWidth;
                icitem.Kdealctrl = this;
                icitem.Data = showDatas[i];
                icitem.UITrans.gameObject.SetActive(true);
            }

            if (KLineTopAndLow.topPriceList.Count > 0 && KLineTopAndLow.lowPriceList.Count > 0)
            {
                KLineTopAndLow.UpdateLable(pointInterval, _minValue, _factor);
                // Month data shows year and month in the date range; any other type also shows the
                // day.
                if (_curData == EKDealData.Month)
                {
                    dateStartLabel.text = CommonTools.getDateTime(showDatas[0].date).ToString("yyyy/MM", DateTimeFormatInfo.InvariantInfo);
                    dateEndLabel.text = CommonTools.getDateTime(showDatas[showDatas.Count - 1].date).ToString("yyyy/MM", DateTimeFormatInfo.InvariantInfo);
                }
                else
                {
                    dateStartLabel.text = CommonTools.getDateTime(showDatas[0].date).ToString("yyyy/MM/dd", DateTimeFormatInfo.InvariantInfo);
                    dateEndLabel.text = CommonTools.getDateTime(showDatas[showDatas.Count - 1].date).ToString("yyyy/MM/dd", DateTimeFormatInfo.InvariantInfo);
                }
            }

            // Each MA5 value becomes a point, and a zero value is stored as Vector3.zero. The
            // segment loop skips any segment whose start y or end x or y is zero, so no line is
            // drawn to or from a zero value.
            var dataList = new List<Vector3>();
            for (var i = 0; i < showDatas.Count; i++)
            {
                if (showDatas[i].MA5 == 0)
                {
                    dataList.Add(Vector3.zero);
                    continue;
                }
                var convert_X = i * pointInterval;
                var convert_Y = (showDatas[i].MA5 - _minValue) * _factor;
                dataList.Add(new Vector3(convert_X, convert_Y, 0));
            }
            // The MA pool is deactivated once. maItem_Index carries on across all three series, so
            // MA10 and MA30 take later pool slots.
            _maItemPool.SetActive(false);
            var maItem_Index = 0;
            for (var i = 0; i < dataList.Count - 1; i++)
            {
                if (dataList[i].y == 0 || dataList[i + 1].x == 0 || dataList[i + 1].y == 0)
                    continue;
                var maItem = _maItemPool.GetItem(maItem_Index, itemRoot, new Vector3(i * pointInterval, 0));
                maItem.Width = LineWidth;
                maItem.From = dataList[i];
                maItem.To = dataList[i + 1];
                // MA5 is drawn in blue, MA10 in orange and MA30 in purple.
                maItem.UpdateItem(ELineColor.Blue);
                maItem.UITrans.gameObject.SetActive(true);
                maItem_Index++;
            }
            dataList = new List<Vector3>();
            for (var i = 0; i < showDatas.Count; i++)
            {
                if (showDatas[i].MA10 == 0)
                {
                    dataList.Add(Vector3.zero);
                    continue;
                }
                var convert_X = i * pointInterval;
                var convert_Y = (showDatas[i].MA10 - _minValue) * _factor;
                dataList.Add(new Vector3(convert_X, convert_Y, 0));
            }
            for (var i = 0; i < dataList.Count - 1; i++)
            {
                if (dataList[i].y == 0 || dataList[i + 1].x == 0 || dataList[i + 1].y == 0)
                    continue;
                var maItem = _maItemPool.GetItem(maItem_Index, itemRoot, new Vector3(i * pointInterval, 0));
                maItem.Width = LineWidth;
                maItem.From = dataList[i];
                maItem.To = dataList[i + 1];
                maItem.UpdateItem(ELineColor.Orange);
                maItem.UITrans.gameObject.SetActive(true);
                maItem_Index++;
            }
            dataList = new List<Vector3>();
            for (var i = 0; i < showDatas.Count; i++)
            {
                if (showDatas[i].MA30 == 0)
                {
                    dataList.Add(Vector3.zero);
                    continue;
                }
                var convert_X = i * pointInterval;
                var convert_Y = (showDatas[i].MA30 - _minValue) * _factor;
                dataList.Add(new Vector3(convert_X, convert_Y, 0));
            }
            for (var i = 0; i < dataList.Count - 1; i++)
            {
                if (dataList[i].y == 0 || dataList[i + 1].x == 0 || dataList[i + 1].y == 0)
                    continue;
                var maItem = _maItemPool.GetItem(maItem_Index, itemRoot, new Vector3(i * pointInterval, 0));
                maItem.Width = LineWidth;
                maItem.From = dataList[i];
                maItem.To = dataList[i + 1];
                maItem.UpdateItem(ELineColor.Purple);
                maItem.UITrans.gameObject.SetActive(true);
                maItem_Index++;
            }
        }

        public void PreCheck()
        {
            // The price range covers high, low, open, close and only positive MA values. Volume is
            // scaled separately from the positive amounts.
            List<float> values = new List<float>();
            List<int> valsCount = new List<int>();
            foreach (var dealData in showDatas)
            {
                values.Add(dealData.topprice);
                values.Add(dealData.lowprice);
                values.Add(dealData.openprice);
                values.Add(dealData.closeprice);
                if (dealData.MA5 > 0)
                {
                    values.Add(dealData.MA5);
                }
                if (dealData.MA10 > 0)
                {
                    values.Add(dealData.MA10);
                }
                if (dealData.MA30 > 0)
                {
                    values.Add(dealData.MA30);
                }
                if (dealData.amout > 0)
                {
                    valsCount.Add(dealData.amout);
                }
            }
            // Sorting and taking the ends gives the minimum and maximum. Example: with values from
            // 8 to 12 and a Height of 260 the factor is 65, so a price of 10 maps to y 130. Equal
            // ends give a factor of 0 instead of a division by zero.
            values.Sort();
            if (values.Count > 0)
            {
                _maxValue = values[values.Count - 1];
                _minValue = values[0];
                _factor = _maxValue == _minValue ? 0 : ((this.Height) / (_maxValue - _minValue));
            }
            valsCount.Sort();
            // If no bar has a positive amount, the previous volume scale is kept. Likewise, an
            // empty value list keeps the previous price range.
            if (valsCount.Count > 0)
            {
                _maxCountValue = valsCount[valsCount.Count - 1];
                _countFactor = this.CountHeight / _maxCountValue;
            }
        }

        //两指操作屏幕，手指开始缩放
        private void FingerScale()
        {
            if (Input.touchCount <= 0)
            {
                return;
            }
            float pointInterVal;
            UnityEngine.Touch newTouch1 = Input.GetTouch(0);
            UnityEngine.Touch newTouch2 = Input.GetTouch(1);
            //若为开始点击的第二个手指则初始化触摸点为屏幕坐标值    
            if (newTouch2.phase == TouchPhase.Began)
            {
                // On the first frame of the second finger, only the baseline touches are stored.
                oldTouch2 = newTouch2;
                oldTouch1 = newTouch1;
                return;
            }
            // 计算点击点间距离  
            float oldDistance = UnityEngine.Vector2.Distance(oldTouch1.position, oldTouch2.position);
            float newDistance = UnityEngine.Vector2.Distance(newTouch1.position, newTouch2.position);
            float offset = newDistance - oldDistance;
            // 放大因子  
            float scaleFactor = offset / 100f;
            pointInterVal = this.pointInterval + scaleFactor;
            // The spacing is clamped to the range from oldPointInterval to oldPointInterval plus
            // offsetCunt; with 10 and 30, that is 10 to 40.
            if (pointInterVal <= oldPointInterval)
            {
                pointInterVal = oldPointInterval;
            }
            else
            {
                if (pointInterVal > oldPointInterval + offsetCunt)
                {
                    pointInterVal = oldPointInterval + offsetCunt;
                }
            }


            // The new values take effect on the next UpdatePoints; nothing is redrawn here.
            // Example: at a spacing of 40, MaxPoint is round(67*10/40) = 17, the bar width is 24
            // and the bar line width is 8.
            MaxPoint = Mathf.RoundToInt(oldMaxPoint * oldPointInterval / pointInterVal);
            this.pointInterval = pointInterVal;
            KLineWidth = Mathf.RoundToInt(pointInterVal * 0.6f);
            KBarlineWidth = Mathf.RoundToInt(pointInterVal * 0.2f);

            if (UICtrlGoodsMarketMagnifier.Instance.isCanSetPointInterval)
            {
                UICtrlGoodsMarketMagnifier.Instance.fingerCanScale = true;
            }
            else
            {
                UICtrlGoodsMarket.Instance.fingerCanScale = true;
            }


            // 记住最新的触摸点，下次使用  
            oldTouch1 = newTouch1;
            // The current touches become the baseline, so each frame scales by the change since
            // the previous frame.
            oldTouch2 = newTouch2;

        }


        /// <summary>
        /// Sets IsCanReturn one frame after release rather than in the same frame.
        /// </summary>
        IEnumerator DelayToTurnFalse()
        {
            yield return null;
            IsCanReturn = true;
        }

        IEnumerator RotateLandMagnifier()
        {
            yield return new WaitForSeconds(1f);
            _isRotateChecking = false;
            // A tilt with x above 0.85 leaves the magnifier view.
            if (Input.acceleration.x > 0.85f)
            {
                UICtrlGoodsMarketMagnifier.Instance.OnReturnMagnifier();
            }
        }

        IEnumerator RotateLand()
        {
            yield return new WaitForSeconds(1f);
            _isRotateChecking = false;
            // A tilt with x below -0.85 opens the magnifier view, but only when the market view
            // allows it.
            if (Input.acceleration.x < -0.85f && UICtrlGoodsMarket.Instance.IsCanLandProfit)
            {
                UICtrlGoodsMarket.Instance.OnClickMagnifier();
            }        
        }

        IEnumerator FingerGestureSetPoints()
        {
            // Started by name on release and from ShowLine(true). After 0.5 s it enables crosshair
            // tracking.
            yield return new WaitForSeconds(0.5f);
            ispress = true;
        }
    }
}
