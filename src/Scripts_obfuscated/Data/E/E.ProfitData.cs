/*
 * Caches profit data taken from server response packets and forwards outgoing profit requests to
 * HttpNetworkManager. The two Get… handlers copy packet fields into the cached lists and then
 * broadcast Messenger events so views can refresh. The Send… methods only pass their arguments
 * through; their replies come back later through those handlers. The list properties hand out the
 * same list objects held here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace E
{
    [Serializable]
    public class ProfitData : DataBase
    {
        public const int PROFIT_NUM = 10;
        ProfitInfo _profitInfo;
        List<ProfitDzpInfo> _profitDzpInfoList = new List<ProfitDzpInfo>();
        List<ProfitGoodsInfo> _profitGoodsInfoList = new List<ProfitGoodsInfo>();
        Dictionary<int, ProfitGoodsInfo> _profitGoodsInfoDic = new Dictionary<int, ProfitGoodsInfo>();
        List<ProfitDealInfo> _profitDealInfoList = new List<ProfitDealInfo>();
        ProfitDealIndex _profitDealIndex = new ProfitDealIndex();
        int _result;
        int _resultType;

        public ProfitInfo ProfitInfo
        {
            get { return _profitInfo; }
        }
        public List<ProfitDzpInfo> ProfitDzpInfoList
        {
            get { return _profitDzpInfoList; }
        }
        public List<ProfitGoodsInfo> ProfitgoodsInfoList
        {
            get { return _profitGoodsInfoList; }
            set { _profitGoodsInfoList = value; }
        }

        /// <summary>
        /// Returns null for an id that has no entry in the dictionary.
        /// </summary>
        public ProfitGoodsInfo GetProfitGoodsInfoByGoodsId(int goodsid)
        {
            return _profitGoodsInfoDic.ContainsKey(goodsid) ? _profitGoodsInfoDic[goodsid] : null;
        }

        public List<ProfitDealInfo> ProfitDealInfoList { get { return _profitDealInfoList; } }
        public ProfitDealIndex ProfitDealIndex { get { return _profitDealIndex; } }
        public int Result
        {
            get { return _result; }
        }

        public int resultType
        {
            get { return _resultType; }
        }

        /// <summary>
        /// Returns null when MarketData knows no goods with this id; otherwise returns that goods'
        /// Marketinfo, which may itself be null.
        /// </summary>
        public GoodsMarketInfo ProfitGoodsInfo(int goodsid)
        {
            GoodsInfo goodsInfo = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(goodsid);
            if(goodsInfo != null)
            {
                return goodsInfo.Marketinfo = goodsInfo.Marketinfo == null ? null : goodsInfo.Marketinfo;
            }
            return null;
        }

        public void GetProfitInfo(PK_SC_GetProfitInfo msg)
        {
            _result = msg.result;
            _resultType = msg.type;
            // Result, type and deal index are overwritten on every response, whatever the branches
            // below decide.
            _profitDealIndex = msg.profitdealindex;
            // The deal list is kept as it was when the result is 2 or the type is 3. For example,
            // result 1 with type 4 replaces it.
            if (msg.result != 2 && msg.type != 3)
            {
                _profitDealInfoList = msg.profitDealInfo;
            }

            // Only result 1 with type 5 replaces the goods list, and it then broadcasts its own
            // event before the one below.
            if (msg.result == 1 && msg.type == 5)
            {
                _profitGoodsInfoList = msg.profitGoodsInfo;
                Messenger.Broadcast("OnUpdateGoodsinfoByDzpProfit");
            }
            
            // Exactly one of these two events is sent per response: the tips event for types 3 and
            // 6, the index event for every other type.
            if (_resultType == 3 || _resultType == 6)
            {
                Messenger.Broadcast("OnUpdateTipsInfo");
            }
            else
            {
                Messenger.Broadcast("UpdateProfitIndexInfo");
            }
        }

        public void GetProfitSelfGoodsInfo(PK_SC_GetProfitSelfGoodsInfo msg)
        {
            // Clearing empties the old list objects in place, so lists that callers fetched
            // earlier also become empty. The deal list is not reassigned here and stays empty
            // until the next GetProfitInfo.
            _profitDealInfoList.Clear();
            _profitGoodsInfoList.Clear();

            _profitInfo = msg.profitinfo;
            _profitDzpInfoList = msg.profitDzpInfo;
            _profitGoodsInfoList = msg.profitGoodsInfo;

            Messenger.Broadcast("OnUpdateProfitGoodsInfo");
        }

        public void SendgetProfitInfoRequest(int profitrequestType, int goodsId, float price, int count, string time, int dealtype, int id, bool ishare, Action action = null)
        {
            HttpNetworkManager.Instance.SendGetProfitInfoRequest(profitrequestType, goodsId, price, count, time, dealtype, id, ishare, action);
        }

        public void SendGetGoodsDealInfoListRequest(int type, int goodsid)
        {
            HttpNetworkManager.Instance.SendGetGoodsDealListRequest(type, goodsid);
        }

        public void SendGetProfitGoodsInfoOfDzpRequest(EProfitResquestType type, int dzpid, int goodsid, Action action = null)
        {
            HttpNetworkManager.Instance.SendGetProfitGoodsInfoOfDzpRequest(type, dzpid, goodsid, action);
        }

        public void SendProfitGoodsInfoRequest(int id = 0, Action action = null)
        {
            HttpNetworkManager.Instance.SendProfitGoodsInfoRequest(id, action);
        }

        /// <summary>
        /// After Clear, ProfitDealIndex returns null until GetProfitInfo runs again. Goods lists,
        /// profit info and result are left as they were.
        /// </summary>
        public override void Clear()
        {
            _profitDealIndex = null;
            _profitDealInfoList.Clear();
        }
    }
}
