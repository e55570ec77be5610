/*
 * Keeps the signed-in user's profile, notice counters and paged lists: likes, messages, memos,
 * coin details, questions and answers, rewards, goods, addresses and exchange history. Send and
 * Get methods hand requests to HttpNetworkManager. For paging they pass a cursor taken from the
 * first or last item of the matching local list. The matching Update and On handlers merge the
 * response into those lists by id, in place. They then record a has-more flag and broadcast a
 * Messenger event so screens redraw. Recently visited goods and the popular stamps list are also
 * written to LocalCacheManager so they survive restarts. ClearUserInfo resets the per-user state
 * on logout.
 */
using System;
using System.Collections.Generic;

namespace E
{
	[Serializable]
	public class UserData : DataBase
	{
		/// <summary>
		/// Copied from each notice message; a positive value makes UpdateNoticeMessage show a sign
		/// on the main tag UI.
		/// </summary>
		private int _aucnum;

		private bool _isLogin;

		private string _username;

		private string _telephoneno;

		private int _image;

		private string _dvimage;

		private int _userid;

		private bool _isAnswer;

		/// <summary>
		/// Deadline in UnityEngine.Time.realtimeSinceStartup seconds, set by UpdateSnsCode and
		/// ResetSnsCodeTime.
		/// </summary>
		private float _nextTime;

		/// <summary>
		/// Deadline on the same clock as _nextTime, set by UpdateSnsCode and ResetCoinCodeTime.
		/// </summary>
		private float _exchangeTime;

		private bool _isDav;

		private bool _isRefreshImage;

		private DavInfo _davInfo;

		/// <summary>
		/// Phone number kept by SendVerificationSnsCodeRequest and sent again by
		/// SendChangePasswordRequest. The verification call must run first or the change request
		/// goes out with a null number.
		/// </summary>
		private string _findPassTele;

		/// <summary>
		/// Code kept next to _findPassTele for the same two-step password change.
		/// </summary>
		private string _findPassCode;

		/// <summary>
		/// Null until RecentVisitGoods first reads it from the local cache. It holds goods ids as
		/// strings with the oldest first; AddRecentVisitGoodsList appends the newest at the end.
		/// </summary>
		private List<string> _recentVisitGoods;

		private int _getCommentNum;

		private int _tomeNum;

		private int _myNewsNum;

		private int _dashangmeNum;

		private bool _liveing;

		private int _likeMeNum;

		private int _myaskNum;

		private int _myanswerNum;

		private int _fansNum;

		/// <summary>
		/// Replaced as a whole by OnUserOptionGoodsUpdate, not merged; IsGoodsCollected and
		/// UpdateSelfOptionMarketInfo read it.
		/// </summary>
		private List<GoodsMarketInfo> _options = new List<GoodsMarketInfo>();

		private List<EArticleItem> _selfArticles = new List<EArticleItem>();

		private List<EVItem> _selfDongtais = new List<EVItem>();

		private List<PreWarning> _prewarningopen = new List<PreWarning>();

		private List<PreWarning> _prewarningclose = new List<PreWarning>();

		private List<ELikeInfo> _likeMeInfoList = new List<ELikeInfo>();

		private List<EMyMessageInfo> _myMessageInfoList = new List<EMyMessageInfo>();

		private List<EMyTalkInfo> _myTalkInfoList = new List<EMyTalkInfo>();

		/// <summary>
		/// Persisted as JSON under "STAMPPOPULAR" by UpdateStampsPopularInfo and reloaded by
		/// InitData.
		/// </summary>
		private List<UserInfo> _stampsPopular = new List<UserInfo>();

		private int _stampsUserIndex;

		private List<EMyMemoInfo> _myMemoInfoList = new List<EMyMemoInfo>();

		/// <summary>
		/// Question and answer lists keyed by AskType. A key's list is created on first use by
		/// GetAskistByType or the update handlers, so readers always get a list.
		/// </summary>
		private Dictionary<AskType, List<EInterlocutionInfo>> _interlocutionDic = new Dictionary<AskType, List<EInterlocutionInfo>>();

		private List<EMyCoinDetailInfo> _myCoinDetailList = new List<EMyCoinDetailInfo>();

		private int _coinNum;

		private int _signNum;

		private bool _isRegister;

		private int _addCoinId;

		/// <summary>
		/// Has-more flags for the ask lists; a missing key reads as true in GetAskHasMore, so a
		/// list never loaded counts as having more.
		/// </summary>
		private Dictionary<AskType, bool> _hasAskMoreDic = new Dictionary<AskType, bool>();

		/// <summary>
		/// Lists under the GoodsList, AddressList and HistoryList keys, each created on demand.
		/// </summary>
		private Dictionary<HBGoodsType, List<EHBGoodsInfo>> _hbGoodsDic = new Dictionary<HBGoodsType, List<EHBGoodsInfo>>();

		/// <summary>
		/// Has-more flags for _hbGoodsDic; a missing key reads as true in HBGoodsHasMore.
		/// </summary>
		private Dictionary<HBGoodsType, bool> _hbGoodsHasMoreDic = new Dictionary<HBGoodsType, bool>();

		private int _power;

		private int _duration;

		private int _renzheng;

		/// <summary>
		/// The item the details or exchange panel shows. It is set before the panel opens so the
		/// panel can read it through HBGoods.
		/// </summary>
		private EHBGoodsInfo _hBGoods;

		private int _vdl;

		private bool _likeMeMore;

		private bool _mymessageMore;

		private bool _mymemoMore;

		private bool _mydetailMore;

		/// <summary>
		/// Reward lists keyed by DashangType and kept sorted newest time first by
		/// UpdateDashangList.
		/// </summary>
		private Dictionary<DashangType, List<ELikeInfo>> _dashangDic = new Dictionary<DashangType, List<ELikeInfo>>();

		/// <summary>
		/// Missing key reads as true in GetDashangHasMore.
		/// </summary>
		private Dictionary<DashangType, bool> _hasDashangMoreDic = new Dictionary<DashangType, bool>();

		public bool IsRefreshImage
		{
			get
			{
				return _isRefreshImage;
			}
			set
			{
				_isRefreshImage = value;
			}
		}

		public int power
		{
			get
			{
				return _power;
			}
		}

		public int Duration
		{
			get
			{
				return _duration;
			}
		}

		public string Introuction { get; private set; }

		public bool HasAttenBar { get; set; }

		public string QRCodeUrl { get; private set; }

		public List<string> RecentVisitGoods
		{
			get
			{
				// Loads lazily. A cached "12_7" splits into ["12", "7"], and an empty cached
				// string gives a single empty entry, which RecentGoods and the other readers skip.
				if (_recentVisitGoods == null)
				{
					string localInfo = LocalCacheManager.GetLocalInfo("RECENTVISIT");
					string[] array = localInfo.Split('_');
					_recentVisitGoods = new List<string>(array);
				}
				return _recentVisitGoods;
			}
		}

		public List<UserInfo> StampsPopular
		{
			get
			{
				return _stampsPopular;
			}
		}

		public List<PreWarning> Prewarningopen
		{
			get
			{
				return _prewarningopen;
			}
		}

		public List<PreWarning> Prewarningclose
		{
			get
			{
				return _prewarningclose;
			}
		}

		public List<EArticleItem> SelfArticles
		{
			get
			{
				return _selfArticles;
			}
		}

		public List<EVItem> SelfDongtais
		{
			get
			{
				return _selfDongtais;
			}
		}

		public string Username
		{
			get
			{
				return _username;
			}
		}

		public string Telephoneno
		{
			get
			{
				return _telephoneno;
			}
		}

		public int Image
		{
			get
			{
				return _image;
			}
		}

		public string dvImage
		{
			get
			{
				return _dvimage;
			}
		}

		public bool IsAnswer
		{
			get
			{
				return _isAnswer;
			}
		}

		public bool IsDav
		{
			get
			{
				return _isDav;
			}
		}

		public int Vdl
		{
			get
			{
				return _vdl;
			}
		}

		public bool IsLogin
		{
			get
			{
				return _isLogin;
			}
			set
			{
				_isLogin = value;
			}
		}

		public float NextTime
		{
			get
			{
				return _nextTime;
			}
		}

		public float ExchangeTime
		{
			get
			{
				return _exchangeTime;
			}
			set
			{
				_exchangeTime = value;
			}
		}

		public int UserId
		{
			get
			{
				return _userid;
			}
		}

		public int StampsUserIndex
		{
			get
			{
				return _stampsUserIndex;
			}
		}

		public List<GoodsMarketInfo> OptionGoods
		{
			get
			{
				// Builds a new list on each read from whatever MarketData knows now. Options whose
				// goods id MarketData cannot resolve are left out, so the result may be shorter
				// than _options.
				List<GoodsMarketInfo> list = new List<GoodsMarketInfo>();
				foreach (GoodsMarketInfo option in _options)
				{
					GoodsInfo goodsInfoByGoodsID = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(option.goodsId);
					if (goodsInfoByGoodsID != null)
					{
						list.Add(goodsInfoByGoodsID.Marketinfo);
					}
				}
				return list;
			}
		}

		public List<GoodsMarketInfo> RecentGoods
		{
			get
			{
				List<GoodsMarketInfo> list = new List<GoodsMarketInfo>();
				// Keeps the stored order, so the oldest visit comes first. Empty entries are
				// skipped and each entry must parse as an int.
				foreach (string item in RecentVisitGoods)
				{
					if (string.IsNullOrEmpty(item))
					{
						continue;
					}
					GoodsInfo goodsInfoByGoodsID = AppManager.Instance.MarketData.GetGoodsInfoByGoodsID(int.Parse(item));
					if (goodsInfoByGoodsID != null)
					{
						list.Add(goodsInfoByGoodsID.Marketinfo);
					}
				}
				return list;
			}
		}

		public List<ELikeInfo> LikeMeInfo
		{
			get
			{
				return _likeMeInfoList;
			}
		}

		public List<EMyMessageInfo> MyMessageInfo
		{
			get
			{
				return _myMessageInfoList;
			}
		}

		public List<EMyTalkInfo> MyTalkInfo
		{
			get
			{
				return _myTalkInfoList;
			}
		}

		public List<EMyMemoInfo> MyMemoInfo
		{
			get
			{
				return _myMemoInfoList;
			}
		}

		public List<EMyCoinDetailInfo> MyCoinDetailList
		{
			get
			{
				return _myCoinDetailList;
			}
		}

		public DavInfo DavInfo
		{
			get
			{
				return _davInfo;
			}
		}

		public bool LikeMeMore
		{
			get
			{
				return _likeMeMore;
			}
		}

		public bool MyMessageMore
		{
			get
			{
				return _mymessageMore;
			}
		}

		public bool MyMemoMore
		{
			get
			{
				return _mymemoMore;
			}
		}

		public bool MyDetailMore
		{
			get
			{
				return _mydetailMore;
			}
		}

		public int GetCommentNum
		{
			get
			{
				return _getCommentNum;
			}
		}

		public bool Liveing
		{
			get
			{
				return _liveing;
			}
		}

		public int GetRelatedTomeNum
		{
			get
			{
				// Sum of four notice counters, for example 2 + 3 + 1 + 0 = 6; _myNewsNum, _fansNum
				// and the ask and answer counters are not part of it.
				return _tomeNum + _getCommentNum + _likeMeNum + _dashangmeNum;
			}
		}

		public int GetTomeNum
		{
			get
			{
				return _tomeNum;
			}
		}

		public int MyNewsNum
		{
			get
			{
				return _myNewsNum;
			}
		}

		public int DashangMeNum
		{
			get
			{
				return _dashangmeNum;
			}
		}

		public int LikeMeNum
		{
			get
			{
				return _likeMeNum;
			}
		}

		public int MyAskTishiNum
		{
			get
			{
				return _myaskNum;
			}
		}

		public int MyAnswerTishiNum
		{
			get
			{
				return _myanswerNum;
			}
		}

		public int FansNum
		{
			get
			{
				return _fansNum;
			}
		}

		public int CoinNum
		{
			get
			{
				return _coinNum;
			}
			set
			{
				_coinNum = value;
			}
		}

		public int SignNum
		{
			get
			{
				return _signNum;
			}
		}

		public bool IsRegister
		{
			get
			{
				return _isRegister;
			}
			set
			{
				_isRegister = value;
			}
		}

		public int AddCoinId
		{
			get
			{
				return _addCoinId;
			}
			set
			{
				_addCoinId = value;
			}
		}

		public EHBGoodsInfo HBGoods
		{
			get
			{
				return _hBGoods;
			}
		}

		public int Renzheng
		{
			get
			{
				return _renzheng;
			}
			set
			{
				_renzheng = value;
			}
		}

		public override void Clear()
		{
		}

		/// <summary>
		/// Resets the identity, coins and the like, message, memo, coin-detail and reward lists. Of
		/// the goods lists only AddressList is dropped, so the goods and history lists stay.
		/// Articles, dongtais, prewarnings, popular stamps, has-more flags and recent visits are
		/// not touched either. OnUserLogout calls this before broadcasting.
		/// </summary>
		public void ClearUserInfo()
		{
			_isLogin = false;
			_username = string.Empty;
			_telephoneno = string.Empty;
			_isDav = false;
			// A new list is assigned rather than cleared, so any list handed out before keeps its
			// old items.
			_options = new List<GoodsMarketInfo>();
			_davInfo = null;
			_coinNum = 0;
			_isAnswer = false;
			_userid = 0;
			_likeMeInfoList.Clear();
			_myMessageInfoList.Clear();
			_myMemoInfoList.Clear();
			_myCoinDetailList.Clear();
			_hbGoodsDic.Remove(HBGoodsType.AddressList);
			_dashangDic.Clear();
			ClearUserInterlocution();
			ClearAllDongtai();
		}

		public void ClearUserInterlocution()
		{
			// Also replaces the answer dictionary held by CommentData, so answers cached for the
			// old user go away together with the local ask lists.
			AppManager.Instance.CommentData.AnswerDic = new Dictionary<int, List<EAnswerInfo>>();
			_interlocutionDic.Clear();
		}

		public void ClearAllDongtai()
		{
			AppManager.Instance.DongtaiData.ClearAllDongtai();
		}

		public void OnUserInfoChanged(PK_SC_UserInfo msg)
		{
			// Closes the register and loading-tip screens first, since a user-info reply ends both
			// flows.
			GUIFrontUIManager.Instance.CloseUI<UICtrlRegister2>();
			GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
			_username = msg.Username;
			_isDav = msg.isDav;
			_vdl = msg.dl;
			_renzheng = msg.renzheng;
			_telephoneno = msg.Telephone;
			_image = msg.Image;
			_dvimage = msg.newImage;
			_userid = msg.userid;
			_coinNum = msg.mycoin;
			_isAnswer = msg.isAnswer;
			// The message field sgin feeds _isRegister, which UpdateMyCoin also writes from its
			// own message.
			_isRegister = msg.sgin;
			_power = msg.power;
			_duration = msg.duration;
			Introuction = msg.introduction;
			QRCodeUrl = msg.qrcode;
			HasAttenBar = msg.hasAttenBar;
			// The branch is chosen from the login state before this message. On a first login with
			// IsCloseLogin set, it refreshes the current panel and closes the login UI without
			// broadcasting OnUserLogin. On a first login without it, OnUserLogin is broadcast.
			// Once logged in, every later message broadcasts OnUserInfoChanged.
			if (!_isLogin)
			{
				if (msg.IsCloseLogin)
				{
					UserManager.Instance.UpdateCurPanel();
					GUIFrontUIManager.Instance.CloseUI<UICtrlLogin2>();
				}
				else
				{
					Messenger.Broadcast("OnUserLogin");
				}
			}
			else
			{
				Messenger.Broadcast("OnUserInfoChanged");
			}
			// Set last so the check above sees the previous state.
			_isLogin = true;
		}

		public void OnChangeDvImage(string newImage)
		{
			_dvimage = newImage;
		}

		public void UpdateShouyeTexture(PK_SC_ShouyeTexture msg)
		{
			// A fresh UpdateImageInfo is made on every call so no field from an earlier message
			// remains. The two broadcasts come only after every field is filled.
			AppManager.Instance.UpdateImage = new UpdateImageInfo();
			AppManager.Instance.UpdateImage.rankImage = msg.rankImage;
			AppManager.Instance.UpdateImage.accountImage = msg.accountImage;
			AppManager.Instance.UpdateImage.quotationImage = msg.quotationImage;
			AppManager.Instance.UpdateImage.zhiboImage = msg.zhiboImage;
			AppManager.Instance.UpdateImage.shouyeNormal = msg.shouyeNormal;
			AppManager.Instance.UpdateImage.selfNormal = msg.selfNormal;
			AppManager.Instance.UpdateImage.gonggaoNormal = msg.gonggaoNormal;
			AppManager.Instance.UpdateImage.messageNormal = msg.messageNormal;
			AppManager.Instance.UpdateImage.mineNormal = msg.mineNormal;
			AppManager.Instance.UpdateImage.shouyeUrl = msg.shouyeImage;
			AppManager.Instance.UpdateImage.selfUrl = msg.selfImage;
			AppManager.Instance.UpdateImage.gonggaoUrl = msg.gonggaoImage;
			AppManager.Instance.UpdateImage.messageUrl = msg.messageImage;
			AppManager.Instance.UpdateImage.mineUrl = msg.mineImage;
			AppManager.Instance.UpdateImage.topicImage = msg.topicImage;
			AppManager.Instance.UpdateImage.vImage = msg.vImage;
			AppManager.Instance.UpdateImage.dataImage = msg.dataImage;
			AppManager.Instance.UpdateImage.ggImage = msg.ggImage;
			AppManager.Instance.UpdateImage.myMessageImage = msg.myMessageImage;
			AppManager.Instance.UpdateImage.myHBImage = msg.myHBImage;
			AppManager.Instance.UpdateImage.myAskImage = msg.myAskImage;
			AppManager.Instance.UpdateImage.yingkuiImage = msg.yingkuiImage;
			AppManager.Instance.UpdateImage.dashangImage = msg.dashangImage;
			AppManager.Instance.UpdateImage.memoImage = msg.memoImage;
			AppManager.Instance.UpdateImage.prewarnImage = msg.prewarnImage;
			AppManager.Instance.UpdateImage.myLikeImage = msg.myLikeImage;
			Messenger.Broadcast("GetMarketTexture");
			Messenger.Broadcast("UpdateMaintagTexture");
		}

		public void OnDavInfoChanged(PK_SC_DavInfo info)
		{
			// Receiving DAV info implies the flag, whatever the last user-info message said.
			_isDav = true;
			_davInfo = info.DavInfo;
			Messenger.Broadcast("OnUserInfoChanged");
		}

		public void OnUserLogout()
		{
			ClearUserInfo();
			Messenger.Broadcast("OnUserLogout");
		}

		public void OnUserOptionGoodsUpdate(PK_SC_OptionalGoodsListMessage msg)
		{
			_options = msg.goods;
			Messenger.Broadcast("OnSelfOptionGoodsUpdate");
		}

		public void UpdatePrewarning(PK_SC_UpdatePreWarning msg)
		{
			_prewarningopen = msg.WarnOpen;
			_prewarningclose = msg.WarnClose;
			Messenger.Broadcast("OnPrewarningUpdate");
		}

		public void UpdateSelfArticles(PK_SC_UserCollectedArticlesList msg)
		{
			_selfArticles = msg.articles;
			Messenger.Broadcast("OnSelfArticleUpdate");
		}

		public void UpdateSelfDongtais(PK_SC_UserCollectedDongtaiList msg)
		{
			_selfDongtais = msg.articles;
			Messenger.Broadcast("OnSelfDongtaiUpdate");
		}

		public void UpdateSnsCode(PK_SC_GetPhoneCode msg)
		{
			// Both timers share the server's wait. For example, realtimeSinceStartup 100 and
			// msg.time 60 give deadlines at 160.
			_nextTime = UnityEngine.Time.realtimeSinceStartup + msg.time;
			_exchangeTime = UnityEngine.Time.realtimeSinceStartup + msg.time;
			Messenger.Broadcast("OnSnsCodeTimeUpdate");
		}

		public void UpdateStampsPopularInfo(PK_SC_GetStampsPopular msg)
		{
			_stampsPopular = msg.infoList;
			_stampsUserIndex = msg.index;
			// Serialised with LitJson so InitData can restore the list on the next start before
			// the server replies.
			string value = LitJson.JsonMapper.ToJson(_stampsPopular);
			LocalCacheManager.SaveLocalInfo("STAMPPOPULAR", value);
			Messenger.Broadcast("OnUpdateStampsPopularInfo");
		}

		public void InitData()
		{
			string localInfo = LocalCacheManager.GetLocalInfo("STAMPPOPULAR");
			// Only replaces the list when something was cached; otherwise the empty list from the
			// field initialiser stays.
			if (!string.IsNullOrEmpty(localInfo))
			{
				List<UserInfo> list = LitJson.JsonMapper.ToObject<List<UserInfo>>(localInfo);
				_stampsPopular = list;
			}
		}

		public void UpdateLikeMeList(PK_SC_LikeMeInfoList msg)
		{
			// Merges by id. An existing entry is updated in place through Copy, so objects the UI
			// already holds stay valid; new ids are appended. The inner scan makes this cost list
			// size times page size.
			foreach (ELikeInfo item in msg.list)
			{
				bool flag = true;
				foreach (ELikeInfo likeMeInfo in _likeMeInfoList)
				{
					if (likeMeInfo.id == item.id)
					{
						flag = false;
						likeMeInfo.Copy(item);
						break;
					}
				}
				if (flag)
				{
					_likeMeInfoList.Add(item);
				}
			}
			// Sorts by id, descending, so index 0 holds the highest id and the last index the
			// lowest. SendGetNewLikeMeInfo and SendGetMoreLikeMeInfo take their cursors from those
			// two ends.
			_likeMeInfoList.Sort((ELikeInfo o1, ELikeInfo o2) => o2.id.CompareTo(o1.id));
			_likeMeMore = msg.hasMore;
			Messenger.Broadcast("OnUpdateLikeMeInfoList");
			// Asks for fresh notice counters, since viewing likes may change them.
			AppManager.Instance.UserData.SendGetUserNoticeInfo();
		}

		public void UpdateMyMessagelist(PK_SC_MyMessageInfoList msg)
		{
			// Same merge by id as the like list but with no sort. The first and last items that
			// SendGetMyMessage and SendGetMoreMyMessageInfo use as cursors follow arrival order.
			foreach (EMyMessageInfo item in msg.list)
			{
				bool flag = true;
				foreach (EMyMessageInfo myMessageInfo in _myMessageInfoList)
				{
					if (myMessageInfo.id == item.id)
					{
						flag = false;
						myMessageInfo.Copy(item);
						break;
					}
				}
				if (flag)
				{
					_myMessageInfoList.Add(item);
				}
			}
			_mymessageMore = msg.hasMore;
			Messenger.Broadcast("OnUpdateMyMessageList");
		}

		public void UpdateMyCoin(PK_SC_GetMyCoinInfo msg)
		{
			_isRegister = msg.isRegister;
			_coinNum = msg.coinNum;
			_signNum = msg.num;
			Messenger.Broadcast("OnUpdateMyCoin");
		}

		public void UpdateMyQuestionList(PK_SC_GetMyQuestionList msg)
		{
			// A null list returns before any flag update or broadcast.
			if (msg.list == null)
			{
				return;
			}
			if (!_interlocutionDic.ContainsKey(AskType.MyAsk))
			{
				_interlocutionDic.Add(AskType.MyAsk, new List<EInterlocutionInfo>());
			}
			List<EInterlocutionInfo> list = _interlocutionDic[AskType.MyAsk];
			// upOrDown true means a refresh: the old list is cleared before the merge. An empty
			// list still updates has-more and broadcasts.
			if (msg.upOrDown)
			{
				list.Clear();
			}
			for (int i = 0; i < msg.list.Count; i++)
			{
				EInterlocutionInfo eInterlocutionInfo = msg.list[i];
				bool flag = true;
				for (int j = 0; j < list.Count; j++)
				{
					// Entries match on both qid and type, so the same qid with another type is
					// kept as a separate entry.
					if (list[j].qid == eInterlocutionInfo.qid && list[j].type == eInterlocutionInfo.type)
					{
						flag = false;
						list[j].Copy(eInterlocutionInfo);
						break;
					}
				}
				if (flag)
				{
					list.Add(eInterlocutionInfo);
				}
			}
			if (_hasAskMoreDic.ContainsKey(AskType.MyAsk))
			{
				_hasAskMoreDic[AskType.MyAsk] = msg.hasmore;
			}
			else
			{
				_hasAskMoreDic.Add(AskType.MyAsk, msg.hasmore);
			}
			Messenger.Broadcast("OnUpdateMyAskList");
		}

		public void UpdateMyAnswerList(PK_SC_GetMyAnswerList msg)
		{
			// Unlike the question handler, an empty list also returns early. An empty refresh
			// therefore keeps the old entries and broadcasts nothing.
			if (msg.list == null || msg.list.Count == 0)
			{
				return;
			}
			if (!_interlocutionDic.ContainsKey(AskType.MyAnswer))
			{
				_interlocutionDic.Add(AskType.MyAnswer, new List<EInterlocutionInfo>());
			}
			List<EInterlocutionInfo> list = _interlocutionDic[AskType.MyAnswer];
			// Clears only when the first element is not null, on top of the upOrDown refresh flag.
			if (msg.upOrDown && msg.list.Count > 0 && msg.list[0] != null)
			{
				list.Clear();
			}
			for (int i = 0; i < msg.list.Count; i++)
			{
				EInterlocutionInfo eInterlocutionInfo = msg.list[i];
				bool flag = true;
				for (int j = 0; j < list.Count; j++)
				{
					if (list[j].qid == eInterlocutionInfo.qid && list[j].type == eInterlocutionInfo.type)
					{
						flag = false;
						list[j].Copy(eInterlocutionInfo);
						break;
					}
				}
				if (flag)
				{
					list.Add(eInterlocutionInfo);
				}
			}
			if (_hasAskMoreDic.ContainsKey(AskType.MyAnswer))
			{
				_hasAskMoreDic[AskType.MyAnswer] = msg.hasmore;
			}
			else
			{
				_hasAskMoreDic.Add(AskType.MyAnswer, msg.hasmore);
			}
			Messenger.Broadcast("OnUpdateMyAnswerList");
		}

		public void UpdateMyCoinDetailList(PK_SC_MyCoinDetail msg)
		{
			foreach (EMyCoinDetailInfo item in msg.list)
			{
				bool flag = true;
				foreach (EMyCoinDetailInfo myCoinDetail in _myCoinDetailList)
				{
					if (myCoinDetail.id == item.id)
					{
						flag = false;
						myCoinDetail.Copy(item);
						break;
					}
				}
				if (flag)
				{
					_myCoinDetailList.Add(item);
				}
			}
			// Sorted by time, newest first. SendGetMoreMyCoinDetail still takes the last item's
			// id, not its time, as the cursor.
			_myCoinDetailList.Sort((EMyCoinDetailInfo o1, EMyCoinDetailInfo o2) => o2.time.CompareTo(o1.time));
			_mydetailMore = msg.hasmore;
			Messenger.Broadcast("OnUpdateMyDetail");
		}

		public void UpdateMyMemolist(PK_SC_MyMemoInfoList msg)
		{
			// A seek reply merges pages by memoId and sorts newest time first;
			// SendMoreGetMyMemoList pages on the last item's time. The other types are replies to
			// a single add, update or delete.
			if (msg.type == EMemoRequestType.Memo_Seek)
			{
				foreach (EMyMemoInfo item in msg.list)
				{
					bool flag = true;
					foreach (EMyMemoInfo myMemoInfo in _myMemoInfoList)
					{
						if (myMemoInfo.memoId == item.memoId)
						{
							flag = false;
							myMemoInfo.Copy(item);
							break;
						}
					}
					if (flag)
					{
						_myMemoInfoList.Add(item);
					}
				}
				_myMemoInfoList.Sort((EMyMemoInfo o1, EMyMemoInfo o2) => o2.time.CompareTo(o1.time));
				_mymemoMore = msg.hasMore;
			}
			else
			{
				// Set for every add, update or delete reply so the manager knows to return to the
				// memo list.
				UserManager.Instance.IsReturnMemolist = true;
				if (msg.type == EMemoRequestType.Memo_Delete)
				{
					foreach (EMyMemoInfo item2 in msg.list)
					{
						foreach (EMyMemoInfo myMemoInfo2 in _myMemoInfoList)
						{
							if (myMemoInfo2.memoId == item2.memoId)
							{
								// The break right after Remove stops the enumeration. Without it
								// the foreach would go on over a list it had just changed, and
								// List throws in that case.
								_myMemoInfoList.Remove(myMemoInfo2);
								break;
							}
						}
					}
					UserManager.Instance.ReturnMemoPanelType = ReturnMyMemoPanelType.Delete;
					Messenger.Broadcast("OnUpdateMemoMove");
				}
				// Add and Update replies do not change the local list; only the panel type is
				// recorded.
				if (msg.type == EMemoRequestType.Memo_Add)
				{
					UserManager.Instance.ReturnMemoPanelType = ReturnMyMemoPanelType.Add;
				}
				if (msg.type == EMemoRequestType.Memo_Update)
				{
					UserManager.Instance.ReturnMemoPanelType = ReturnMyMemoPanelType.Update;
				}
				Messenger.Broadcast("OnSendMemoSuccess");
			}
			// Sent for every reply type, after any add, update or delete events.
			Messenger.Broadcast("OnUpdateMyMemoList");
		}

		public void UpdateNoticeMessage(PK_SC_NoticeMessage msg)
		{
			_likeMeNum = msg.pintnum;
			_getCommentNum = msg.commentnum;
			_fansNum = msg.attentionnum;
			_aucnum = msg.aucnum;
			_myaskNum = msg.myaskTishi;
			_myanswerNum = msg.myasnwerTishi;
			_tomeNum = msg.tome;
			_myNewsNum = msg.mynewsNum;
			_dashangmeNum = msg.dashangMe;
			_liveing = msg.liveing;
			if (_aucnum > 0)
			{
				// Fetches the main tag UI directly and calls it without a null check, so that UI
				// must already exist when a positive _aucnum arrives.
				UICtrlMainTag uI = GUIManager.Instance.GetUI<UICtrlMainTag>();
				uI.ShowDongtaiGuanzhuSign();
			}
			Messenger.Broadcast("OnUserNotice");
		}

		public void SendFeedBackRequest(string content)
		{
			HttpNetworkManager.Instance.SendAddFeedbackRequest(content);
		}

		public void SendAddintroduction(int userid, string content)
		{
			HttpNetworkManager.Instance.SendAddIntroduction(userid, content);
		}

		public void SendVerificationSnsCodeRequest(string telephone, string snscode)
		{
			_findPassCode = snscode;
			_findPassTele = telephone;
			HttpNetworkManager.Instance.SendVerificatoinSnscodeRequest(telephone, snscode);
		}

		public void SendChangePasswordRequest(string pass1, string pass2)
		{
			HttpNetworkManager.Instance.SendChangePasswordRequest(_findPassTele, _findPassCode, pass1, pass2);
		}

		public void SendGetNewLikeMeInfo(Action action = null)
		{
			// The cursor is the highest id, index 0 after the descending sort, and mode 2 asks for
			// newer items, ten at a time. An empty list sends 0.
			int begin = ((_likeMeInfoList.Count > 0) ? _likeMeInfoList[0].id : 0);
			HttpNetworkManager.Instance.SendGetLikeMeInfoRequest(2, begin, 10, action);
		}

		public void SendGetMyMessage(int type, Action action = null)
		{
			int begin = ((_myMessageInfoList.Count > 0) ? _myMessageInfoList[0].id : 0);
			HttpNetworkManager.Instance.SendGetMyMessageInfoRequest(begin, 10, type, action);
		}

		public void SendGetStartMyMessage(int type, Action action = null)
		{
			// Clears before the request so the reply fills the list from the start, cursor 0.
			_myMessageInfoList.Clear();
			HttpNetworkManager.Instance.SendGetMyMessageInfoRequest(0, 10, type, action);
		}

		public void SendOneMemoRequest(EMemoRequestType type, int id, string title, string content)
		{
			HttpNetworkManager.Instance.SendOneMemoRequest(type, id, title, content);
		}

		public void SendMoreGetMyMemoList(Action action = null)
		{
			// The cursor is the oldest time, the last item after the time sort, or 0 when empty,
			// which makes the same request as SendGetStartMyMemoList.
			long timeForMoreGet = ((_myMemoInfoList.Count > 0) ? _myMemoInfoList[_myMemoInfoList.Count - 1].time : 0);
			HttpNetworkManager.Instance.SendGetMyMemoListRequest(10, timeForMoreGet, action);
		}

		public void SendGetStartMyMemoList(Action action = null)
		{
			HttpNetworkManager.Instance.SendGetMyMemoListRequest(10, 0L, action);
		}

		public void SendGetMyCoinDetail(Action action = null)
		{
			// Clears first so the reply from cursor 0 builds the list afresh.
			_myCoinDetailList.Clear();
			HttpNetworkManager.Instance.SendGetMyCoinDetail(0, 10, action);
		}

		public void SendGetMoreMyCoinDetail(Action action)
		{
			// Pages from the last item's id, ten per request.
			int begin = ((_myCoinDetailList.Count > 0) ? _myCoinDetailList[_myCoinDetailList.Count - 1].id : 0);
			HttpNetworkManager.Instance.SendGetMyCoinDetail(begin, 10, action);
		}

		public void SendGetMyQuestionList(Action action = null)
		{
			// The first page asks for 20 from cursor 0. Clearing happens in UpdateMyQuestionList
			// only if the reply sets upOrDown.
			HttpNetworkManager.Instance.SendGetMyQuestionList(20, 0, action);
		}

		public void SendGetMoreMyQuestion(Action action = null)
		{
			List<EInterlocutionInfo> askistByType = GetAskistByType(AskType.MyAsk);
			// Continues from the last question's qid, ten at a time.
			int begin = ((askistByType.Count > 0) ? askistByType[askistByType.Count - 1].qid : 0);
			HttpNetworkManager.Instance.SendGetMyQuestionList(10, begin, action);
		}

		public void SendGetMyAnswerList(Action action = null)
		{
			// The first answer page asks for 15.
			HttpNetworkManager.Instance.SendGetMyAnswerList(15, 0, action);
		}

		public void SendGetMoreMyAnswer(Action action = null)
		{
			List<EInterlocutionInfo> askistByType = GetAskistByType(AskType.MyAnswer);
			// Answers page on aid, not qid as questions do.
			int begin = ((askistByType.Count > 0) ? askistByType[askistByType.Count - 1].aid : 0);
			HttpNetworkManager.Instance.SendGetMyAnswerList(10, begin, action);
		}

		public List<EInterlocutionInfo> GetAskistByType(AskType type)
		{
			// Creates and stores an empty list for an unseen type, so callers never get null and
			// later appends land in the stored list.
			if (!_interlocutionDic.ContainsKey(type))
			{
				_interlocutionDic.Add(type, new List<EInterlocutionInfo>());
			}
			return _interlocutionDic[type];
		}

		public bool GetAskHasMore(AskType tag)
		{
			if (_hasAskMoreDic.ContainsKey(tag))
			{
				return _hasAskMoreDic[tag];
			}
			return true;
		}

		public void SendAcceptAnswerHandler(int questionId, int answerId)
		{
			HttpNetworkManager.Instance.SendAcceptAnswerRequest(questionId, answerId, null);
		}

		public void SendWriteAnswerRequest(int questionId, int answerId, string content)
		{
			HttpNetworkManager.Instance.SendWriteAnswerRequest(questionId, answerId, content);
		}

		public void SendGetMyCoin(Action action = null)
		{
			HttpNetworkManager.Instance.SendGetMyCoin(null);
		}

		public void SendSigninRequest(Action action = null)
		{
			HttpNetworkManager.Instance.SendSigninRequest(null);
		}

		public void SendGetMoreLikeMeInfo(Action action = null)
		{
			int begin = ((_likeMeInfoList.Count > 0) ? _likeMeInfoList[_likeMeInfoList.Count - 1].id : 0);
			HttpNetworkManager.Instance.SendGetLikeMeInfoRequest(1, begin, 10, action);
		}

		public void SendGetMoreMyMessageInfo(int type, Action action = null)
		{
			int begin = ((_myMessageInfoList.Count > 0) ? _myMessageInfoList[_myMessageInfoList.Count - 1].id : 0);
			HttpNetworkManager.Instance.SendGetMyMessageInfoRequest(begin, 10, type, action);
		}

		public void SendGetUserNoticeInfo()
		{
			HttpNetworkManager.Instance.SendGetUserNoticeInfoRequest();
		}

		public void SendAttentionRequest(int userid, bool isAttention)
		{
			HttpNetworkManager.Instance.SendAttentionRequest(userid, isAttention);
		}

		public void SendGetUserInfo()
		{
			// Only asks when logged in with a nonzero id; the request goes through OtherUserData
			// with the user's own id.
			if (_isLogin && _userid != 0)
			{
				AppManager.Instance.OtherUserData.SendGetUserInfo(_userid);
			}
		}

		public void SendGetSmallAdvInfoRequest(ESmallAdvType type)
		{
			AppManager.Instance.OtherUserData.SendGetSmallAdvInfoRequest(type);
		}

		public bool IsGoodsCollected(int goodsid)
		{
			// Linear scan of _options by goods id.
			for (int i = 0; i < _options.Count; i++)
			{
				if (_options[i].goodsId == goodsid)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsArticleCollected(int article)
		{
			for (int i = 0; i < _selfArticles.Count; i++)
			{
				if (_selfArticles[i].Id == article)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsDongtaiCollected(int article)
		{
			for (int i = 0; i < _selfDongtais.Count; i++)
			{
				if (_selfDongtais[i].id == article)
				{
					return true;
				}
			}
			return false;
		}

		public void UpdateSelfOptionMarketInfo()
		{
			// Sends every option's id, even when there are none, so an empty array can be sent.
			string[] array = new string[_options.Count];
			for (int i = 0; i < _options.Count; i++)
			{
				array[i] = _options[i].goodsId.ToString();
			}
			AppManager.Instance.MarketData.SendGetGoodsMarketInfo(array);
		}

		public void UpdateRencentVisitGoodsMarketInfo()
		{
			List<string> recentVisitGoods = RecentVisitGoods;
			List<string> list = new List<string>();
			// Walks from the newest end, and Count - num < 20 caps it at 19 entries. For example,
			// with 25 entries num runs 24 down to 6, which is 19 ids, newest first; empty ones are
			// skipped.
			for (int num = recentVisitGoods.Count - 1; num >= 0 && recentVisitGoods.Count - num < 20; num--)
			{
				if (!string.IsNullOrEmpty(recentVisitGoods[num]))
				{
					list.Add(recentVisitGoods[num]);
				}
			}
			// Sends only when at least one id was collected.
			if (list.Count > 0)
			{
				AppManager.Instance.MarketData.SendGetGoodsMarketInfo(list.ToArray());
			}
		}

		public void ResetSnsCodeTime()
		{
			// Fixed 180-second wait, on the same clock as UpdateSnsCode.
			_nextTime = UnityEngine.Time.realtimeSinceStartup + 180f;
		}

		public void ResetCoinCodeTime()
		{
			// Fixed 60-second wait for _exchangeTime.
			_exchangeTime = UnityEngine.Time.realtimeSinceStartup + 60f;
		}

		public void AddRecentVisitGoodsList(int goodsid)
		{
			// Reading the property first makes sure _recentVisitGoods is loaded before the field
			// is used directly below. The break after Remove avoids changing the list while the
			// foreach runs.
			foreach (string recentVisitGoods in RecentVisitGoods)
			{
				if (!string.IsNullOrEmpty(recentVisitGoods) && int.Parse(recentVisitGoods) == goodsid)
				{
					_recentVisitGoods.Remove(recentVisitGoods);
					break;
				}
			}
			// Appending after removing an existing match moves a revisited id to the newest end.
			// The list has no size limit here.
			_recentVisitGoods.Add(goodsid.ToString());
			string text = string.Empty;
			for (int i = 0; i < _recentVisitGoods.Count; i++)
			{
				// Joins with '_' to match the Split in RecentVisitGoods. For example, ["", "7",
				// "12"] gives "_7_12", which splits back into the same three entries.
				text += ((i != 0) ? ("_" + _recentVisitGoods[i]) : _recentVisitGoods[i]);
			}
			LocalCacheManager.SaveLocalInfo("RECENTVISIT", text);
		}

		public void GetUpdateHBGoods(int page = 1, Action action = null)
		{
			List<EHBGoodsInfo> hBGoodsByType = AppManager.Instance.UserData.GetHBGoodsByType(HBGoodsType.GoodsList);
			// Clears the goods list before asking for the page, 16 per page. GetUpdateMoreHBGoods
			// asks without clearing, so pages add up.
			hBGoodsByType.Clear();
			HttpNetworkManager.Instance.GetUpdateHBGoods(16, page, action);
		}

		public void GetUpdateMoreHBGoods(int page, Action action = null)
		{
			HttpNetworkManager.Instance.GetUpdateHBGoods(16, page, action);
		}

		public void UpdateHBGoods(PK_SC_GetUpdateHBGoods msg)
		{
			if (!_hbGoodsDic.ContainsKey(HBGoodsType.GoodsList))
			{
				_hbGoodsDic.Add(HBGoodsType.GoodsList, new List<EHBGoodsInfo>());
			}
			List<EHBGoodsInfo> list = _hbGoodsDic[HBGoodsType.GoodsList];
			// Merges by id with in-place Copy; the broadcast passes msg.page so listeners know
			// which page arrived.
			foreach (EHBGoodsInfo item in msg.list)
			{
				bool flag = true;
				foreach (EHBGoodsInfo item2 in list)
				{
					if (item2.id == item.id)
					{
						flag = false;
						item2.Copy(item);
						break;
					}
				}
				if (flag)
				{
					list.Add(item);
				}
			}
			if (_hbGoodsHasMoreDic.ContainsKey(HBGoodsType.GoodsList))
			{
				_hbGoodsHasMoreDic[HBGoodsType.GoodsList] = msg.hasmore;
			}
			else
			{
				_hbGoodsHasMoreDic.Add(HBGoodsType.GoodsList, msg.hasmore);
			}
			Messenger<int>.Broadcast("UpdateHBGoods", msg.page);
		}

		public List<ELikeInfo> GetDashangType(DashangType type)
		{
			// Creates an empty list for an unseen type, as GetAskistByType does.
			if (!_dashangDic.ContainsKey(type))
			{
				_dashangDic.Add(type, new List<ELikeInfo>());
			}
			return _dashangDic[type];
		}

		public bool GetDashangHasMore(DashangType tag)
		{
			if (_hasDashangMoreDic.ContainsKey(tag))
			{
				return _hasDashangMoreDic[tag];
			}
			return true;
		}

		public void SendGetDaShangMeInfo(DashangType type, Action action = null)
		{
			// Refresh request: cursor 0, 15 items, mode 2, which UpdateDashangList treats as
			// clearing.
			HttpNetworkManager.Instance.SendGetDaShangMeInfo(type, 0, 15, 2, action);
		}

		public void SendGetMoreDaShangMeInfo(DashangType type, Action action = null)
		{
			List<ELikeInfo> dashangType = GetDashangType(type);
			int id = ((dashangType.Count > 0) ? dashangType[dashangType.Count - 1].id : 0);
			// Continues from the last, oldest-time item's id with mode 1, so the reply is
			// appended.
			HttpNetworkManager.Instance.SendGetDaShangMeInfo(type, id, 15, 1, action);
		}

		public void UpdateDashangList(PK_SC_SendGetDaShangMeInfo msg)
		{
			// An empty or null list returns without a broadcast, so an empty refresh leaves the
			// old entries.
			if (msg.list == null || msg.list.Count == 0)
			{
				return;
			}
			if (!_dashangDic.ContainsKey(msg.type))
			{
				_dashangDic.Add(msg.type, new List<ELikeInfo>());
			}
			List<ELikeInfo> list = _dashangDic[msg.type];
			if (msg.upOrDown == 2 && msg.list.Count > 0 && msg.list[0] != null)
			{
				list.Clear();
			}
			for (int i = 0; i < msg.list.Count; i++)
			{
				ELikeInfo eLikeInfo = msg.list[i];
				bool flag = true;
				for (int j = 0; j < list.Count; j++)
				{
					// Matches on id and type together.
					if (list[j].id == eLikeInfo.id && list[j].type == eLikeInfo.type)
					{
						flag = false;
						list[j].Copy(eLikeInfo);
						break;
					}
				}
				if (flag)
				{
					list.Add(eLikeInfo);
				}
			}
			list.Sort((ELikeInfo o1, ELikeInfo o2) => o2.time.CompareTo(o1.time));
			// The indexer adds or overwrites, so no ContainsKey check is needed here.
			_hasDashangMoreDic[msg.type] = msg.hasMore;
			Messenger.Broadcast("OnUpdateDaShangMe");
		}

		public List<EHBGoodsInfo> GetHBGoodsByType(HBGoodsType type)
		{
			if (!_hbGoodsDic.ContainsKey(type))
			{
				_hbGoodsDic.Add(type, new List<EHBGoodsInfo>());
			}
			return _hbGoodsDic[type];
		}

		public bool HBGoodsHasMore(HBGoodsType tag)
		{
			if (_hbGoodsHasMoreDic.ContainsKey(tag))
			{
				return _hbGoodsHasMoreDic[tag];
			}
			return true;
		}

		public void OnOpenHBGoodsDetails(EHBGoodsInfo data)
		{
			// Set before OpenUI so the panel sees this item when it reads HBGoods.
			_hBGoods = data;
			GUIFrontUIManager.Instance.OpenUI<UICtrlHBGoodsDetailsPanel>(null);
		}

		public void OnOpenExchageDetails(EHBGoodsInfo data)
		{
			_hBGoods = data;
			GUIFrontUIManager.Instance.OpenUI<UICtrlExchangeDetailsPanel>(null);
		}

		public void OnClearHBGoodsInfo()
		{
			// Uses an empty instance rather than null, so readers of HBGoods still get an object.
			_hBGoods = new EHBGoodsInfo();
		}

		public void GetMyAddress()
		{
			if (!_hbGoodsDic.ContainsKey(HBGoodsType.AddressList))
			{
				_hbGoodsDic.Add(HBGoodsType.AddressList, new List<EHBGoodsInfo>());
			}
			List<EHBGoodsInfo> list = _hbGoodsDic[HBGoodsType.AddressList];
			// Cleared before the request so the address screen does not show old entries while
			// waiting.
			list.Clear();
			HttpNetworkManager.Instance.GetMyAddress();
		}

		public void OnClickSetDefaultHandler(int id)
		{
			HttpNetworkManager.Instance.OnClickSetDefaultHandler(id);
		}

		public void UpdateMyAddress(PK_SC_GetMyAddress msg)
		{
			if (!_hbGoodsDic.ContainsKey(HBGoodsType.AddressList))
			{
				_hbGoodsDic.Add(HBGoodsType.AddressList, new List<EHBGoodsInfo>());
			}
			List<EHBGoodsInfo> list = _hbGoodsDic[HBGoodsType.AddressList];
			// msg.type 0 replaces the whole list with the reply and broadcasts UpdateItemAddress.
			if (msg.type == 0)
			{
				list.Clear();
				foreach (EHBGoodsInfo item in msg.list)
				{
					list.Add(item);
				}
				Messenger.Broadcast("UpdateItemAddress");
				return;
			}
			if (msg.type == 1)
			{
				// Type 1 clears, then merges, which also folds repeated ids within the reply. It
				// then closes the editor and opens the information panel without broadcasting.
				list.Clear();
				foreach (EHBGoodsInfo item2 in msg.list)
				{
					bool flag = true;
					foreach (EHBGoodsInfo item3 in list)
					{
						if (item3.id == item2.id)
						{
							flag = false;
							item3.Copy(item2);
							break;
						}
					}
					if (flag)
					{
						list.Add(item2);
					}
				}
				GUIFrontUIManager.Instance.CloseUI<UICtrlEditorAddressPanel>();
				GUIFrontUIManager.Instance.OpenUI<UICtrlHBGoodsInfortionPanel>(null);
				return;
			}
			if (msg.type == 2)
			{
				// Type 2 merges into the existing list without clearing, then broadcasts and
				// switches panels as in type 1. Types other than 0 to 3 only make sure the list
				// exists.
				foreach (EHBGoodsInfo item4 in msg.list)
				{
					bool flag2 = true;
					foreach (EHBGoodsInfo item5 in list)
					{
						if (item5.id == item4.id)
						{
							flag2 = false;
							item5.Copy(item4);
							break;
						}
					}
					if (flag2)
					{
						list.Add(item4);
					}
				}
				Messenger.Broadcast("UpdateItemAddress");
				GUIFrontUIManager.Instance.CloseUI<UICtrlEditorAddressPanel>();
				GUIFrontUIManager.Instance.OpenUI<UICtrlHBGoodsInfortionPanel>(null);
				return;
			}
			if (msg.type == 3)
			{
				// Type 3 rebuilds the list like type 1 and sends both the address update and the
				// delete event.
				list.Clear();
				foreach (EHBGoodsInfo item6 in msg.list)
				{
					bool flag3 = true;
					foreach (EHBGoodsInfo item7 in list)
					{
						if (item7.id == item6.id)
						{
							flag3 = false;
							item7.Copy(item6);
							break;
						}
					}
					if (flag3)
					{
						list.Add(item6);
					}
				}
				Messenger.Broadcast("UpdateItemAddress");
				Messenger.Broadcast("OnUpdatedDeleteAddress");
			}
		}

		public void EditorAddressInfo(string username, string telephone, string zipcode, string address, int id = 0)
		{
			HttpNetworkManager.Instance.EditorAddressInfo(username, telephone, zipcode, address, id);
		}

		public void OnClickDeleteHandler(int id)
		{
			HttpNetworkManager.Instance.DeleteAddressRequest(id);
		}

		public void SendExchangeGoods(EHBGoodsInfo data)
		{
			HttpNetworkManager.Instance.SendExchangeGoods(data);
		}

		public void UpdateExchangeHBGoodsMessage(PK_SC_Exchange msg)
		{
			if (msg.num > 0)
			{
				// Both branches set the confirm callback before ShowMsg, so confirming either
				// message closes the exchange panels through ExchangeMessage. msg.num greater than
				// 0 selects the success text.
				UITipsManager.Instance.OnSureClickTips = ExchangeMessage;
				UITipsManager.Instance.ShowMsg("红币兑换商品成功");
			}
			else
			{
				UITipsManager.Instance.OnSureClickTips = ExchangeMessage;
				UITipsManager.Instance.ShowMsg("红币兑换商品失败");
			}
		}

		public void ExchangeMessage()
		{
			GUIFrontUIManager.Instance.CloseUI<UICtrlHBGoodsInfortionPanel>();
			GUIFrontUIManager.Instance.CloseUI<UICtrlSelectAddressPanel>();
			GUIFrontUIManager.Instance.CloseUI<UICtrlHBGoodsDetailsPanel>();
		}

		public void GetMyExchangHistory(Action action = null)
		{
			List<EHBGoodsInfo> hBGoodsByType = GetHBGoodsByType(HBGoodsType.HistoryList);
			// Clears the history before asking from cursor 0, ten per page.
			hBGoodsByType.Clear();
			HttpNetworkManager.Instance.GetMyExchangHistory(0, 10, action);
		}

		public void GetMoreMyExchangeHistory(Action action = null)
		{
			List<EHBGoodsInfo> hBGoodsByType = GetHBGoodsByType(HBGoodsType.HistoryList);
			// The cursor is the last item's id, while UpdateExchangHistory matches entries on eid.
			int id = ((hBGoodsByType.Count > 0) ? hBGoodsByType[hBGoodsByType.Count - 1].id : 0);
			HttpNetworkManager.Instance.GetMyExchangHistory(id, 10, action);
		}

		public void UpdateExchangHistory(PK_SC_GetMyExchangHistory msg)
		{
			if (!_hbGoodsDic.ContainsKey(HBGoodsType.HistoryList))
			{
				_hbGoodsDic.Add(HBGoodsType.HistoryList, new List<EHBGoodsInfo>());
			}
			List<EHBGoodsInfo> list = _hbGoodsDic[HBGoodsType.HistoryList];
			foreach (EHBGoodsInfo item in msg.list)
			{
				bool flag = true;
				foreach (EHBGoodsInfo item2 in list)
				{
					// History entries are matched on eid, not id, and updated in place through
					// Copy.
					if (item2.eid == item.eid)
					{
						flag = false;
						item2.Copy(item);
						break;
					}
				}
				if (flag)
				{
					list.Add(item);
				}
			}
			if (_hbGoodsHasMoreDic.ContainsKey(HBGoodsType.HistoryList))
			{
				_hbGoodsHasMoreDic[HBGoodsType.HistoryList] = msg.hasmore;
			}
			else
			{
				_hbGoodsHasMoreDic.Add(HBGoodsType.HistoryList, msg.hasmore);
			}
			Messenger.Broadcast("UpdateItemHistory");
		}
	}
}
