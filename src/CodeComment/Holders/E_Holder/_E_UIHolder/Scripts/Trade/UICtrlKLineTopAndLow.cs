/*
 * Collects the high and low price of each bar assigned through the data setter and, when
 * UpdateLable is called, marks the highest high and the lowest low on the chart. Each marker is
 * placed at the bar's x (index times the point interval) and y ((price minus the chart minimum)
 * times the scale factor). The marker sprite and label flip sides depending on whether the bar
 * index is past halfValue. The lists are cleared after each update, so every call covers only the
 * bars assigned since the previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace E
{
    public class UICtrlKLineTopAndLow : MonoBehaviour
    {
        /// <summary>
        /// Each Awake overwrites this, so it refers to the most recently awakened instance.
        /// </summary>
        private static UICtrlKLineTopAndLow _instance;
        private KDealData _data;
        public UILabel topPriceLable;
        public UILabel lowPriceLable;
        public UISprite toppriceSprite;
        public UISprite lowpriceSprite;
        /// <summary>
        /// One entry is added per assignment to data. Entry i matches the i-th bar assigned since
        /// the last UpdateLable.
        /// </summary>
        public List<float> topPriceList = new List<float>();
        public List<float> lowPriceList = new List<float>();
        /// <summary>
        /// Bar index threshold. For bars at larger indices the label is moved to the left of its
        /// sprite; for the others it is moved to the right. Nothing in this class sets it.
        /// </summary>
        public  int halfValue;                          //数据中间值
        public static UICtrlKLineTopAndLow Instance { get { return _instance; } }

        public KDealData data
        {
            get
            {
                return _data;
            }
            set
            {
                // Assigning appends rather than replaces, so assigning the same bar twice counts
                // it twice.
                _data = value;
                topPriceList.Add(_data.topprice);
                lowPriceList.Add(_data.lowprice);
            }
        }

        void Awake()
        {
            _instance = this;
        }

        public void UpdateLable(float _pointInterval,float _minValue,float _factor)
        {
            // Max and Min throw on an empty list; the graph only calls this when both lists hold
            // entries. IndexOf returns the first match, so on a tie the leftmost bar is marked.
            var maxValue = topPriceList.Max();
            int topindex = topPriceList.IndexOf(maxValue);
            topPriceLable.text = maxValue.ToString();
            // Example: with halfValue 33, the maximum at index 40 and an interval of 10, the
            // sprite goes to x 395 and the label to x -(5 + width/2).
            if (topindex > halfValue)
            {
                 toppriceSprite.spriteName = "数字箭头向右";
                toppriceSprite.transform.localPosition = new Vector3(topindex * _pointInterval - 5f, (maxValue - _minValue) * _factor);
                topPriceLable.transform.localPosition = new Vector3(-(5 + topPriceLable.width / 2),topPriceLable.transform.localPosition.y);
            }
            else
            {
                toppriceSprite.spriteName = "数字箭头";
                toppriceSprite.transform.localPosition = new Vector3(topindex * _pointInterval + 5f, (maxValue - _minValue) * _factor);
                topPriceLable.transform.localPosition = new Vector3(5 + topPriceLable.width / 2, topPriceLable.transform.localPosition.y);
            }

            // The lowest low uses the same placement rule as the highest high.
            var minValue = lowPriceList.Min();
            int lowindex = lowPriceList.IndexOf(minValue);
            lowPriceLable.text = minValue.ToString();
            if (lowindex > halfValue)
            {
                lowpriceSprite.spriteName = "数字箭头向右";
                lowpriceSprite.transform.localPosition = new Vector3(lowindex * _pointInterval - 5f, (minValue - _minValue) * _factor);
                lowPriceLable.transform.localPosition = new Vector3(-(5 + lowPriceLable.width / 2), lowPriceLable.transform.localPosition.y);
            }
            else
            {
                lowpriceSprite.spriteName = "数字箭头";
                lowpriceSprite.transform.localPosition = new Vector3(lowindex * _pointInterval + 5f, (minValue - _minValue) * _factor);
                lowPriceLable.transform.localPosition = new Vector3(5 + lowPriceLable.width / 2, lowPriceLable.transform.localPosition.y);
            }

            // Clearing here keeps the next drawing pass from mixing in bars from an earlier
            // window.
            topPriceList.Clear();
            lowPriceList.Clear();
        }
    }
}
