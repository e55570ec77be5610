/*
 * Caches all market data for one goods item: its route and id, market and three-level quote
 * objects, a detail list, time-share messages keyed by EMinDataType and K-line lists keyed by
 * EKDealData. Both constructors seed an empty list for every EKDealData value, so GetKDeal finds a
 * key for each defined value even before any AddKDeal. Each AddMinDeal also stamps
 * Time.realtimeSinceStartup for its type, and GetMinDealTime reads that stamp back so callers can
 * tell how old a stored time-share message is.
 */
using LitJson;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace E
{
    /// <summary>
    /// 单个商品的全部数据，该数据包括
    /// （1）市场信息（MarketInfo）
    /// （2）深度盘口信息（ThreeLevelInfo）
    /// （3）详情（DetailDataInfo）
    /// （4）商品ID:GoodsId
    /// （5）商品线路:Dzp
    /// （6）商品分时成交:MinDeals
    /// （7）商品K线数据，包括（日、周、月、年）:KDealInfo
    /// </summary>
    public class GoodsInfo
    {
        /// <summary>
        /// 行情线路
        /// </summary>
        private int _dzp;

        /// <summary>
        /// 商品ID
        /// </summary>
        private int _goodsid;

        /// <summary>
        /// 市场信息（第一屏拉去行情行情数据时获取）
        /// </summary>
        private GoodsMarketInfo _marketinfo;

        /// <summary>
        /// 盘口三档数据
        /// </summary>
        private ThreeLevelInfo _threeLevelInfo;

        /// <summary>
        /// Seconds since startup at the latest AddMinDeal for each time-share type, written
        /// together with _minDealDic.
        /// </summary>
        private Dictionary<EMinDataType, float> _minDealTimeDic = new Dictionary<EMinDataType, float>();

        /// <summary>
        /// 详情支持List插入
        /// </summary>
        public List<DetailDataInfo> _detailDataInfo = new List<DetailDataInfo>();

        /// <summary>
        /// Starts true and changes only through HasMore.
        /// </summary>
        private bool _hasMore = true;

        /// <summary>
        /// 商品的分时成交
        /// </summary>
        private Dictionary<EMinDataType, PK_SC_GetMarketMinData> _minDealDic = new Dictionary<EMinDataType, PK_SC_GetMarketMinData>();

        /// <summary>
        /// 商品日，周，月，年成交包
        /// </summary>
        private Dictionary<EKDealData, List<KDealData>> _kDealDic = new Dictionary<EKDealData, List<KDealData>>();

        /// <summary>
        /// Seeds the K-line dictionary before storing route and id, as the parameterless
        /// constructor also does.
        /// </summary>
        public GoodsInfo(int dzp, int goodsid)
        {
            foreach (EKDealData kdt in Enum.GetValues(typeof(EKDealData)))
            {
                _kDealDic.Add(kdt, new List<KDealData>());
            }

            _dzp = dzp;
            _goodsid = goodsid;
        }

        /// <summary>
        /// Leaves route and id at 0 until they are set through Dzp and GoodsId.
        /// </summary>
        public GoodsInfo()
        {
            foreach (EKDealData kdt in Enum.GetValues(typeof(EKDealData)))
            {
                _kDealDic.Add(kdt, new List<KDealData>());
            }
        }

        public int Dzp
        {
            get { return _dzp; }
            set { _dzp = value; }
        }

        public int GoodsId
        {
            get { return _goodsid; }
            set { _goodsid = value; }
        }

        public bool HasMore
        {
            get { return _hasMore; }
            set { _hasMore = value; }
        }

        public float GetMinDealTime(EMinDataType type)
        {
            // A type that was never added yields -60, which is below any realtimeSinceStartup
            // value because that clock starts at zero.
            return _minDealTimeDic.ContainsKey(type) ? _minDealTimeDic[type] : -60;
        }

        public GoodsMarketInfo Marketinfo
        {
            get { return _marketinfo; }
            set { _marketinfo = value; }
        }


        public ThreeLevelInfo ThreeLevelInfo
        {
            get { return _threeLevelInfo; }
            set { _threeLevelInfo = value; }
        }

        /// <summary>
        /// The getter changes the list: it stamps each item with its current position, then sorts
        /// the live list in place by time, newest first. For times [5, 9, 7] the indexes become 0,
        /// 1, 2 and the returned order is 9 (index 1), 7 (index 2), 5 (index 0); a second read
        /// renumbers them 0, 1, 2 in that order.
        /// </summary>
        public List<DetailDataInfo> DetailDataInfo
        {
            get
            {
                for (int i = 0; i < _detailDataInfo.Count; i++)
                {
                    _detailDataInfo[i].index = i;
                }
                _detailDataInfo.Sort((o1, o2) => { return o2.time.CompareTo(o1.time); });
                return _detailDataInfo;
            }
        }

        public void AddMinDeal(PK_SC_GetMarketMinData msg)
        {
        }

        /// <summary>
        /// 添加分时图
        /// </summary>
        /// <param name="minDataType">分时图类型</param>
        /// <param name="msg">分时图数据</param>
        public void AddMinDeal(EMinDataType minDataType, PK_SC_GetMarketMinData msg)
        {
            // The stamp is refreshed on every store, not only on the first one.
            if (_minDealTimeDic.ContainsKey(minDataType))
            {
                _minDealTimeDic[minDataType] = Time.realtimeSinceStartup;
            }
            else
            {
                _minDealTimeDic.Add(minDataType, Time.realtimeSinceStartup);
            }

            // A new message replaces the stored one whole; nothing is merged.
            if (_minDealDic.ContainsKey(minDataType))
            {
                _minDealDic[minDataType] = msg;
            }
            else
            {
                _minDealDic.Add(minDataType, msg);
            }
        }

        public void AddKDeal(List<KDealData> kdds)
        {
            // An empty list is ignored and the previously stored list for that period is kept.
            if (kdds.Count > 0)
            {
                // The key comes from the first element's dataType, so every element is taken to
                // share one period; the caller's list object itself is stored.
                _kDealDic[kdds[0].dataType] = kdds;

                CalKMA(kdds, EMAType.MA5);
                CalKMA(kdds, EMAType.MA10);
                CalKMA(kdds, EMAType.MA20);
                CalKMA(kdds, EMAType.MA30);
                CalKMA(kdds, EMAType.MA60);
            }
        }

        public List<KDealData> GetKDeal(EKDealData type)
        {
            // Returns the stored list itself. Every defined EKDealData key exists from
            // construction, but a value outside the enum throws KeyNotFoundException.
            return _kDealDic[type];
        }

        /// <summary>
        /// 返回分时图数据
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<MinDeal> GetMinDealList(EMinDataType type)
        {
            if (_minDealDic.ContainsKey(type))
            {
                // Returns the stored message's own Deals list.
                return _minDealDic[type].Deals;
            }
            else
            {
                // A missing type gives a new empty list, so anything added to it never reaches the
                // cache.
                return new List<MinDeal>();
            }
        }

        public float GetYsdayPrice(EMinDataType type)
        {
            if (_minDealDic.ContainsKey(type))
            {
                // Previous close of the stored time-share message; 0 when no message has been
                // stored for the type.
                return _minDealDic[type].Ydclosingprice;
            }
            return 0;
        }

        private void CalKMA(List<KDealData> kdds, EMAType type)
        {
        }
    }
}
