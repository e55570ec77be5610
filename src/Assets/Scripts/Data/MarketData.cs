/*
 * Client-side cache of market data. Server responses arrive through the Update methods, which
 * store them in dictionaries and lists keyed by goods id, dzp id, rank-type string or question
 * type, then broadcast a named Messenger event so views can re-read through the getters. The Send
 * and Get methods forward requests to HttpNetworkManager, and cached data changes only when the
 * matching Update method later runs, so a getter read right after a send still returns the old
 * data. Goods market info always passes through UpdateGoodsMarketInfo into two indexes, and
 * several lists are written to LocalCacheManager as JSON so InitData and InitQuestionData can
 * restore them at start-up. Most list getters create and store an empty entry for an unknown key
 * and return the stored list itself, so a caller that modifies it changes the cache.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

namespace E
{
    /// <summary>
    /// All cached state lives in private fields read through getters; IsInSetUp is the only public
    /// field.
    /// </summary>
    [System.Serializable()]
    public class MarketData : DataBase
    {
        /// <summary>
        /// Set to true by UpdateNewQuestionList and UpdateHotQuestionList when a non-empty response
        /// has upOrDown true; nothing in this class sets it back to false.
        /// </summary>
        public bool IsInSetUp;
        /// <summary>
        /// Last bigphoto seen on a Dongtai small advert; UpdateSmallAdvInfo compares each new one
        /// against it to decide whether to flag the advert as changed.
        /// </summary>
        private string NewGG;
        /// <summary>
        /// Goods id of the last non-empty detail-data response. An empty response clears that
        /// goods' detail list and is broadcast under this id.
        /// </summary>
        private int goodsId;
        /// <summary>
        /// Display time from the last full-screen advert response, or 5 when that response carried
        /// no resp object.
        /// </summary>
        private int fullGaunggaoTime;
        private string fullGuanggaoUrl;
        /// <summary>
        /// Copied from the last activity response in UpdateActivityInfo and exposed read-only
        /// through IsResferce.
        /// </summary>
        private bool isResferce;

        /// <summary>
        /// Maps a dzp id to the goods id of its index goods, filled by UpdateDzpMarketIndex; the
        /// GoodsInfo itself is looked up in goodsInfoDic.
        /// </summary>
        private Dictionary<int, int> dzpIndexInfoDic = new Dictionary<int, int>();
        /// <summary>
        /// Global goods cache keyed by goods id. Minute, K-line, three-level and detail data are
        /// attached only to these entries, never to the per-dzp copies.
        /// </summary>
        private Dictionary<int, GoodsInfo> goodsInfoDic = new Dictionary<int, GoodsInfo>();
        /// <summary>
        /// Per-dzp goods cache (dzp id, then goods id). UpdateGoodsMarketInfo creates GoodsInfo
        /// objects here separately from goodsInfoDic, so the two entries for one goods share only
        /// the market info assigned to both.
        /// </summary>
        private Dictionary<int, Dictionary<int, GoodsInfo>> _dzpgoodsInfoDic = new Dictionary<int, Dictionary<int, GoodsInfo>>();

        /// <summary>
        /// These six lists are cleared and rebuilt together on every UpdateNewGoodsInfo; one goods
        /// can appear in more than one of them.
        /// </summary>
        private List<NewGoodsInfo> _readyNewGoodsInfo = new List<NewGoodsInfo>();
        private List<NewGoodsInfo> _ingNewGoodsInfo = new List<NewGoodsInfo>();
        private List<NewGoodsInfo> _doneNewGoodsInfo = new List<NewGoodsInfo>();
        private List<NewGoodsInfo> _readyAppointmentInfo = new List<NewGoodsInfo>();
        private List<NewGoodsInfo> _ingAppointmentInfo = new List<NewGoodsInfo>();
        private List<NewGoodsInfo> _ingDepositInfo = new List<NewGoodsInfo>();

        /// <summary>
        /// Last request time per EMessage in Time.realtimeSinceStartup seconds; the constructor
        /// pre-fills every enum value, so GetMsgTime never misses a key.
        /// </summary>
        private Dictionary<EMessage, float> _msgTimeDic = new Dictionary<EMessage, float>();

        /// <summary>
        /// Field initializers run before this body, so _msgTimeDic already exists when it is
        /// filled.
        /// </summary>
        public MarketData()
        {
            // Adds one zero entry per EMessage value; a value of 0 reads as "never requested".
            foreach(EMessage em in Enum.GetValues(typeof(EMessage)) as EMessage[])
            {
                _msgTimeDic.Add(em, 0);
            }
        }

        /// <summary>
        /// Ranking caches keyed by dzp id. The Update ranking methods replace a whole entry with
        /// the message's list, and the matching getter creates an empty entry on first read.
        /// </summary>
        private Dictionary<int, List<ThreeDayTopdown>> _threeDayTopOrDownRankList = new Dictionary<int, List<ThreeDayTopdown>>();
        private Dictionary<int, List<ChangeRate>> _changeRateList = new Dictionary<int, List<ChangeRate>>();
        private Dictionary<int, List<FiveMinTopDown>> _fiveMinTopDownList = new Dictionary<int, List<FiveMinTopDown>>();
        private Dictionary<int, List<HotRateInfo>> _hotRateList = new Dictionary<int, List<HotRateInfo>>();
        private Dictionary<int, List<SwingRateInfo>> _swingRateList = new Dictionary<int, List<SwingRateInfo>>();
        private Dictionary<int, List<StrikeRateInfo>> _strikeRateList = new Dictionary<int, List<StrikeRateInfo>>();

        public bool IsResferce
        {
            get { return isResferce; }
        }

        public List<DallanorActivity> DallaNorActivity
        {
            get { return _dallanorActivity; }
        }

        public List<StubSprite> StubSpriteList
        {
            get { return _stubSpriteList; }
        }

        /// <summary>
        /// Starts as an empty object so the getter never returns null before the first response;
        /// only UpdateMarketMentCapital replaces it.
        /// </summary>
        private MarketMentCapitalInfo _marketCapitalInfo = new MarketMentCapitalInfo();
        public MarketMentCapitalInfo MarketCapitalInfo
        {
            get { return _marketCapitalInfo; }
        }

        /// <summary>
        /// Largest percent among the price points from the last UpdatePricePiontsInfo that had any;
        /// keeps its old value when a response is empty.
        /// </summary>
        public float MaxValueOfPricePionts
        {
            get { return _maxValueOfPricePionts; }
        }

        public List<ELargeSingle> LargeSingleList
        {
            get { return _largeSingleList; }
            set
            {
                _largeSingleList = value;
            }
        }

        public List<EPricePionts> PricePiontsList
        {
            get { return _pricePiontsList; }
            set
            {
                _pricePiontsList = value;
            }
        }

        public float Yprice
        {
            get { return _yprice; }
        }

        public int LargeSingleBuy
        {
            get { return _largeSingleBuy; }
        }
        public int LargeSingleSell
        {
            get { return _largeSingleSell; }
        }

        public ElargeSingleInfo LargeSingleInfo
        {
            get { return _largeSingleInfo; }
        }

        public List<IndexQuizInfo> IndexQuiz
        {
            get { return _indexQuiz; }
        }

        /// <summary>
        /// Per question type: whether the server reported more pages. Written only by the question
        /// list updates.
        /// </summary>
        private Dictionary<EQueType, bool> _hasQuesMoreDic = new Dictionary<EQueType, bool>();
        /// <summary>
        /// Per question type: the cached question list, sorted newest first by timeInfo after each
        /// update.
        /// </summary>
        private Dictionary<EQueType, List<EInterlocutionInfo>> _interlocutionDic = new Dictionary<EQueType, List<EInterlocutionInfo>>();
        /// <summary>
        /// An unknown type reports true, so a first "load more" request is allowed before any
        /// response has arrived.
        /// </summary>
        public bool GetQuesHasMore(EQueType tag)
        {
            if (_hasQuesMoreDic.ContainsKey(tag))
            {
                return _hasQuesMoreDic[tag];
            }
            return true;
        }
        /// <summary>
        /// Creates and stores an empty list for an unknown type, then returns the stored list;
        /// callers that add to it change the cache.
        /// </summary>
        public List<EInterlocutionInfo> GetQuestionListByType(EQueType type)
        {
            if (!_interlocutionDic.ContainsKey(type))
            {
                _interlocutionDic.Add(type, new List<EInterlocutionInfo>());
            }
            return _interlocutionDic[type];
        }

        /// <summary>
        /// Returns the live list, which the next UpdateNewGoodsInfo clears in place, so a caller
        /// holding it sees its contents change.
        /// </summary>
        public List<NewGoodsInfo> ReadyNewGoodsInfo()
        {
            return _readyNewGoodsInfo;
        }
        public List<NewGoodsInfo> IngNewGoodsInfo()
        {
            return _ingNewGoodsInfo;
        }
        public List<NewGoodsInfo> DoneNewGoodsInfo()
        {
            return _doneNewGoodsInfo;
        }

        public List<NewGoodsInfo> ReadyAppointmentInfo()
        {
            return _readyAppointmentInfo;
        }
        public List<NewGoodsInfo> IngAppointmentInfo()
        {
            return _ingAppointmentInfo;
        }

        public List<NewGoodsInfo> IngDepositInfo()
        {
            return _ingDepositInfo;
        }

        /// <summary>
        /// Builds a fresh list from the per-dzp goods, sorted ascending by market code. An unknown
        /// dzp gets an empty dictionary stored and an empty list returned.
        /// </summary>
        public List<GoodsInfo> GetGoodsListByDzp(int dzp)
        {
            if (!_dzpgoodsInfoDic.ContainsKey(dzp))
            {
                _dzpgoodsInfoDic.Add(dzp, new Dictionary<int, GoodsInfo>());
            }
            List<GoodsInfo> tempList = new List<GoodsInfo>(_dzpgoodsInfoDic[dzp].Values);
            // Throws if any goods in this dzp has a null Marketinfo; UpdateGoodsMarketInfo always
            // assigns one when it creates an entry.
            tempList.Sort((o1, o2) => { return o1.Marketinfo.code.CompareTo(o2.Marketinfo.code); });
            return tempList;
        }

        /// <summary>
        /// Uses the dictionary indexer with no check, so an unknown goods id throws
        /// KeyNotFoundException.
        /// </summary>
        public List<KDealData> GetGoodsKDealByGoodsID(int goodsid, EKDealData type)
        {
            return goodsInfoDic[goodsid].GetKDeal(type);
        }

        /// <summary>
        /// Returns null when the dzp has no index mapping, and also when the mapped goods id is not
        /// in goodsInfoDic (TryGetValue leaves go null).
        /// </summary>
        public GoodsInfo GetIndexGoodsInfoByDzp(int dzp)
        {
            GoodsInfo go = null;
            if (dzpIndexInfoDic.ContainsKey(dzp))
            {
                goodsInfoDic.TryGetValue(dzpIndexInfoDic[dzp], out go);
            }
            else
            {
                return null;
            }
            return go;
        }

        /// <summary>
        /// Only recentprice and topdown on these two objects are changed, by UpdateShangStockInfo
        /// and UpdateShenStockInfo; the other fields stay at their defaults.
        /// </summary>
        public GoodsMarketInfo ShangStockInfo { get { return _shangStockInfo; } }
        public GoodsMarketInfo ShenStockInfo { get { return _shenStockInfo; } }

        public int FullGuanggaoTime
        {
            get { return fullGaunggaoTime; }
        }

        public string FullGuanggaoUrl
        {
            get { return fullGuanggaoUrl; }
        }

        private EActivity _indexSmallAdv = new EActivity();
        private EActivity _selfSmallAdv = new EActivity();
        public EActivity IndexSmallAdv
        {
            get
            {
                return _indexSmallAdv;
            }
        }
        public EActivity SelfSmallAdv
        {
            get
            {
                return _selfSmallAdv;
            }
        }

        /// <summary>
        /// Throws for a dzp that UpdateDzpMarketIndex has not mapped; GetIndexGoodsInfoByDzp is the
        /// checked alternative.
        /// </summary>
        public int GetIndexGoodsId(int dzp)
        {
            return dzpIndexInfoDic[dzp];
        }

        /// <summary>
        /// Returns null rather than throwing for an unknown goods id.
        /// </summary>
        public GoodsInfo GetGoodsInfoByGoodsID(int goodsid)
        {
            return goodsInfoDic.ContainsKey(goodsid) ? goodsInfoDic[goodsid] : null;
        }

        /// <summary>
        /// Cannot miss, because the constructor adds every EMessage value.
        /// </summary>
        public float GetMsgTime(EMessage em)
        {
            return _msgTimeDic[em];
        }

        /// <summary>
        /// Same lazy pattern as the other ranking getters: an unknown tag gets an empty list stored
        /// and returned.
        /// </summary>
        public List<ThreeDayTopdown> GetThreeDayTopOrDownRankList(int tag)
        {
            if (!_threeDayTopOrDownRankList.ContainsKey(tag))
            {
                _threeDayTopOrDownRankList.Add(tag, new List<ThreeDayTopdown>());
            }
            return _threeDayTopOrDownRankList[tag];
        }
        public List<ChangeRate> ChangeRateList(int tag)
        {
            if (!_changeRateList.ContainsKey(tag))
            {
                _changeRateList.Add(tag, new List<ChangeRate>());
            }
            return _changeRateList[tag];
        }
        public List<FiveMinTopDown> FiveMinTopDownList(int tag)
        {
            if (!_fiveMinTopDownList.ContainsKey(tag))
            {
                _fiveMinTopDownList.Add(tag, new List<FiveMinTopDown>());
            }
            return _fiveMinTopDownList[tag];
        }

        public List<HotRateInfo> HotRateList(int tag)
        {
            if (!_hotRateList.ContainsKey(tag))
            {
                _hotRateList.Add(tag, new List<HotRateInfo>());
            }
            return _hotRateList[tag];
        }

        public List<SwingRateInfo> SwingRateList(int tag)
        {
            if (!_swingRateList.ContainsKey(tag))
            {
                _swingRateList.Add(tag, new List<SwingRateInfo>());
            }
            return _swingRateList[tag];
        }

        public List<StrikeRateInfo> StrikeRateList(int tag)
        {
            if (!_strikeRateList.ContainsKey(tag))
            {
                _strikeRateList.Add(tag, new List<StrikeRateInfo>());
            }
            return _strikeRateList[tag];
        }


        /// <summary>
        /// Two-level ranking cache: rank-type string, then dzp id, then the list. UpdateRanking
        /// writes it, InitData restores three rank types into dzp 0, and GetRankList reads it.
        /// </summary>
        private Dictionary<string, Dictionary<int, List<ERankInfo>>> _rankDic = new Dictionary<string, Dictionary<int, List<ERankInfo>>>();

        public List<ERankInfo> GetRankList(string type, int tag)
        {
            return getRankList(type, tag);
        }

        /// <summary>
        /// Creates any missing level on the way down, so the final lookup cannot miss and the list
        /// returned is the stored one.
        /// </summary>
        private List<ERankInfo> getRankList(string type, int tag)
        {
            if (!_rankDic.ContainsKey(type))
            {
                _rankDic.Add(type, new Dictionary<int, List<ERankInfo>>());
            }
            Dictionary<int, List<ERankInfo>> dz2cj = _rankDic[type];
            if (!dz2cj.ContainsKey(tag))
            {
                dz2cj.Add(tag, new List<ERankInfo>());
            }
            return _rankDic[type][tag];
        }

        public List<EActivity> ActivityInfo
        {
            get { return _activityList; }
        }

        public List<EActivity> SpecialActivityInfo
        {
            get { return _specialActivityList; }
        }

        

        public EActivity ActivitySingle
        {
            get { return _activitySingle; }
        }

        public EActivity StartActivityInfo
        {
            get { return _startActivity; }
        }

        public List<GoodsMarketInfo> ShouyeHangqing
        {
            get { return _shouyeHangqing; }
        }
        /// <summary>
        /// Defaults to 240 and is overwritten with msg.Num on every minute-data update for a known
        /// goods.
        /// </summary>
        private int num = 240;
        public int Num {
            get { return num; }
        }


        private List<MoneyMoveFiveInfo> _moneyMoveFiveList = new List<MoneyMoveFiveInfo>();
        public List<MoneyMoveFiveInfo> MoneyMovefiveList {
            get { return _moneyMoveFiveList; }
        }

        private List<EArticleItem> _myNewsList = new List<EArticleItem>();
        public List<EArticleItem> MyNewsList
        {
            get { return _myNewsList; }
        }

        /// <summary>
        /// Feeds the goods into both goods indexes before broadcasting, so handlers of
        /// OnGoodsInfoChange can read the new values.
        /// </summary>
        public void UpdateDzpGoodsMarketInfo(PK_SC_GetAllDzpGoodsMarketInfo msg)
        {
            UpdateGoodsMarketInfo(msg.goods);
            Messenger.Broadcast("OnGoodsInfoChange");
        }

        /// <summary>
        /// Records or overwrites the dzp-to-index-goods mapping first; if several goods share a
        /// dzpid, the last one in the message wins.
        /// </summary>
        public void UpdateDzpMarketIndex(PK_SC_GetAllMarketIndexGoods msg)
        {
            for (int i = 0; i < msg.goods.Count; i++)
            {
                GoodsMarketInfo item = msg.goods[i];
                if (dzpIndexInfoDic.ContainsKey(item.dzpid))
                {
                    dzpIndexInfoDic[item.dzpid] = item.goodsId;
                }
                else
                {
                    dzpIndexInfoDic.Add(item.dzpid, item.goodsId);
                }
            }
            // Runs after the mapping loop, so when OnIndexGoodsInfoChange fires both the mapping
            // and the GoodsInfo exist for each goods in the message.
            UpdateGoodsMarketInfo(msg.goods);
            Messenger.Broadcast("OnIndexGoodsInfoChange");
        }

        public void UpdateMovementCapital(PK_SC_GetMovementCapital msg)
        {
            // Replaces the list reference with the message's own list rather than copying it.
            _moneyMoveFiveList = msg.infoList;
            Messenger.Broadcast("OnUpdateMovementCapital");
        }

        public void UpdateMyNewsListInfo(PK_SC_GetMyNewsList msg)
        {
            _myNewsList = msg.infoList;
            Messenger.Broadcast("UpdateMyNewsPanel");
        }

        /// <summary>
        /// Keeps only the first element of infoList; an empty list leaves the old value in place
        /// and broadcasts nothing.
        /// </summary>
        public void UpdateMarketMentCapital(PK_SC_GetMarketMentCapital msg)
        {
            if (msg.infoList.Count > 0)
            {
                _marketCapitalInfo = msg.infoList[0];
                Messenger.Broadcast("OnUpdateObjectMarketMentCapital");
            }
        }

        /// <summary>
        /// A null resp means no advert: the time falls back to 5, fullGuanggaoUrl keeps its
        /// previous value, and a different event is raised than in the non-null case.
        /// </summary>
        public void UpdateFullGuanggao(PK_SC_FullGuanggaoImage msg)
        {
            if (msg.resp == null)
            {
                fullGaunggaoTime = 5;
                Messenger.Broadcast("OnUpdateFullGGInfo");
            }
            else
            {
                fullGaunggaoTime = msg.time;
                fullGuanggaoUrl = msg.resp.photo;
                Messenger<EActivity>.Broadcast("OnUpdateFullGaunggaoInfo", msg.resp);
            }
        }


        /// <summary>
        /// Data for a goods not yet in goodsInfoDic is dropped with no broadcast, so market info
        /// must have arrived through one of the goods updates first.
        /// </summary>
        public void UpdateMinDealData(PK_SC_GetMarketMinData msg)
        {
            if (goodsInfoDic.ContainsKey(msg.Goodsid))
            {
                num = msg.Num;
                goodsInfoDic[msg.Goodsid].AddMinDeal(msg.MinType, msg);
                Messenger<int, EMinDataType>.Broadcast("OnGoodsMinDealUpdate", msg.Goodsid, msg.MinType);
            }
        }

        /// <summary>
        /// The event name is chosen from the first record's dataType; an empty list, a null first
        /// record or any other type stores the data but broadcasts nothing.
        /// </summary>
        public void UpdateKDealData(PK_SC_GetMarketKData msg)
        {
            if (goodsInfoDic.ContainsKey(msg.Goodsid))
            {
                goodsInfoDic[msg.Goodsid].AddKDeal(msg.Datas);
                // Assumes the whole batch shares the first record's type.
                if (msg.Datas.Count > 0 && msg.Datas[0] != null)
                {
                    switch (msg.Datas[0].dataType)
                    {
                        case EKDealData.Daily:
                            Messenger<int>.Broadcast("OnGoodsKDealDataUpdate", msg.Goodsid);
                            break;
                        case EKDealData.Week:
                            Messenger<int>.Broadcast("OnGoodsKWeekDealDataUpdate", msg.Goodsid);
                            break;
                        case EKDealData.Month:
                            Messenger<int>.Broadcast("OnGoodsKMonthDealDataUpdate", msg.Goodsid);
                            break;
                    }
                }
            }
        }



        private List<DallanorActivity> _dallanorActivity = new List<DallanorActivity>();
        /// <summary>
        /// Replaces the list, then raises two events; the second carries msg.title.
        /// </summary>
        public void UpdateDallanorActivity(PK_SC_GetDallanorActivity msg)
        {
            _dallanorActivity = msg.list;
            Messenger.Broadcast("UpdateMyEpinahongActivity");
            Messenger<string>.Broadcast("UpdateMyEpinahongActivityTitle", msg.title);
        }


        private List<StubSprite> _stubSpriteList = new List<StubSprite>();
        public void UpdateStubSpriteInfo(PK_SC_GetStubSpriteInfo msg)
        {
            _stubSpriteList = msg.stubSpriteList;
            Messenger.Broadcast("OnUpdateStubSpriteMessage");
        }


        private List<GoodsMarketInfo> _shouyeHangqing = new List<GoodsMarketInfo>();

        public void UpdateShouyeHangqing(PK_SC_HangqingIndex msg)
        {
            _shouyeHangqing = msg.infoList;
            Messenger.Broadcast("OnUpdateShouyeHangqing");
        }

        public void UpdateSelfOptionData(PK_SC_OptionalGoodsListMessage msg)
        {
            UpdateGoodsMarketInfo(msg.goods);
        }

        /// <summary>
        /// Sorts the new-goods message into phase lists by comparing each phase's begin and end
        /// timestamps with the current time. A phase whose begin or end is 0 or less is skipped for
        /// that goods.
        /// </summary>
        public void UpdateNewGoodsInfo(PK_SC_NewGoodsInfoMessage msg)
        {
            // All six lists are cleared first, so a goods that drops out of the message also
            // disappears from every list.
            _readyNewGoodsInfo.Clear();
            _ingNewGoodsInfo.Clear();
            _doneNewGoodsInfo.Clear();
            _ingAppointmentInfo.Clear();
            _readyAppointmentInfo.Clear();
            _ingDepositInfo.Clear();
            // One timestamp is taken for the whole pass, so every goods is judged against the same
            // moment.
            DateTime myDate = DateTime.Now;
            for (int i = 0; i < msg.goods.Count; i++)
            {
                var info = msg.goods[i];
                #region 申购日期
                // Appointment phase: begin comparing greater than now puts the goods in the ready
                // list; now at or past begin with end at or past now (both comparisons at least 0)
                // puts it in the in-progress list. Neither check stops the goods from reaching the
                // later sections.
                if (info.appointmentbegin > 0 && info.appointmentend > 0)
                {
                    var appbegindate = CommonTools.getDateTime(info.appointmentbegin);
                    var appenddate = CommonTools.getDateTime(info.appointmentend);
                    if (CommonTools.CompareDate(appbegindate, myDate) > 0)
                    {
                        _readyAppointmentInfo.Add(info);
                    }
                    if (CommonTools.CompareDate(myDate, appbegindate) >= 0 && CommonTools.CompareDate(appenddate, myDate) >= 0)
                    {
                        _ingAppointmentInfo.Add(info);
                    }
                }
                #endregion

                #region 托管缴款
                // Deposit phase has only an in-progress list, filled with the same begin/end test
                // as above.
                if (info.trusteeshipbegin > 0 && info.trusteeshipend > 0)
                {
                    var appbegindate = CommonTools.getDateTime(info.trusteeshipbegin);
                    var appenddate = CommonTools.getDateTime(info.trusteeshipend);
                    if (CommonTools.CompareDate(myDate, appbegindate) >= 0 && CommonTools.CompareDate(appenddate, myDate) >= 0)
                    {
                        _ingDepositInfo.Add(info);
                    }
                }
                #endregion

                #region  新股抢购
                // Subscription phase: a match here ends processing of this goods with continue, so
                // a goods still ready or in progress for subscription is never added to the listed
                // list below.
                if (info.applybuydatabegin > 0 && info.applybuydataend > 0)
                {
                    var appbegindate = CommonTools.getDateTime(info.applybuydatabegin);
                    var appenddate = CommonTools.getDateTime(info.applybuydataend);
                    if (CommonTools.CompareDate(appbegindate, myDate) > 0)
                    {
                        _readyNewGoodsInfo.Add(info);
                        continue;
                    }
                    if (CommonTools.CompareDate(myDate, appbegindate) >= 0 && CommonTools.CompareDate(appenddate, myDate) >= 0)
                    {
                        _ingNewGoodsInfo.Add(info);
                        continue;
                    }
                }
                #endregion

                #region 新股上市
                // Reached only when the subscription phase was skipped or has ended; both
                // successrate and listed must be positive.
                if (info.successrate > 0 && info.listed > 0)
                {
                    _doneNewGoodsInfo.Add(info);
                }
                #endregion
            }

            // Every list is sorted ascending by the timestamp that matters for it (begin for ready
            // lists, end for in-progress lists, listed for done), with dzpid breaking ties.
            _readyNewGoodsInfo.Sort((NewGoodsInfo a, NewGoodsInfo b) =>
            {
                if (a.applybuydatabegin == b.applybuydatabegin)
                {
                    return a.dzpid.CompareTo(b.dzpid);
                }
                return a.applybuydatabegin.CompareTo(b.applybuydatabegin);
            });

            _ingNewGoodsInfo.Sort((NewGoodsInfo a, NewGoodsInfo b) =>
            {
                if (a.applybuydataend == b.applybuydataend)
                {
                    return a.dzpid.CompareTo(b.dzpid);
                }
                return a.applybuydataend.CompareTo(b.applybuydataend);
            });

            _doneNewGoodsInfo.Sort((NewGoodsInfo a, NewGoodsInfo b) =>
            {
                if (a.listed == b.listed)
                {
                    return a.dzpid.CompareTo(b.dzpid);
                }
                return a.listed.CompareTo(b.listed);
            });

            _readyAppointmentInfo.Sort((NewGoodsInfo a, NewGoodsInfo b) =>
            {
                if (a.appointmentbegin == b.appointmentbegin)
                {
                    return a.dzpid.CompareTo(b.dzpid);
                }
                return a.appointmentbegin.CompareTo(b.appointmentbegin);
            });

            _ingAppointmentInfo.Sort((NewGoodsInfo a, NewGoodsInfo b) =>
            {
                if (a.appointmentend == b.appointmentend)
                {
                    return a.dzpid.CompareTo(b.dzpid);
                }
                return a.appointmentend.CompareTo(b.appointmentend);
            });

            _ingDepositInfo.Sort((NewGoodsInfo a, NewGoodsInfo b) =>
            {
                if (a.trusteeshipend == b.trusteeshipend)
                {
                    return a.dzpid.CompareTo(b.dzpid);
                }
                return a.trusteeshipend.CompareTo(b.trusteeshipend);
            });

            Messenger.Broadcast("OnBuyNewGoodsInfoUpdate");
        }

        /// <summary>
        /// Stores the message's list for its dzp, then pushes each entry's info into the goods
        /// indexes so the goods detail stays in step with the ranking.
        /// </summary>
        public void UpdateChangeRateRanking(PK_SC_ChangeRateRanking msg)
        {
            if (_changeRateList.ContainsKey(msg.dzpid))
            {
                _changeRateList[msg.dzpid] = msg.list;
            }
            else
            {
                _changeRateList.Add(msg.dzpid, msg.list);
            }

            // Assumes every entry carries a non-null info; UpdateGoodsMarketInfo reads info.dzpid
            // directly.
            List<GoodsMarketInfo> goods = new List<GoodsMarketInfo>();
            foreach (var item in msg.list)
            {
                goods.Add(item.info);
            }
            UpdateGoodsMarketInfo(goods);

            Messenger.Broadcast("OnChangerateRankIngUpdate");
        }

        /// <summary>
        /// Same store-then-refresh-goods pattern as UpdateChangeRateRanking; the broadcast name is
        /// FiveMinTopDown.
        /// </summary>
        public void UpdateFiveMinTopDown(PK_SC_FiveMinTopDown msg)
        {
            if (_fiveMinTopDownList.ContainsKey(msg.dzpid))
            {
                _fiveMinTopDownList[msg.dzpid] = msg.list;
            }
            else
            {
                _fiveMinTopDownList.Add(msg.dzpid, msg.list);
            }

            List<GoodsMarketInfo> goods = new List<GoodsMarketInfo>();
            foreach (var item in msg.list)
            {
                goods.Add(item.info);
            }
            UpdateGoodsMarketInfo(goods);

            Messenger.Broadcast("FiveMinTopDown");
        }

        /// <summary>
        /// Same pattern for swing ranking.
        /// </summary>
        public void UpdateSwingRanking(PK_SC_SwingRanking msg)
        {
            if (_swingRateList.ContainsKey(msg.dzpid))
            {
                _swingRateList[msg.dzpid] = msg.list;
            }
            else
            {
                _swingRateList.Add(msg.dzpid, msg.list);
            }

            List<GoodsMarketInfo> goods = new List<GoodsMarketInfo>();
            foreach (var item in msg.list)
            {
                goods.Add(item.info);
            }
            UpdateGoodsMarketInfo(goods);

            Messenger.Broadcast("OnSwingRateRankIngUpdate");
        }

        /// <summary>
        /// Same pattern for strike ranking.
        /// </summary>
        public void UpdateStrikeRanking(PK_SC_StrikeRanking msg)
        {
            if (_strikeRateList.ContainsKey(msg.dzpid))
            {
                _strikeRateList[msg.dzpid] = msg.list;
            }
            else
            {
                _strikeRateList.Add(msg.dzpid, msg.list);
            }

            List<GoodsMarketInfo> goods = new List<GoodsMarketInfo>();
            foreach (var item in msg.list)
            {
                goods.Add(item.info);
            }
            UpdateGoodsMarketInfo(goods);

            Messenger.Broadcast("OnStrikeRateRankIngUpdate");
        }

        /// <summary>
        /// Each non-empty list in the message is stored under its own rank-type key for msg.dzpid,
        /// and an event is raised with that key as argument. An empty list leaves the cached
        /// ranking for that key unchanged.
        /// </summary>
        public void UpdateRanking(PK_SC_RankingList msg)
        {
            if (msg.newToplist.Count > 0)
            {
                // getRankList makes sure both dictionary levels exist, so the _rankDic indexer
                // inside the loop cannot miss.
                List<ERankInfo> list = getRankList("实时涨幅排行", msg.dzpid);
                list.Clear();
                // Every pass writes the same entry, so afterwards the key maps to the message's
                // own list object; the list cleared just above is replaced, not refilled.
                for (int i = 0; i < msg.newToplist.Count; i++)
                {
                    Dictionary<int, List<ERankInfo>> dz2rm = _rankDic["实时涨幅排行"];
                    if (dz2rm.ContainsKey(msg.dzpid))
                    {
                        dz2rm[msg.dzpid] = msg.newToplist;
                    }
                    else
                    {
                        dz2rm.Add(msg.dzpid, msg.newToplist);
                    }
                }
                // Several rank types share event names (FiveMinTopDown, OnDownRankIngUpdate, and
                // others); handlers tell them apart by the string argument.
                Messenger<string>.Broadcast("FiveMinTopDown", "实时涨幅排行");
            }

            if (msg.fiveToplist.Count > 0)
            {
                List<ERankInfo> list = getRankList("五分钟涨幅排行", msg.dzpid);
                list.Clear();
                for (int i = 0; i < msg.fiveToplist.Count; i++)
                {
                    Dictionary<int, List<ERankInfo>> dz2rm = _rankDic["五分钟涨幅排行"];
                    if (dz2rm.ContainsKey(msg.dzpid))
                    {
                        dz2rm[msg.dzpid] = msg.fiveToplist;
                    }
                    else
                    {
                        dz2rm.Add(msg.dzpid, msg.fiveToplist);
                    }
                }
                Messenger<string>.Broadcast("FiveMinTopDown", "五分钟涨幅排行");
            }

            if (msg.newDownlist.Count > 0)
            {
                List<ERankInfo> list = getRankList("实时跌幅排行", msg.dzpid);
                list.Clear();
                for (int i = 0; i < msg.newDownlist.Count; i++)
                {
                    Dictionary<int, List<ERankInfo>> dz2rm = _rankDic["实时跌幅排行"];
                    if (dz2rm.ContainsKey(msg.dzpid))
                    {
                        dz2rm[msg.dzpid] = msg.newDownlist;
                    }
                    else
                    {
                        dz2rm.Add(msg.dzpid, msg.newDownlist);
                    }
                }
                Messenger<string>.Broadcast("OnDownRankIngUpdate", "实时跌幅排行");
            }

            if (msg.fiveDownlist.Count > 0)
            {
                List<ERankInfo> list = getRankList("五分钟跌幅排行", msg.dzpid);
                list.Clear();
                for (int i = 0; i < msg.fiveDownlist.Count; i++)
                {
                    Dictionary<int, List<ERankInfo>> dz2rm = _rankDic["五分钟跌幅排行"];
                    if (dz2rm.ContainsKey(msg.dzpid))
                    {
                        dz2rm[msg.dzpid] = msg.fiveDownlist;
                    }
                    else
                    {
                        dz2rm.Add(msg.dzpid, msg.fiveDownlist);
                    }
                }
                Messenger<string>.Broadcast("OnDownRankIngUpdate", "五分钟跌幅排行");
                

            }

            // Volume ranking is announced under OnStrikeRateRankIngUpdate, the same event the
            // turnover ranking uses.
            if (msg.Volumelist.Count > 0)
            {
                List<ERankInfo> list = getRankList("成交量排行", msg.dzpid);
                list.Clear();
                for (int i = 0; i < msg.Volumelist.Count; i++)
                {
                    Dictionary<int, List<ERankInfo>> dz2rm = _rankDic["成交量排行"];
                    if (dz2rm.ContainsKey(msg.dzpid))
                    {
                        dz2rm[msg.dzpid] = msg.Volumelist;
                    }
                    else
                    {
                        dz2rm.Add(msg.dzpid, msg.Volumelist);
                    }
                }
                Messenger<string>.Broadcast("OnStrikeRateRankIngUpdate", "成交量排行");
            }

            if (msg.turnoverlist.Count > 0)
            {
                List<ERankInfo> list = getRankList("成交额排行", msg.dzpid);
                list.Clear();
                for (int i = 0; i < msg.turnoverlist.Count; i++)
                {
                    Dictionary<int, List<ERankInfo>> dz2rm = _rankDic["成交额排行"];
                    if (dz2rm.ContainsKey(msg.dzpid))
                    {
                        dz2rm[msg.dzpid] = msg.turnoverlist;
                    }
                    else
                    {
                        dz2rm.Add(msg.dzpid, msg.turnoverlist);
                    }
                }
                // Re-reads the entry just stored and saves it as JSON under INDEXCHENGJIAORANK;
                // InitData loads it back into dzp 0 at start-up.
                List<ERankInfo> cjerank = new List<ERankInfo>();
                cjerank = getRankList("成交额排行", msg.dzpid);
                String str = JsonMapper.ToJson(cjerank);
                LocalCacheManager.SaveLocalInfo("INDEXCHENGJIAORANK", str, false);
                // Two events: one for the ranking view and one for the index page.
                Messenger<string>.Broadcast("OnStrikeRateRankIngUpdate", "成交额排行");
                Messenger<string>.Broadcast("OnIndexStrikeRateRankIngUpdate", "成交额排行");

            }

            // Today-visit ranking is persisted under INDEXFANGWENRANK, for the same start-up
            // restore as the turnover ranking.
            if (msg.tofayFangwenlist.Count > 0)
            {
                List<ERankInfo> list = getRankList("今日访问排行", msg.dzpid);
                list.Clear();
                for (int i = 0; i < msg.tofayFangwenlist.Count; i++)
                {
                    Dictionary<int, List<ERankInfo>> dz2rm = _rankDic["今日访问排行"];
                    if (dz2rm.ContainsKey(msg.dzpid))
                    {
                        dz2rm[msg.dzpid] = msg.tofayFangwenlist;
                    }
                    else
                    {
                        dz2rm.Add(msg.dzpid, msg.tofayFangwenlist);
                    }
                }
                List<ERankInfo> fangwenrank = new List<ERankInfo>();
                fangwenrank = getRankList("今日访问排行", msg.dzpid);
                String str = JsonMapper.ToJson(fangwenrank);
                LocalCacheManager.SaveLocalInfo("INDEXFANGWENRANK", str, false);
                Messenger<string>.Broadcast("OnFangwenRankIngUpdate", "今日访问排行");
                Messenger<string>.Broadcast("OnIndexFangwenRankIngUpdate", "今日访问排行");

            }

            if (msg.weekFangwenlist.Count > 0)
            {
                List<ERankInfo> list = getRankList("周访问排行", msg.dzpid);
                list.Clear();
                for (int i = 0; i < msg.weekFangwenlist.Count; i++)
                {
                    Dictionary<int, List<ERankInfo>> dz2rm = _rankDic["周访问排行"];
                    if (dz2rm.ContainsKey(msg.dzpid))
                    {
                        dz2rm[msg.dzpid] = msg.weekFangwenlist;
                    }
                    else
                    {
                        dz2rm.Add(msg.dzpid, msg.weekFangwenlist);
                    }
                }
                Messenger<string>.Broadcast("OnFangwenRankIngUpdate", "周访问排行");
            }

            // Weekly discussion ranking is persisted under INDEXTAOLUNRANK.
            if (msg.weekTaolunlist.Count > 0)
            {
                List<ERankInfo> list = getRankList("周讨论排行", msg.dzpid);
                list.Clear();
                for (int i = 0; i < msg.weekTaolunlist.Count; i++)
                {
                    Dictionary<int, List<ERankInfo>> dz2rm = _rankDic["周讨论排行"];
                    if (dz2rm.ContainsKey(msg.dzpid))
                    {
                        dz2rm[msg.dzpid] = msg.weekTaolunlist;
                    }
                    else
                    {
                        dz2rm.Add(msg.dzpid, msg.weekTaolunlist);
                    }
                }

                List<ERankInfo> taolunrank = new List<ERankInfo>();
                taolunrank = getRankList("周讨论排行", msg.dzpid);
                String str = JsonMapper.ToJson(taolunrank);
                LocalCacheManager.SaveLocalInfo("INDEXTAOLUNRANK", str, false);
                Messenger<string>.Broadcast("OnTaolunRankIngUpdate", "周讨论排行");
                Messenger<string>.Broadcast("OnIndexTaolunRankIngUpdate", "周讨论排行");

            }

            if (msg.hotTaolunlist.Count > 0)
            {
                List<ERankInfo> list = getRankList("热门讨论排行", msg.dzpid);
                list.Clear();
                for (int i = 0; i < msg.hotTaolunlist.Count; i++)
                {
                    Dictionary<int, List<ERankInfo>> dz2rm = _rankDic["热门讨论排行"];
                    if (dz2rm.ContainsKey(msg.dzpid))
                    {
                        dz2rm[msg.dzpid] = msg.hotTaolunlist;
                    }
                    else
                    {
                        dz2rm.Add(msg.dzpid, msg.hotTaolunlist);
                    }
                }
                Messenger<string>.Broadcast("OnTaolunRankIngUpdate", "热门讨论排行");
            }

            // The two turnover-rate rankings share OnChangerateRankIngUpdate with the string key
            // as argument, and neither is persisted.
            if (msg.todayChangelist.Count > 0)
            {
                List<ERankInfo> list = getRankList("今日换手率排行", msg.dzpid);
                list.Clear();
                for (int i = 0; i < msg.todayChangelist.Count; i++)
                {
                    Dictionary<int, List<ERankInfo>> dz2rm = _rankDic["今日换手率排行"];
                    if (dz2rm.ContainsKey(msg.dzpid))
                    {
                        dz2rm[msg.dzpid] = msg.todayChangelist;
                    }
                    else
                    {
                        dz2rm.Add(msg.dzpid, msg.todayChangelist);
                    }
                }
                Messenger<string>.Broadcast("OnChangerateRankIngUpdate", "今日换手率排行");
            }
            if (msg.weekChangelist.Count > 0)
            {
                List<ERankInfo> list = getRankList("周换手率排行", msg.dzpid);
                list.Clear();
                for (int i = 0; i < msg.weekChangelist.Count; i++)
                {
                    Dictionary<int, List<ERankInfo>> dz2rm = _rankDic["周换手率排行"];
                    if (dz2rm.ContainsKey(msg.dzpid))
                    {
                        dz2rm[msg.dzpid] = msg.weekChangelist;
                    }
                    else
                    {
                        dz2rm.Add(msg.dzpid, msg.weekChangelist);
                    }
                }
                Messenger<string>.Broadcast("OnChangerateRankIngUpdate", "周换手率排行");
            }
        }



        private int _largeSingleBuy;
        private int _largeSingleSell;
        private float _yprice;
        /// <summary>
        /// Attaches the three-level info only to a goods already in goodsInfoDic; otherwise it is
        /// dropped with no broadcast.
        /// </summary>
        public void UpdateThreeLevelInfo(PK_SC_ThreeLevelInfo msg)
        {
            if (goodsInfoDic.ContainsKey(msg.ThreeLevelInfo.goodsId))
            {
                goodsInfoDic[msg.ThreeLevelInfo.goodsId].ThreeLevelInfo = msg.ThreeLevelInfo;
                Messenger<int>.Broadcast("OnDealLevelChange", msg.ThreeLevelInfo.goodsId);
            }
        }


        /// <summary>
        /// _detaildataList is the accumulated, de-duplicated detail list for the current goods;
        /// _detaildataNewList is the last page exactly as received, used as the paging cursor by
        /// SendGetMoreDetailDataList.
        /// </summary>
        private List<DetailDataInfo> _detaildataList = new List<DetailDataInfo>();
        private List<DetailDataInfo> _detaildataNewList = new List<DetailDataInfo>();
        /// <summary>
        /// Merges a page of detail records into the running list. It starts a new list when the
        /// goods changes, and hands that list and the hasMore flag to the goods.
        /// </summary>
        public void UpdateDetailDataInfo(PK_SC_DetailDataInfo msg)
        {
            if (msg.detailDataInfo.Count != 0)
            {
                // A page for a different goods than the last one starts a new list, so records
                // from two goods are never mixed.
                if (goodsId != msg.detailDataInfo[0].goodsId)
                {
                    _detaildataList = new List<DetailDataInfo>();
                }
                // Updated even when the goods is not in goodsInfoDic, so the broadcast below
                // always names the goods of this page.
                goodsId = msg.detailDataInfo[0].goodsId;
                if (goodsInfoDic.ContainsKey(msg.detailDataInfo[0].goodsId))
                {
                    _detaildataNewList = msg.detailDataInfo;
                    // Adds each record whose id is not already present. For example, a held list
                    // with ids 5 and 4 and a page with 4 and 3 ends as 5, 4, 3. The check is a
                    // linear scan per record.
                    foreach (var item in msg.detailDataInfo)
                    {
                        bool tag = true;
                        foreach (var item2 in _detaildataList)
                        {
                            if (item2.id == item.id)
                            {
                                tag = false;
                                break;
                            }
                        }
                        if (tag)
                        {
                            _detaildataList.Add(item);
                        }
                    }
                    // The goods keeps a reference to _detaildataList itself, so later merges for
                    // the same goods show up on it without reassignment.
                    goodsInfoDic[msg.detailDataInfo[0].goodsId]._detailDataInfo = _detaildataList;
                    goodsInfoDic[msg.detailDataInfo[0].goodsId].HasMore = msg.hasMore;
                }
            }
            else
            {
                // Empty page: clears the detail list of the last goods. After an earlier non-empty
                // page for that goods, this is the same object as _detaildataList.
                if (goodsInfoDic.ContainsKey(goodsId))
                {
                    goodsInfoDic[goodsId]._detailDataInfo.Clear();
                }
            }

            // Broadcast in every case, including an empty page and a goods missing from
            // goodsInfoDic.
            Messenger<int>.Broadcast("OnDetailDataChange", goodsId);
        }



        /// <summary>
        /// Routes a small advert by smallType. Index and Self adverts are stored for the getters;
        /// the other types are only broadcast with the activity attached.
        /// </summary>
        public void UpdateSmallAdvInfo(PK_SC_UpdateSmallAdvInfo msg)
        {
            if (msg.activity.smallType == ESmallAdvType.Dongtai)
            {
                // IsDongtai is set on the incoming object only when the image differs from the
                // last one seen. NewGG starts null, so the first advert with a non-null bigphoto
                // is flagged.
                if (NewGG != msg.activity.bigphoto)
                {
                    msg.activity.IsDongtai = true;
                }
                NewGG = msg.activity.bigphoto;
                Messenger<EActivity>.Broadcast("OnUpdateDongtaiGG", msg.activity);
            }
            else if (msg.activity.smallType == ESmallAdvType.MyActivity)
            {
                Messenger<EActivity>.Broadcast("OnUpdateMyActivity", msg.activity);
            }
            else if (msg.activity.smallType == ESmallAdvType.Index)
            {
                _indexSmallAdv = msg.activity;
                Messenger.Broadcast("OnUpdateIndexSmallAdvMessage");
            }
            else if (msg.activity.smallType == ESmallAdvType.Self)
            {
                _selfSmallAdv = msg.activity;
                Messenger.Broadcast("OnUpdateSelfSmallAdvMessage");
            }
            else if (msg.activity.smallType == ESmallAdvType.MyCoin)
            {
                Messenger<EActivity>.Broadcast("UpdateHBGuangGao", msg.activity);
            }
        }

        private List<EPricePionts> _pricePiontsList = new List<EPricePionts>();
        private float _maxValueOfPricePionts;
        /// <summary>
        /// Stores the message's list sorted by price, highest first, and records the largest
        /// percent for scaling.
        /// </summary>
        public void UpdatePricePiontsInfo(PK_SC_GetPricePiontsInfo msg)
        {
            _pricePiontsList = msg.pricePiontsList;
            // Sorts the message's own list in place, since _pricePiontsList is the same reference.
            _pricePiontsList.Sort((EPricePionts o1, EPricePionts o2) =>
            {
                return o2.price.CompareTo(o1.price);
            });

            // Collects the percents into a separate list and sorts that ascending, so the last
            // element is the maximum; for percents 0.2, 0.5 and 0.1 the result is 0.5.
            List<float> fpercennt = new List<float>();
            for (int i = 0; i < _pricePiontsList.Count; i++)
            {
                fpercennt.Add(_pricePiontsList[i].percent);
            }
            fpercennt.Sort();
            // Guards the empty case; the previous maximum then stays.
            if (fpercennt.Count > 0)
            {
                _maxValueOfPricePionts = fpercennt[fpercennt.Count - 1];
            }
            Messenger.Broadcast("OnUpdatePricePiontsMessage");
        }


        private List<ELargeSingle> _largeSingleList = new List<ELargeSingle>();
        private ElargeSingleInfo _largeSingleInfo = new ElargeSingleInfo();

        /// <summary>
        /// Replaces every large-single field from the one message before a single broadcast, so
        /// readers never see a mix of old and new values.
        /// </summary>
        public void UpdateLargeSingleInfo(PK_SC_GetLargeSingle msg)
        {
            _largeSingleBuy = msg.buy;
            _largeSingleSell = msg.sell;
            _yprice = msg.yescloseprice;
            _largeSingleList = msg.list; 
            _largeSingleInfo = msg.largesingleinfo;
            Messenger.Broadcast("OnUpdatelargeSingleMessage");
        }

        private List<IndexQuizInfo> _indexQuiz = new List<IndexQuizInfo>();
        /// <summary>
        /// Rebuilds the quiz list from the message, keeping the first item for each id, then
        /// persists it under INDEXQUIZ for InitData.
        /// </summary>
        public void UpdateIndexQuiz(PK_SC_GetIndexQuizInfo msg)
        {
            _indexQuiz.Clear();
            // Linear duplicate check against items already added from this same message, since the
            // list was just cleared.
            foreach (IndexQuizInfo item in msg.list)
            {
                bool tag = true;
                foreach (var item2 in _indexQuiz)
                {
                    if (item2.id == item.id)
                    {
                        tag = false;
                        break;
                    }
                }
                if (tag)
                {
                    _indexQuiz.Add(item);
                }
            }
            List<IndexQuizInfo> tempList = new List<IndexQuizInfo>();
            // tempList ends up as the same object as _indexQuiz, so the JSON below is the
            // de-duplicated list.
            tempList = _indexQuiz;
            Messenger.Broadcast("UpdateIndexQuizInfo");
            String str = JsonMapper.ToJson(tempList);
            LocalCacheManager.SaveLocalInfo("INDEXQUIZ", str, false);
        }
        
        private List<EActivity> _activityList = new List<EActivity>();
        private List<EActivity> _specialActivityList = new List<EActivity>();
        private EActivity _activitySingle = new EActivity();
        private EActivity _startActivity = new EActivity();

        /// <summary>
        /// Rebuilds both activity lists from the message. Fullscreen items are pulled out into
        /// _startActivity, and the last one in msg.list wins.
        /// </summary>
        public void UpdateActivityInfo(PK_SC_UpdateActivityInfo msg)
        {
            _activityList.Clear();
            _specialActivityList.Clear();
            _activitySingle = msg.activitysingle;
            isResferce = msg.isResferce;
            foreach (EActivity item in msg.list)
            {
                // If no item is Fullscreen, _startActivity keeps the value from an earlier
                // response.
                if (item.type == EActivityType.Fullscreen)
                {
                    _startActivity = item;
                }
                else
                {
                    _activityList.Add(item);
                }
            }
            // Fullscreen items in specialList are dropped outright and do not replace
            // _startActivity.
            foreach (var item in msg.specialList)
            {
                if (item.type != EActivityType.Fullscreen)
                {
                    _specialActivityList.Add(item);
                }
            }
            Messenger.Broadcast("OnUpdateActivityInfo");
            Messenger.Broadcast("UpdateSpecialTopicBanner");
        }

        /// <summary>
        /// Restores the quiz list and three index-page rankings from the JSON that UpdateIndexQuiz
        /// and UpdateRanking saved. A missing or empty cached string leaves the matching cache
        /// untouched.
        /// </summary>
        public void InitData()
        {
            String indexquizlocal = LocalCacheManager.GetLocalInfo("INDEXQUIZ", false);
            String indexrankfangwen = LocalCacheManager.GetLocalInfo("INDEXFANGWENRANK", false);
            String indexcranktaolun = LocalCacheManager.GetLocalInfo("INDEXTAOLUNRANK", false);
            String indexcrankchengjiao = LocalCacheManager.GetLocalInfo("INDEXCHENGJIAORANK", false);


            if (!String.IsNullOrEmpty(indexquizlocal))
            {
                List<IndexQuizInfo> list = JsonMapper.ToObject<List<IndexQuizInfo>>(indexquizlocal);
                // Replaces _indexQuiz with the deserialized list; SendGetIndexQuizInfo then uses
                // its last id as the paging cursor.
                _indexQuiz = list;
            }

            if (!String.IsNullOrEmpty(indexrankfangwen))
            {
                // Cached rankings always go into dzp 0, whatever dzp they were saved from.
                List<ERankInfo> jinridangongfangwenrankinfo = getRankList("今日访问排行", 0);
                jinridangongfangwenrankinfo.Clear();

                List<ERankInfo> tempList = JsonMapper.ToObject<List<ERankInfo>>(indexrankfangwen);
                if (tempList != null)
                {
                    for (int i = 0; i < tempList.Count; i++)
                    {
                        ERankInfo item = tempList[i];
                        // getRankList returns the same stored list on each call, so items are
                        // appended to the list cleared above.
                        List<ERankInfo> jinri = getRankList("今日访问排行", 0);
                        jinri.Add(item);

                    }
                }
            }

            if (!String.IsNullOrEmpty(indexcranktaolun))
            {
                List<ERankInfo> benzoutaoluninfo = getRankList("周讨论排行", 0);
                benzoutaoluninfo.Clear();
                List<ERankInfo> tempList = JsonMapper.ToObject<List<ERankInfo>>(indexcranktaolun);
                if (tempList != null)
                {
                    for (int i = 0; i < tempList.Count; i++)
                    {
                        ERankInfo item = tempList[i];
                        List<ERankInfo> benzou = getRankList("周讨论排行", 0);
                        benzou.Add(item);

                    }
                }
            }


            if (!String.IsNullOrEmpty(indexcrankchengjiao))
            {
                List<ERankInfo> chengjiaorank = getRankList("成交额排行", 0);
                chengjiaorank.Clear();

                List<ERankInfo> tempList = JsonMapper.ToObject<List<ERankInfo>>(indexcrankchengjiao);
                if (tempList != null)
                {
                    for (int i = 0; i < tempList.Count; i++)
                    {
                        ERankInfo item = tempList[i];
                        List<ERankInfo> benzouchengjiao = getRankList("成交额排行", 0);
                        benzouchengjiao.Add(item);

                    }
                }
            }


        }
        private GoodsMarketInfo _shangStockInfo = new GoodsMarketInfo();
        private GoodsMarketInfo _shenStockInfo = new GoodsMarketInfo();
        /// <summary>
        /// Parses a comma-separated quote: field 1 becomes recentprice and field 3 becomes topdown.
        /// For example, "x,3100.5,y,1.2,z,w" gives 3100.5 and 1.2.
        /// </summary>
        public void UpdateShangStockInfo(string msg)
        {
            string[] results = msg.Split(',');
            // Fewer than six fields is treated as no data: the method returns with no change and
            // no broadcast.
            if (results.Length < 6)
            {
                return;
            }
            // float.Parse throws FormatException on text that is not a number, and it uses the
            // current culture's decimal separator.
            float now = float.Parse(results[1]);
            float growth = float.Parse(results[3]);
            _shangStockInfo.recentprice = now;
            _shangStockInfo.topdown = growth;
            Messenger.Broadcast("OnStockInfoUpdates");
        }

        /// <summary>
        /// Same parsing as UpdateShangStockInfo, applied to _shenStockInfo; both raise
        /// OnStockInfoUpdates.
        /// </summary>
        public void UpdateShenStockInfo(string msg)
        {
            string[] results = msg.Split(',');
            if (results.Length < 6)
            {
                return;
            }
            float now = float.Parse(results[1]);
            float growth = float.Parse(results[3]);
            _shenStockInfo.recentprice = now;
            _shenStockInfo.topdown = growth;
            Messenger.Broadcast("OnStockInfoUpdates");
        }


        /// <summary>
        /// Central writer for goods market info. Each goods is upserted into its per-dzp dictionary
        /// and into goodsInfoDic; an existing GoodsInfo only gets its Marketinfo replaced, so data
        /// already attached to it is kept.
        /// </summary>
        private void UpdateGoodsMarketInfo(List<GoodsMarketInfo> goods)
        {
            for (int i = 0; i < goods.Count;i++)
            {
                GoodsMarketInfo info = goods[i];

                // Creates the dzp bucket on first sight of a dzp id.
                if (!_dzpgoodsInfoDic.ContainsKey(info.dzpid))
                {
                    _dzpgoodsInfoDic.Add(info.dzpid, new Dictionary<int, GoodsInfo>());
                }
                Dictionary<int, GoodsInfo> _goodsInfoDic = _dzpgoodsInfoDic[info.dzpid];
                if (_goodsInfoDic.ContainsKey(info.goodsId))
                {
                    _goodsInfoDic[info.goodsId].Marketinfo = info;
                }
                else
                {
                    // A new GoodsInfo is built separately for each index, so the per-dzp and
                    // global entries are different objects that point at the same info.
                    GoodsInfo goodsInfo = new GoodsInfo(info.dzpid, info.goodsId);
                    goodsInfo.Marketinfo = info;
                    _goodsInfoDic.Add(info.goodsId, goodsInfo);
                }

                // Updating an existing global entry keeps its minute, K-line and detail data; only
                // a goods seen for the first time starts empty.
                if (goodsInfoDic.ContainsKey(info.goodsId))
                {
                    goodsInfoDic[info.goodsId].Marketinfo = info;
                }
                else
                {
                    GoodsInfo goodsInfo = new GoodsInfo(info.dzpid, info.goodsId);
                    goodsInfo.Marketinfo = info;
                    goodsInfoDic.Add(info.goodsId, goodsInfo);
                }
            }
        }

        /// <summary>
        /// Returns cached minute data when present and asks the server again if it is older than 60
        /// seconds. With no cache it sends a request and returns null, and the data arrives later
        /// through UpdateMinDealData.
        /// </summary>
        public List<MinDeal> GetMinData(int goodsid, EMinDataType type = EMinDataType.Now)
        {
            GoodsInfo goodsInfo;
            if (goodsInfoDic.TryGetValue(goodsid, out goodsInfo) && goodsInfo.GetMinDealList(type) != null)
            {
                // A stale list is still returned, so the caller draws the old data until
                // OnGoodsMinDealUpdate fires.
                if (Time.realtimeSinceStartup - goodsInfo.GetMinDealTime(type) > 60)
                {
                    HttpNetworkManager.Instance.SendGetMarketMinData(goodsid, (int)type);
                }
                return goodsInfo.GetMinDealList(type);
            }
            HttpNetworkManager.Instance.SendGetMarketMinData(goodsid, (int)type);
            return null;
        }

        /// <summary>
        /// Records the request time under MarketKeyIndex so callers can read its age through
        /// GetMsgTime.
        /// </summary>
        public void GetAllDzpMarketInfo(Action action = null)
        {
            HttpNetworkManager.Instance.SendGetAllMarketIndexGoods(action);
            _msgTimeDic[EMessage.MarketKeyIndex] = Time.realtimeSinceStartup;
        }
        public void GetKDaiyData(int goodsid)
        {
            HttpNetworkManager.Instance.SendGetKDealDataRequest(goodsid);
        }

        public void GetKWeekData(int goodsid)
        {
            HttpNetworkManager.Instance.SendGetKWeekDealDataRequest(goodsid);
        }

        public void GetKMonthData(int goodsid)
        {
            HttpNetworkManager.Instance.SendGetKMonthDealDataRequest(goodsid);
        }
        public void SendGetChangerateRankRequest(int dzpid)
        {
            HttpNetworkManager.Instance.SendGetChangerateRankRequest(dzpid);
        }
        public void SendFiveMinTopDownRankInfo(int dzpid)
        {
            HttpNetworkManager.Instance.SendFiveMinTopDownRankInfo(dzpid);
        }
        public void SendSwingRateRank(int dzpid)
        {
            HttpNetworkManager.Instance.SendSwingRateRank(dzpid);
        }

        public void SendStrikeRank(int dzpid)
        {
            HttpNetworkManager.Instance.SendStrikeRank(dzpid);
        }
        public void SendRankList(int dzpid, string type)
        {
            HttpNetworkManager.Instance.SendRankList(dzpid, type);
        }
        /// <summary>
        /// Joins the ids with underscores, so {"101","102"} is sent as "101_102"; an empty array
        /// sends nothing.
        /// </summary>
        public void SendGetGoodsMarketInfo(string[] goodsList)
        {
            if (goodsList.Length > 0)
            {
                HttpNetworkManager.Instance.SendGetGoodsMarketInfoById(string.Join("_", goodsList));
            }
        }
        public void SendGetPricePionts(int id)
        {
            HttpNetworkManager.Instance.SendGetPricePionts(id);
        }
        public void SendGetLargeSingle(int id, int count, Action action = null)
        {
            HttpNetworkManager.Instance.SendGetLargeSingle(id, count, action);
        }

        /// <summary>
        /// Requests three-level data only for a known goods whose dzp config has threeLevel set; in
        /// every other case nothing is sent.
        /// </summary>
        public void SendGetThreeLevelInfo(int goodsid)
        {
            GoodsInfo market = GetGoodsInfoByGoodsID(goodsid);
            if (market != null)
            {
                DzpConfig dc = AppConfig.Instance.GetDzpConfigByDzpId(market.Dzp);
                if (dc != null && dc.threeLevel)
                {
                    HttpNetworkManager.Instance.SendGetDealLevel(goodsid);
                }
            }
        }

        public void SendGetNewQuestionRequest(int num, int id, Action action = null)
        {
            HttpNetworkManager.Instance.SendGetNewQuestionRequest(20, 0, action);
        }

        /// <summary>
        /// Pages from the last cached quiz id, or 0 when none is cached; the second argument is
        /// fixed at 3.
        /// </summary>
        public void SendGetIndexQuizInfo(Action action = null)
        {
            int plid = 0;
            if (_indexQuiz.Count > 0)
            {
                plid = _indexQuiz[_indexQuiz.Count - 1].id;
            }
            HttpNetworkManager.Instance.SendGetIndexQuizInfo(plid, 3, action);
        }

        /// <summary>
        /// Cursor is the qid of the last cached news question; the list is kept sorted newest
        /// first, so that is the oldest one held.
        /// </summary>
        public void SendMoreNewQuestionRequest(int num, Action action = null)
        {
            List<EInterlocutionInfo> tempList = GetQuestionListByType(EQueType.News);
            int id = tempList.Count > 0 ? tempList[tempList.Count - 1].qid : 0;
            HttpNetworkManager.Instance.SendMoreNewQuestionRequest(10, id, action);
        }

        public void SendGetHotQuestionRequest(int num, long time, Action action = null)
        {
            HttpNetworkManager.Instance.SendGetHotQuestionRequest(20, 0, action);
        }

        /// <summary>
        /// Cursor for hot questions is the timeInfo of the oldest cached one, or 0 when none is
        /// held.
        /// </summary>
        public void SendMoreHotQuestionRequest(int num, Action action = null)
        {
            List<EInterlocutionInfo> tempList = GetQuestionListByType(EQueType.Hots);
            long time = tempList.Count > 0 ? tempList[tempList.Count - 1].timeInfo : 0;
            HttpNetworkManager.Instance.SendGetHotQuestionRequest(10, time, action);
        }

        public void SendCollectInterlocution(int qid)
        {
            HttpNetworkManager.Instance.SendCollectInterlocutionRequset(qid);
        }

        public void SendUnCollectInterlocution(int qid)
        {
            HttpNetworkManager.Instance.SendUnCollectInterlocutionRequset(qid);
        }

        public void SendDeleteQuestionRequest(int qid, Action action = null)
        {
            HttpNetworkManager.Instance.SendDeleteQuestionRequest(qid, null);
        }

        public void SendAddCoinRequest(int qid, int num, Action action = null)
        {
            HttpNetworkManager.Instance.SendAddCoinRequest(qid, num, null);
        }

        /// <summary>
        /// Merges a page of news questions. A refresh (upOrDown true) replaces the list and a
        /// load-more appends to it; the result is sorted newest first and the hasMore flag is
        /// stored.
        /// </summary>
        public void UpdateNewQuestionList(PK_SC_NewQuestionList msg)
        {
            // An empty or null page returns at once, so hasMore is not updated and no event fires.
            if (msg.list == null || msg.list.Count == 0)
            {
                return;
            }
            if (msg.upOrDown == true)
            {
                IsInSetUp = true;
            }

            if (!_interlocutionDic.ContainsKey(EQueType.News))
            {
                _interlocutionDic.Add(EQueType.News, new List<EInterlocutionInfo>());
            }

            List<EInterlocutionInfo> tempList = _interlocutionDic[EQueType.News];
            // The list is cleared only on a refresh; the null check on the first element keeps a
            // page led by a null item from wiping the cache.
            if (msg.upOrDown == true && msg.list.Count > 0 && msg.list[0] != null)
            {
                tempList.Clear();
            }
            for (int i = 0; i < msg.list.Count; ++i)
            {
                EInterlocutionInfo newInfo = msg.list[i];
                bool isAdd = true;
                // A question is identified by qid and type together. A match is updated in place
                // through Copy so views holding the old object see the new values.
                for (int j = 0; j < tempList.Count; ++j)
                {
                    if (tempList[j].qid == newInfo.qid && tempList[j].type == newInfo.type)
                    {
                        isAdd = false;
                        tempList[j].Copy(newInfo);
                        break;
                    }
                }
                if (isAdd)
                {
                    tempList.Add(newInfo);
                }
            }
            // Descending by timeInfo, so index 0 is the newest and the last element is the
            // load-more cursor.
            tempList.Sort((EInterlocutionInfo o1, EInterlocutionInfo o2) => { return o2.timeInfo.CompareTo(o1.timeInfo); });
            if (_hasQuesMoreDic.ContainsKey(EQueType.News))
            {
                _hasQuesMoreDic[EQueType.News] = msg.hasmore;
            }
            else
            {
                _hasQuesMoreDic.Add(EQueType.News, msg.hasmore);
            }
            Messenger.Broadcast("OnUpdateNewQuestionList");
            Messenger.Broadcast("UpdateMoveDown");
        }

        /// <summary>
        /// Restores the hot-question list saved by UpdateHotQuestionList; the news list is not
        /// persisted and starts empty.
        /// </summary>
        public void InitQuestionData()
        {
            String local = LocalCacheManager.GetLocalInfo("QUESTION", false);
            if (!String.IsNullOrEmpty(local))
            {
                List<EInterlocutionInfo> list = JsonMapper.ToObject<List<EInterlocutionInfo>>(local);
                _interlocutionDic[EQueType.Hots] = list;
            }
        }

        /// <summary>
        /// Same merge rules as UpdateNewQuestionList for hot questions, and the merged list is also
        /// saved under QUESTION for InitQuestionData.
        /// </summary>
        public void UpdateHotQuestionList(PK_SC_ShouyeHotAnswer msg)
        {
            if (msg.list == null || msg.list.Count == 0)
            {
                return;
            }
            if (msg.upOrDown == true)
            {
                IsInSetUp = true;
            }
            if (!_interlocutionDic.ContainsKey(EQueType.Hots))
            {
                _interlocutionDic.Add(EQueType.Hots, new List<EInterlocutionInfo>());
            }

            List<EInterlocutionInfo> tempList = _interlocutionDic[EQueType.Hots];
            if (msg.upOrDown == true && msg.list.Count > 0 && msg.list[0] != null)
            {
                tempList.Clear();
            }
            for (int i = 0; i < msg.list.Count; ++i)
            {
                EInterlocutionInfo newInfo = msg.list[i];
                bool isAdd = true;
                for (int j = 0; j < tempList.Count; ++j)
                {
                    if (tempList[j].qid == newInfo.qid && tempList[j].type == newInfo.type)
                    {
                        isAdd = false;
                        tempList[j].Copy(newInfo);
                        break;
                    }
                }
                if (isAdd)
                {
                    tempList.Add(newInfo);
                }
            }
            tempList.Sort((EInterlocutionInfo o1, EInterlocutionInfo o2) => { return o2.timeInfo.CompareTo(o1.timeInfo); });

            if (_hasQuesMoreDic.ContainsKey(EQueType.Hots))
            {
                _hasQuesMoreDic[EQueType.Hots] = msg.hasmore;
            }
            else
            {
                _hasQuesMoreDic.Add(EQueType.Hots, msg.hasmore);
            }
            // Saved after sorting, so a restored list is already newest first.
            String local = JsonMapper.ToJson(tempList);
            LocalCacheManager.SaveLocalInfo("QUESTION", local, false);
            Messenger.Broadcast("OnUpdateNewQuestionList");
            Messenger.Broadcast("OnUpdateIndexHotQuestionList");
        }

        /// <summary>
        /// Builds a new flat list on each read, but the items are the cached objects, so changes
        /// made through it reach the cache.
        /// </summary>
        public List<EInterlocutionInfo> AllQuestion
        {
            get
            {
                List<EInterlocutionInfo> list = new List<EInterlocutionInfo>();
                foreach (List<EInterlocutionInfo> item in _interlocutionDic.Values)
                {
                    list.AddRange(item);
                }
                return list;
            }
        }

        /// <summary>
        /// Updates like count and state on every cached question matching type and id, across all
        /// question types, and on MarketManager's current question if it is the same one.
        /// </summary>
        public void UpdateQuestionLikeInfo(PK_SC_UpdateLikeInfo msg)
        {
            foreach (EInterlocutionInfo item in AllQuestion)
            {
                if (item.type == msg.pt && item.qid == msg.id)
                {
                    item.likeNum = msg.num;
                    item.ispoint = msg.isLike;
                }
            }
            // Covers a question shown from MarketManager that may not be in any cached list.
            if (MarketManager.Instance.Interlocution != null)
            {
                if (MarketManager.Instance.Interlocution.type == msg.pt && MarketManager.Instance.Interlocution.qid == msg.id)
                {
                    MarketManager.Instance.Interlocution.likeNum = msg.num;
                    MarketManager.Instance.Interlocution.ispoint = msg.isLike;
                }
            }
            Messenger<EContentType, int>.Broadcast("OnQuestionLikeUpdate", msg.pt, msg.id);
        }

        public void SendGetActivity()
        {
            HttpNetworkManager.Instance.SendGetActivityRequest();
        }

        public void UpdateShangStock()
        {
            HttpNetworkManager.Instance.SendHttpUrl("http://hq.sinajs.cn/list=s_sh000001",UpdateShangStockInfo);
        }

        public void UpdateShenStock()
        {
            HttpNetworkManager.Instance.SendHttpUrl("http://hq.sinajs.cn/list=s_sz399001", UpdateShenStockInfo);
        }

        public void SendGoodsInformation(int goodsid)
        {
            HttpNetworkManager.Instance.SendGetGoodsInformation(goodsid);
        }

        public void SendF10infomarion(int goodsid)
        {
            HttpNetworkManager.Instance.SendGetF10Information(goodsid);
        }
        private Dictionary<int, EF10Info> _f10Info = new Dictionary<int, EF10Info>();
        /// <summary>
        /// Insert or replace keyed by the goods id inside the info object.
        /// </summary>
        public void UpdateF10Information(PK_SC_GetF10Info msg)
        {
            if(!_f10Info.ContainsKey(msg.EF10Info.goodsid))
            {
                _f10Info.Add(msg.EF10Info.goodsid,msg.EF10Info);
            }
            else
            {
                _f10Info[msg.EF10Info.goodsid] = msg.EF10Info;
            }
            Messenger.Broadcast("UpdateGoodsInformation");
        }
        /// <summary>
        /// An unknown goods gets a new empty EF10Info that is not stored, so the caller never sees
        /// null.
        /// </summary>
        public EF10Info GetF10Item(int goodsid)
        {
            if (_f10Info.ContainsKey(goodsid))
                return _f10Info[goodsid];
            else
                return new EF10Info();
        }
    


        /// <summary>
        /// First page of detail data starts from event id 0, 50 records per request.
        /// </summary>
        public void SendGetNewDetailDataList(int goodsid, Action action = null)
        {
            HttpNetworkManager.Instance.SendGetDetailDataInfoRequest(goodsid, 0, 50, action);
        }

        /// <summary>
        /// Pages backward from the oldest record of the last page received.
        /// </summary>
        public void SendGetMoreDetailDataList(int goodsid, Action action = null)
        {

            // Sorts that page in place by time, newest first, so the last element is the oldest.
            _detaildataNewList.Sort((DetailDataInfo o1, DetailDataInfo o2) =>
            {
                return o2.time.CompareTo(o1.time);
            });

            // With no page received yet the cursor is 0, the same as a first-page request.
            int eventid = _detaildataNewList.Count > 0 ? _detaildataNewList[_detaildataNewList.Count - 1].id : 0;
            HttpNetworkManager.Instance.SendGetDetailDataInfoRequest(goodsid, eventid, 50, action);
        }
        public override void Clear()
        {
        }
    }
}
