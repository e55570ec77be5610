/*
 * Runs the market section of the UI. It tracks which main sub-panel is showing and which goods,
 * _curDzp value and question or answer are in focus. Main panels change through ChangePanel, which
 * closes the previous sub-panel on GUIManager, opens the new one and keeps it in _curOpenPanel.
 * Detail views such as the goods market or search results open on GUIFrontUIManager instead and
 * are not tracked there. Open picks the Index panel the first time and subscribes swipe and
 * Android-return listeners, which forward to _curOpenPanel; Close removes them. Many Open… methods
 * push a return-cache entry first, while the Return… variants skip it.
 */
using System;
using UnityEngine;

namespace E
{
	[UICtrlBaseAttribute]
	public class MarketManager : UICtrlViewRelateBase<UIViewMarketManager>
	{
		static MarketManager _instance;

		public UICtrlBase _curOpenPanel;

		EMarketPanel _clickPanel;
		/// <summary>
		/// None means no main panel has been chosen yet. Open uses this to pick Index, and
		/// ChangePanel compares new requests against it.
		/// </summary>
		EMarketPanel _curPanel = EMarketPanel.None;

		int _curDzp;
		int _goodsid;

		WriteQuestionOrAnswer _writeType;

		EInterlocutionInfo _interlocution;

		EAnswerInfo _answerInfo;

		/// <summary>
		/// These ids are stored for UICtrlInterlocutionArticle to read after it opens; both start
		/// at 0.
		/// </summary>
		int _openquestionId = 0;
		int _openanswerId = 0;

		/// <summary>
		/// Fetched from GUIManager on first access and cached; if GetUI yields null, the lookup is
		/// tried again on the next access.
		/// </summary>
		public static MarketManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = GUIManager.Instance.GetUI<MarketManager>();
				}
				return _instance;
			}
		}

		public EMarketPanel ClickPanel
		{
			get { return _clickPanel; }
			set { _clickPanel = value; }
		}

		public EMarketPanel CurPanel
		{
			get { return _curPanel; }
		}

		public int CurDzp
		{
			get { return _curDzp; }
		}

		public int Goodsid
		{
			get { return _goodsid; }
		}

		public WriteQuestionOrAnswer WriteType
		{
			get { return _writeType; }
			set { _writeType = value; }
		}

		public EInterlocutionInfo Interlocution
		{
			get { return _interlocution; }
			set { _interlocution = value; }
		}

		public EAnswerInfo AnswerInfo
		{
			get { return _answerInfo; }
			set { _answerInfo = value; }
		}

		public int OpenQuestionId
		{
			get { return _openquestionId; }
		}

		public int OpenAnswerId
		{
			get { return _openanswerId; }
		}

		public override void Awake()
		{
			base.Awake();
		}

		public override bool Open(object value, bool ignoreAnim)
		{
			if (!base.Open(value, ignoreAnim))
				return false;

			// Reopening the market keeps whatever main panel was showing last.
			if (_curPanel == EMarketPanel.None)
			{
				ChangePanel(EMarketPanel.Index);
			}

            // The message names are crossed: "SwipeRightEvent" calls SwipeLeftEvent and
            // "SwipeLeftEvent" calls SwipeRightEvent. Close removes the same pairs, so both places
            // must change together.
            this.AddListener("SwipeRightEvent", SwipeLeftEvent);
            this.AddListener("SwipeLeftEvent", SwipeRightEvent);
            this.AddListener("AndroidReturnEvent", AndroidReturnEvent);

			return true;
		}

		public override bool Close(bool ignoreAnim)
		{
			if (!base.Close(ignoreAnim))
				return false;
            // Listeners are removed only when base.Close reports success; a failed close leaves
            // them subscribed.
            this.RemoveListener("SwipeRightEvent", SwipeLeftEvent);
            this.RemoveListener("SwipeLeftEvent", SwipeRightEvent);
            this.RemoveListener("AndroidReturnEvent", AndroidReturnEvent);
			return true;
		}

		#region OpenOrClose
		/// <summary>
		/// 打开相应界面触发
		/// </summary>
		public void OpenLinkGoodsPanel(int goodsid)
		{
			GUIManager.Instance.AddReturnCache(EContentType.Goods, goodsid);
			_goodsid = goodsid;
			// Unlike OpenGoodsPanel, this variant also requests the current minute data before
			// opening the view.
			AppManager.Instance.MarketData.GetMinData(goodsid, EMinDataType.Now);
			GUIFrontUIManager.Instance.OpenUI<UICtrlGoodsMarket>(null, false);
		}

		public void OpenGoodsPanel(int goodsid)
		{
			GUIManager.Instance.AddReturnCache(EContentType.Goods, goodsid);
			_goodsid = goodsid;
			GUIFrontUIManager.Instance.OpenUI<UICtrlGoodsMarket>(null, false);
		}

		public void ReturnGoodsPanel(int goodsid)
		{
			// This does the same as OpenGoodsPanel but adds no return-cache entry.
			_goodsid = goodsid;
			GUIFrontUIManager.Instance.OpenUI<UICtrlGoodsMarket>(null, false);
		}

		public void OpenGoodsMagnifierPanel(int goodsid)
		{
			_goodsid = goodsid;
			UICtrlGoodsMarketMagnifier goodsMarket = GUIFrontUIManager.Instance.OpenUI<UICtrlGoodsMarketMagnifier>(null, true);
			goodsMarket.UITrans.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
			// The second assignment replaces the first, so the view ends with no rotation.
			goodsMarket.UITrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		}

		/// <summary>
		/// The board id and goods id come from marketinfo, and minute data is requested after the
		/// view opens. A null argument throws on the first line.
		/// </summary>
		public void OpenGoodsPanel(GoodsMarketInfo marketinfo)
		{
			_curDzp = marketinfo.dzpid;
			_goodsid = marketinfo.goodsId;
			GUIManager.Instance.AddReturnCache(EContentType.Goods, _goodsid);
			GUIFrontUIManager.Instance.OpenUI<UICtrlGoodsMarket>(null, false);
			AppManager.Instance.MarketData.GetMinData(marketinfo.goodsId, EMinDataType.Now);
		}

		public void OpenPricePointsPanel()
		{
			GUIFrontUIManager.Instance.OpenUI<UICtrlPricePointsPanel>(null, false);
		}

		public void OpenLargeSinglePanel()
		{
			GUIFrontUIManager.Instance.OpenUI<UICtrlLargeSinglePanel>(null, false);
		}

		public void OpenAllGoodsListInfo(int dzp)
		{
			_curDzp = dzp;
			GUIFrontUIManager.Instance.OpenUI<UICtrlGoodsInfo>(null, false);
		}

		public void OpenNewGoodsPanel()
		{            
			GUIFrontUIManager.Instance.OpenUI<UICtrlBuyNewGoodsPanel>(null, false);
		}

		public void OpenRankPanel()
		{
			GUIFrontUIManager.Instance.OpenUI<UICtrlRankPanel>(null, false);
		}

		public void OpenDepositPanel()
		{
			GUIFrontUIManager.Instance.OpenUI<UICtrlDepositPanel>(null, false);            
		}

		public void OpenMultiMarketPanel()
		{
			ChangePanel(EMarketPanel.MultiMarket);
		}

		public void OpenQuotationPanel()
		{
			GUIFrontUIManager.Instance.OpenUI<UICtrlNewOneMarketIndexPanel>(null, false);
		}

		public void OpenSearchPanel()
		{
			// The flag is set on the search panel's singleton before the panel is opened.
			UICtrlSearchPanel.Instance.IndexSearch = true;
			GUIFrontUIManager.Instance.OpenUI<UICtrlSearchPanel>(null, false);
		}

		public void OpenSearchMoreGoodsPanel()
		{
			GUIFrontUIManager.Instance.OpenUI<UICtrlSearchMoreGoodsPanel>(null, false);
		}

		public void OpenSearchMoreUserPanel()
		{
			GUIFrontUIManager.Instance.OpenUI<UICtrlSearchUserPanel>(null, false);
		}

		public void OpenSearchMoreArticle()
		{
			GUIFrontUIManager.Instance.OpenUI<UICtrlMoreArticlePanel>(null, false);
		}

		public void OpenSearchDongtaiPanel()
		{
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SearchDynamic);
			// This keyword event carries the user's phone number and the search panel's current
			// text.
			StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SearchKeyWord, -1, -1, -1, AppManager.Instance.UserData.Telephoneno, UICtrlSearchPanel.Instance.SearchText);
			GUIFrontUIManager.Instance.OpenUI<UICtrlSearchDongtaiPanel>(null, false);
		}

		public void OpenInterlocutionPanel()
		{
			ChangePanel(EMarketPanel.InterlocutionPanel);
		}

		public void OpenInterlocutionArticle(EInterlocutionInfo data)
		{
			_interlocution = data;
			GUIFrontUIManager.Instance.OpenUI<UICtrlInterlocutionArticle>(null, false);
			GUIManager.Instance.AddReturnCache(EContentType.Interlocution, data.qid);
		}

		public void OpenInterlocution(int qid, int aid)
		{
			// A question id of 0 records the return entry by answer id instead. For example, (0,
			// 57) caches Answer 57, while (12, 57) caches Interlocution 12.
			if (qid == 0)
			{
				GUIManager.Instance.AddReturnCache(EContentType.Answer, aid);
			}
			else
			{
				GUIManager.Instance.AddReturnCache(EContentType.Interlocution, qid);
			}
			_openquestionId = qid;
			_openanswerId = aid;
			GUIFrontUIManager.Instance.OpenUI<UICtrlInterlocutionArticle>(null, false);
		}

		public void ReturnInterlocution(int qid, int aid)
		{
			_openquestionId = qid;
			_openanswerId = aid;
			GUIFrontUIManager.Instance.OpenUI<UICtrlInterlocutionArticle>(null, false);
		}

		/// <summary>
		/// Jump返回
		/// </summary>
		public void ReturnIndexPanel()
		{
			ChangePanel(EMarketPanel.Index);
		}

		public void ReturnQuotationPanel()
		{
			ChangePanel(EMarketPanel.Quotation);
		}

		public void ReturnGoodsMarketPanel()
		{            
		}

		/// <summary>
		/// 切换显示的主要页面
		/// </summary>
		void ChangePanel(EMarketPanel panel)
		{
			// Asking for the panel already shown refreshes it instead of closing and reopening it.
			if (panel == _curPanel)
			{
				_curOpenPanel.RefreshPanel();
				return;
			}

			// The close must use the old _curPanel before it is overwritten. On the first call the
			// old value is None, which matches no case, so nothing is closed.
			CloseSubPanel(_curPanel);
			_curPanel = panel;
			OpenSubPanel(panel);
		}

		void OpenSubPanel(EMarketPanel panel)
		{
            // Open and close animations play only while this controller's state is Normal.
            bool ignoreAnim = _currentUIState == EUIState.Normal? false : true;
			switch (panel)
			{
				case EMarketPanel.Index:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlMarketIndexPanel>(null, ignoreAnim);
                    break;
				case EMarketPanel.BuyNewGoods:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlBuyNewGoodsPanel>(null, ignoreAnim);
					break;
				case EMarketPanel.Rank:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlRankPanel>(null, ignoreAnim);
					break;
				case EMarketPanel.Deposit:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlDepositPanel>(null, ignoreAnim);
					break;
				case EMarketPanel.MultiMarket:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlMutiGoodsMarket>(null, ignoreAnim);
					break;
				case EMarketPanel.Quotation:
					_curOpenPanel = GUIManager.Instance.OpenUI<UICtrlNewOneMarketIndexPanel>(null, ignoreAnim);
					break;
				case EMarketPanel.Search:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlSearchPanel>(null, ignoreAnim);
					break;
				case EMarketPanel.SearchMoreGoods:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlSearchMoreGoodsPanel>(null, ignoreAnim);
					break;
				case EMarketPanel.SearchMoreUser:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlSearchUserPanel>(null, ignoreAnim);
					break;
				case EMarketPanel.SearchMoreArticle:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlMoreArticlePanel>(null, ignoreAnim);
					break;
				case EMarketPanel.SearchDongtai:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlSearchDongtaiPanel>(null, ignoreAnim);
					break;
                case EMarketPanel.InterlocutionPanel:
                    _curOpenPanel = GUIManager.Instance.OpenUI<UICtrlInterlocutionPanel>(null, ignoreAnim);
					break;
			}
		}

		/// <summary>
		/// Mirrors OpenSubPanel case for case; a new EMarketPanel value needs an entry in both
		/// switches.
		/// </summary>
		void CloseSubPanel(EMarketPanel panel)
		{
			switch (panel)
			{
				case EMarketPanel.Index:
					GUIManager.Instance.CloseUI<UICtrlMarketIndexPanel>();
					break;
				case EMarketPanel.BuyNewGoods:
					GUIManager.Instance.CloseUI<UICtrlBuyNewGoodsPanel>();
					break;
				case EMarketPanel.Rank:
					GUIManager.Instance.CloseUI<UICtrlRankPanel>();
					break;
				case EMarketPanel.Deposit:
					GUIManager.Instance.CloseUI<UICtrlDepositPanel>();
					break;
				case EMarketPanel.MultiMarket:
					GUIManager.Instance.CloseUI<UICtrlMutiGoodsMarket>();
					break;
				case EMarketPanel.Quotation:
					GUIManager.Instance.CloseUI<UICtrlNewOneMarketIndexPanel>();
					break;
				case EMarketPanel.Search:
					GUIManager.Instance.CloseUI<UICtrlSearchPanel>();
					break;
				case EMarketPanel.SearchMoreGoods:
					GUIManager.Instance.CloseUI<UICtrlSearchMoreGoodsPanel>();
					break;
				case EMarketPanel.SearchMoreUser:
					GUIManager.Instance.CloseUI<UICtrlSearchUserPanel>();
					break;
				case EMarketPanel.SearchMoreArticle:
					GUIManager.Instance.CloseUI<UICtrlMoreArticlePanel>();
					break;
				case EMarketPanel.SearchDongtai:
					GUIManager.Instance.CloseUI<UICtrlSearchDongtaiPanel>();
					break;
                case EMarketPanel.InterlocutionPanel:
					GUIManager.Instance.CloseUI<UICtrlInterlocutionPanel>();
					break;
			}
		}
		#endregion

        public override void SwipeRightEvent()
        {
            // With no sub-panel open, the event is dropped.
            if (_curOpenPanel != null)
            {
                _curOpenPanel.SwipeRightEvent();
            }
        }

        public override void SwipeLeftEvent()
        {
            if (_curOpenPanel != null)
            {
                _curOpenPanel.SwipeLeftEvent();
            }
        }

        public override void AndroidReturnEvent()
        {
            if (_curOpenPanel != null)
            {
                _curOpenPanel.AndroidReturnEvent();
            }
        }
	}

	/// <summary>
	/// One point of minute data for a goods item, filled from a LitJson object by Decode.
	/// </summary>
	public class MinDeal
	{
		float _pricechangeratio = 0;
		float _transactionprice = 0;
		int _transactioncount = 0;
		float _mean = 0;
		float _financein = 0;
		float _financeout = 0;

		DateTime _date;

		public MinDeal()
		{

		}

		/// <summary>
		/// Each field is read through ToString and then parsed. A missing key or non-numeric text
		/// throws, and float.Parse uses the current culture. The date comes from a long value
		/// passed to CommonTools.getDateTime.
		/// </summary>
		public void Decode(LitJson.JsonData j)
		{
			_pricechangeratio = float.Parse(j["pricechangeratio"].ToString());
			_transactionprice = float.Parse(j["transactionprice"].ToString());
			_transactioncount = int.Parse(j["transactioncount"].ToString());
			_mean = float.Parse(j["mean"].ToString());
			_date = CommonTools.getDateTime(long.Parse(j["date"].ToString()));
		}

		public float Pricechangeratio
		{
			get { return _pricechangeratio; }
		}

		public float Transactionprice
		{
			get { return _transactionprice; }
		}

		public int Transactioncount
		{
			get { return _transactioncount; }
		}

		public float Mean
		{
			get { return _mean; }
		}

		public DateTime Date
		{
			get
			{
				return _date;
			}
		}

	}
}
