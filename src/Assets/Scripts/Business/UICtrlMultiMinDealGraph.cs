/*
 * Draws intraday lines for one or more goods on shared axes, plotting each minute's price change
 * against the goods' yesterday price. AddPointsValue stores or replaces a GoodsInfo by GoodsId,
 * then calls PreCheck and UpdatePoints. PreCheck finds the percentage range over every stored
 * goods, widened to include zero, and the pixels-per-percent factor. UpdatePoints turns each
 * minute into a point and draws consecutive points as pooled line items under itemRoot, then
 * places the zero line and the range labels. An optional reveal, switched by IsUseAnimation, shows
 * the items one by one from Update.
 */
using UnityEngine;
using System.Collections.Generic;
using E;

namespace E
{
    public class UICtrlMultiMinDealGraph : MonoBehaviour
    {

        /// <summary>
        /// When true, UpdatePoints hides the drawn items and Update reveals them every 0.03
        /// seconds.
        /// </summary>
        private bool IsUseAnimation = false;


        private Dictionary<int, GoodsInfo> _datas = new Dictionary<int, GoodsInfo>();

        private UIItemPool<UICtrlItemMinLine> _itemPool = new UIItemPool<UICtrlItemMinLine>();
        private UIItemPool<UICtrlItemMinCountLine> _countitemPool = new UIItemPool<UICtrlItemMinCountLine>();
        /// <summary>
        /// Plotted points for each GoodsId, already scaled into itemRoot's local units.
        /// </summary>
        private Dictionary<int, List<Vector3>> _pointsValueDic = new Dictionary<int, List<Vector3>>();

        public float Height = 260f;

        public float CountHeight = 160f;

        //私有变量，不开放，存储每个单一价格显示的坐标值
        private float pointInterval = 2.75f;

     
        //上下两条分时图
        public Transform itemRoot;
        public Transform countItemRoot;

        //竖直方向可视间隔范围
        private float _maxValue;
        private float _minValue;

        private int _maxCountValue;

        //每个值相差需要多少个像素点
        private float _factor;

        //交易对数具体数值到着色区域的映射系数
        private float _countFactor;

        //竖线
        public Transform line;

        public Transform YsPriceLine;

        private bool _showline = false;

        private float _lastShowLineTime = 0;

        public UILabel TopLabel;
        public UILabel DownLabel;
        public UILabel TopRateLabel;
        public UILabel DownRateLabel;

        private bool _isShowMean;

        private ThreeLevelInfo _threeLevelInfo;

        public float CountFactor
        {
            get
            {
                return _countFactor;

            }
        }

        public bool IsShowLine
        {
            get
            {
                return _showline;
            }
        }

        //传递进来交易的信息
        public void AddPointsValue(GoodsInfo gi)
        {
            if (gi == null)
                return;

            // Re-adding a GoodsId replaces its data, so each goods draws only one line.
            if (_datas.ContainsKey(gi.GoodsId))
            {
                _datas[gi.GoodsId] = gi;
            }
            else
            {
                _datas.Add(gi.GoodsId, gi);
            }

            // PreCheck must run first, because UpdatePoints reads _minValue, _maxValue and
            // _factor.
            PreCheck();

            UpdatePoints();



        }

        public void UpdatePoints()
        {
            foreach (GoodsInfo finfo in _datas.Values)
            {
                List<Vector3> tempList = new List<Vector3>();
                List<MinDeal> mdl = finfo.GetMinDealList(EMinDataType.Now);
                for (int i = 0; i < mdl.Count; i++)
                {
                    float x = i * pointInterval;
                    // Price change divided by yesterday's price, times 100, is the percent change
                    // rounded to 2 decimals. It is then shifted by the minimum and scaled.
                    // Example: a range of -2 to 3 gives factor 260/5 = 52, so a 1% point lands at
                    // (1+2)*52 = 156.
                    float y = (float)System.Math.Round(mdl[i].Pricechangeratio / finfo.GetYsdayPrice(EMinDataType.Now) *100,2) - _minValue;
                    y *= _factor;
                    tempList.Add(new Vector3(x, y, 0));
                }
                if (_pointsValueDic.ContainsKey(finfo.GoodsId))
                {
                    _pointsValueDic[finfo.GoodsId] = tempList;
                }
                else
                {
                    _pointsValueDic.Add(finfo.GoodsId, tempList);
                }
            }

            // Every pooled item is hidden first. Only the segments drawn below are switched back
            // on, so leftovers from a longer earlier draw disappear.
            _countitemPool.SetActive(false);
            _itemPool.SetActive(false);

            //画分时图
            int itemIndex = 0;
            foreach (GoodsInfo gi in _datas.Values)
            {
                List<MinDeal> mdl = gi.GetMinDealList(EMinDataType.Now);
                List<Vector3> tempList = _pointsValueDic[gi.GoodsId];
                //判定每条分时线
                for (int i = 0; i < mdl.Count - 1; i++)
                {
                    UICtrlItemMinLine mline = _itemPool.GetItem(itemIndex, itemRoot, new Vector3(i * pointInterval, 0));
                    mline.From = tempList[i];
                    mline.To = tempList[i + 1];
                    // The segment colour comes from casting the goods' Dzp value to ELineColor.
                    mline.UpdateItem((ELineColor)gi.Dzp);
                    mline.UITrans.gameObject.SetActive(true);
                    itemIndex++;
                }
            }

            // The zero line marks yesterday's price and sits at (0 - min) * factor.
            YsPriceLine.gameObject.SetActive(_maxValue >= 0 && _minValue <= 0);
            YsPriceLine.transform.localPosition = new Vector3(YsPriceLine.transform.localPosition.x, (0 - _minValue) *_factor);

            
            TopLabel.text = _maxValue.ToString();
            DownLabel.text = _minValue.ToString();

            // Red marks a bound above zero and green marks zero or below.
            TopLabel.color = _maxValue > 0 ? UIConstDefine.RedColor : UIConstDefine.GreenColor;
            DownLabel.color = _minValue > 0 ? UIConstDefine.RedColor : UIConstDefine.GreenColor;

            TopRateLabel.text = _maxValue.ToString() + "%";
            DownRateLabel.text = _minValue.ToString() + "%";

            TopRateLabel.color = _maxValue > 0 ? UIConstDefine.RedColor : UIConstDefine.GreenColor;
            DownRateLabel.color = _minValue > 0 ? UIConstDefine.RedColor : UIConstDefine.GreenColor;

            if (IsUseAnimation)
            {
                _ing = true;
                _curIndex = 0;
                _itemPool.SetActive(false);
            }

        }

        public void PreCheck()
        {
            List<float> _y = new List<float>();
            List<int> _count = new List<int>();

            foreach (GoodsInfo finfo in _datas.Values)
            {
                foreach (MinDeal deal in finfo.GetMinDealList(EMinDataType.Now))
                {
                    _y.Add((float)System.Math.Round(deal.Pricechangeratio / finfo.GetYsdayPrice(EMinDataType.Now)*100,2));
                    _count.Add(deal.Transactioncount);
                }
            }
            _y.Sort();

            if (_y.Count > 0)
            {
                _maxValue = _y[_y.Count - 1];
                // Clamping makes the range always include 0, so the yesterday-price line stays on
                // the chart.
                _maxValue = _maxValue < 0 ? 0 : _maxValue;
                _minValue = _y[0];
                _minValue = _minValue > 0 ? 0 : _minValue;
                // A flat range (both bounds 0) gives a factor of 0, which collapses every point
                // onto the baseline.
                _factor = _maxValue == _minValue ? 0 : Height / (_maxValue - _minValue); 
            }
            if (_count.Count > 0)
            {
                _count.Sort();
                _maxCountValue = _count[_count.Count - 1];
                // Maps the largest transaction count to CountHeight.
                _countFactor = CountHeight / _maxCountValue;
            }
        }
        private void Awake()
        {
            _lastShowLineTime = Time.realtimeSinceStartup;
        }

        // Use this for initialization
        void Start()
        {
            
        }
        private bool _ing;
        private float _lasttime;

        // Update is called once per frame
        void Update()
        {
            // The reveal advances at most once every 0.03 seconds of real time.
            if (_ing && Time.realtimeSinceStartup - _lasttime > 0.03f)
            {
                _lasttime = Time.realtimeSinceStartup;
                UpdatePoint();
            }
        }

        private int _curIndex;
        private void UpdatePoint()
        {
            // One pooled item is switched on per tick. The reveal stops when the condition fails
            // or the pool has no item at _curIndex.
            if (_curIndex < _datas.Count - 1 && _itemPool.GetItem(_curIndex) != null)
            {
                _itemPool.GetItem(_curIndex).UITrans.gameObject.SetActive(true);
                _curIndex++;
            }
            else
            {
                _ing = false;
            }
        }
        /// <summary>
        /// Reports whether more than half a second has passed since _lastShowLineTime, which is set
        /// in Awake.
        /// </summary>
        public bool CheckShowTime()
        {
            return Time.realtimeSinceStartup - _lastShowLineTime > 0.5;
        }

        /// <summary>
        /// Only the four range labels are blanked; drawn items and the zero line stay as they were.
        /// </summary>
        public void Clear()
        {
            TopLabel.text = string.Empty;
            DownLabel.text = string.Empty;
            TopRateLabel.text = string.Empty;
            DownRateLabel.text = string.Empty;
        }
    }
}
