/*
 * Drives the market home page: it fills the view's sections from data cached in AppManager and
 * rotates through that data one step per refresh event. Init wires the pull-to-refresh action and
 * sends the first requests. Open renders whatever data is already cached and starts a refresh,
 * which sends the network requests a few tenths of a second apart through a coroutine. Each reply
 * fires a named event registered in Awake, and the matching handler redraws its section from the
 * cached lists, so handlers must tolerate empty data. Every frame while open, Update keeps the
 * advert carousel looping, auto-scrolls it and highlights the indicator dot for the visible page.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlMarketIndexPanel : UICtrlViewRelateBase<UIViewMarketIndexPanel>
    {
        private const int Count = 3;

        /// <summary>
        /// Cached panel reference filled lazily by Instance; it stays null until GUIManager returns
        /// a panel.
        /// </summary>
        private static UICtrlMarketIndexPanel _instance;

        /// <summary>
        /// Looks the panel up through GUIManager on first access and reuses it afterwards; a null
        /// result is not cached, so the lookup repeats until it succeeds.
        /// </summary>
        public static UICtrlMarketIndexPanel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GUIManager.Instance.GetUI<UICtrlMarketIndexPanel>();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Advert pages laid out side by side 725 units apart; the order of this pool is rotated by
        /// MoveLeft and MoveRight to make the carousel endless.
        /// </summary>
        private UIItemPool<UICtrlItemAdvertisementTexture> _itemPools = new UIItemPool<UICtrlItemAdvertisementTexture>();
        /// <summary>
        /// Topic rows under topicRoot3, refilled with either the first three topics or the
        /// remaining ones, alternating each round.
        /// </summary>
        private UIItemPool<UICtrlItemTopicList> _topicPool = new UIItemPool<UICtrlItemTopicList>();
        /// <summary>
        /// Holds the single topic item under topicRoot1 that steps through the whole topic list one
        /// entry per round.
        /// </summary>
        private UIItemPool<UICtrlItemTopicList> _topicPool1 = new UIItemPool<UICtrlItemTopicList>();
        /// <summary>
        /// Indicator dots under ScrollTips, one per activity; destroyed and rebuilt on every
        /// activity update so stale dots never stay.
        /// </summary>
        private UIItemPool<UICtrlItemADTips> _adTipsitemPools = new UIItemPool<UICtrlItemADTips>();
        private UIItemPool<UICtrlItemVDongtaiList> _dongtaiItemPool = new UIItemPool<UICtrlItemVDongtaiList>();
        /// <summary>
        /// Followed-goods items keyed by account id; OnIndexGoodsInfoChange refreshes every entry
        /// in place and never adds or removes keys.
        /// </summary>
        private Dictionary<int, UICtrlItemCangpin> cpItemDic = new Dictionary<int, UICtrlItemCangpin>();
        /// <summary>
        /// Mirror of the view's StampsPopularList filled in Init; OnUpdateStampsPopularInfo indexes
        /// it by position, so it needs at least as many slots as there are popular users.
        /// </summary>
        private List<UICtrlStampsPopular> stampsPopular = new List<UICtrlStampsPopular>();
        private UIItemPool<UICtrlItemRankDzpName> _strikeRankPool = new UIItemPool<UICtrlItemRankDzpName>();
        private UIItemPool<UICtrlItemRankDzpName> _taolunRankPool = new UIItemPool<UICtrlItemRankDzpName>();
        private UIItemPool<UICtrlItemRankDzpName> _fangwenRankPool = new UIItemPool<UICtrlItemRankDzpName>();
        private UIItemPool<UICtrlItemDataCollection> _dataCollectionPool = new UIItemPool<UICtrlItemDataCollection>();
        private UIItemPool<UICtrlInformationListItem> _announcementItemPool = new UIItemPool<UICtrlInformationListItem>();
        private UIItemPool<UICtrlItemIndexQuiz> _quizItemPool = new UIItemPool<UICtrlItemIndexQuiz>();

        /// <summary>
        /// Last list read for the market-comment section; it is replaced by every
        /// OnUpdateDongtaiList call.
        /// </summary>
        public List<EDongtaiItem> itemlist = new List<EDongtaiItem>();

        /// <summary>
        /// Seconds since the last automatic advert scroll; reset once it passes four seconds.
        /// </summary>
        public float adverMoveTime;
        /// <summary>
        /// When true, GuangGaoMove neither counts time nor scrolls the carousel.
        /// </summary>
        public bool notCanMove;
        /// <summary>
        /// Gates the automatic scroll; within this class it is only ever set to true, once the
        /// carousel position rounds to zero or more.
        /// </summary>
        public bool GuangGaoTransLeft;

        /// <summary>
        /// Rotation cursors, each kept across calls so the next refresh shows the next entries;
        /// each is wrapped back to 0 when it reaches its limit.
        /// </summary>
        private int articleIndex = 0;                       //公告轮播的当前位置
        private int anaylisIndex = 0;
        private int hotindx = 0;
        private int dataindex = 0;

        /// <summary>
        /// Set before MoveRight and cleared inside it; GuangGaoRound checks it before moving a page
        /// to the end.
        /// </summary>
        private bool IsUnLeft = false;

        /// <summary>
        /// X position just past the rightmost advert page; a page moved to the end is placed here
        /// and the value then grows by 725.
        /// </summary>
        private Vector3 topPos = Vector3.zero;

        /// <summary>
        /// Topic rotation counter cycling 0 to 5; its parity picks which slice of topics is shown.
        /// </summary>
        private int topicRound = 0;

        #region 方法

        #region 系统

        /// <summary>
        /// Every handler registered here is invoked by name from the data layer when a reply
        /// arrives; the handlers redraw from cached data and mostly return early until Init has
        /// run.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            AddListener("OnIndexGoodsInfoChange", OnIndexGoodsInfoChange);//初始化我的关注的品的价格
            AddListener("OnBuyNewGoodsInfoUpdate", OnBuyNewGoodsInfoUpdate);//买新商品更新
            AddListener("OnUpdateActivityInfo", OnUpdateActivityInfo);//活动列表
            AddListener("OnUpdateStampsPopularInfo", OnUpdateStampsPopularInfo);//更新印花看点
            AddListener("GetMarketTexture", GetMarketTexture);//获取行情图片
            AddListener("OnUpdateAnalysisList", OnUpdateDongtaiList);//更新行情点评列表
            AddListener<EContentType, int>("OnDongtaiLikeUpdate", OnDongtaiLikeUpdate);//帖子点赞
            AddListener("OnUpdateIndexPopularTopicInfo", OnUodateTheTopicInfo);
            AddListener("OnUpdateIndexHotQuestionList", OnUpdateQuestionList);
            AddListener<string>("OnIndexStrikeRateRankIngUpdate", OnStrikeRateRankIngUpdate);//更新成交额排名
            AddListener<string>("OnIndexTaolunRankIngUpdate", OnTaolunRankIngUpdate); //更新讨论榜排名
            AddListener<string>("OnIndexFangwenRankIngUpdate", OnFangwenRankIngUpdate);//更新访问热度排名
            AddListener("OnUpdateNewInformationArticleList", OnUpdateInformationArticleList);//更新新闻公告列表
            AddListener("OnUserNotice", OnMynewTips); //关于我的提示;
            AddListener<string>("UpdateMyEpinahongActivityTitle", UpdateActivityTitle);//更新活动title
            AddListener("UpdateIndexQuizInfo", UpdateIndexQuizInfo);
            AddListener("UpdateDataCollectionPanel", OnDataCollectionItemUpdate);//更新资料荟萃展示
        }

        public override void Destroy()
        {
            RemoveListener("OnIndexGoodsInfoChange", OnIndexGoodsInfoChange);
            RemoveListener("OnBuyNewGoodsInfoUpdate", OnBuyNewGoodsInfoUpdate);
        }

        /// <summary>
        /// Order matters: IsFirstLogin compares the stored key with ProjectID before the key is
        /// overwritten on the next line; swapping them would always hide the intro.
        /// </summary>
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;

            // First requests go out at Init; the six topics requested here are what the topic
            // rotation later splits into two slices of three.
            AppManager.Instance.MarketData.SendGetActivity();

            // Pull-to-refresh on the main scroll view calls the same handler as Open, so both
            // paths send the same set of requests.
            _cachedView.MainGameobject.GetComponent<UIScrollView>().RefreshAction = OnRefreshClickHandler;

            HttpNetworkManager.Instance.SendGetTopicsList(0, 6);

            // Reparents the panel under the market manager's UI root.
            _uiTrans.parent = MarketManager.Instance.UITrans;
            // Copies the view's fixed slot array into a list once; later data only fills these
            // slots and never creates new ones.
            for (int i = 0; i < _cachedView.StampsPopularList.Length; i++)
            {
                stampsPopular.Add(_cachedView.StampsPopularList[i]);
            }

            IsFirstLogin();
            PlayerPrefs.SetString("版本号", AppManager.Instance.ProjectID);

            return true;
        }

        /// <summary>
        /// Renders cached data right away so the page is not blank, while OnRefreshClickHandler
        /// asks for fresh data that will redraw the sections again through the events.
        /// </summary>
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }

            // Each handler below also advances its rotation cursor by one step, so opening the
            // panel moves every carousel forward.
            OnRefreshClickHandler();
            OnIndexGoodsInfoChange();
            OnUpdateActivityInfo();
            OnUpdateDongtaiList();
            OnUpdateStampsPopularInfo();
            OnUpdateInformationArticleList();
            OnDataCollectionItemUpdate();
            UpdateIndexQuizInfo();
            OnUodateTheTopicInfo();
            OnUpdateQuestionList();

            return true;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void OnRefreshClickHandler()
        {
            // Activity and home images are requested at once; the image request is given
            // StopRefreshLoad so the pull-to-refresh spinner ends when that reply arrives.
            AppManager.Instance.MarketData.SendGetActivity();//活动
            HttpNetworkManager.Instance.SendShouyeTextureRequest(StopRefreshLoad);//图片
            // The coroutine runs on AppManager, so it keeps running through its waits even if this
            // panel is closed in the meantime.
            AppManager.Instance.StartCoroutine(SendTwoRequest());
            // The string is passed as is to the scroll view's DragToRefresh call.
            _cachedView.MainGameobject.GetComponent<UIScrollView>().DragToRefresh.DragToRefresh("_shouyecomment");
        }

        /// <summary>
        /// 请求之间间隔发送，防止堵塞
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator SendTwoRequest()
        {
            yield return new WaitForSeconds(0.2f);
            //行情点评
            HttpNetworkManager.Instance.SendGetNewDongtaiListRequest(EDongtaiType.V, 6);
            yield return new WaitForSeconds(0.2f);
            //新闻
            HttpNetworkManager.Instance.SendGetNewArticleListRequest(0, 1, InformationData.ARTICLE_NUM);
            yield return new WaitForSeconds(0.2f);
            //新票
            HttpNetworkManager.Instance.SendGetNewGoodsInfoRequest();
            yield return new WaitForSeconds(0.2f);
            //每日看点
            HttpNetworkManager.Instance.SendStampsPopular(AppManager.Instance.UserData.StampsUserIndex == 0 ? 0 : AppManager.Instance.UserData.StampsUserIndex - 3);
            yield return new WaitForSeconds(0.2f);
            //热门问答
            AppManager.Instance.MarketData.SendGetHotQuestionRequest(4, 0);
            yield return new WaitForSeconds(0.2f);
            //排行榜
            AppManager.Instance.MarketData.SendRankList(0, "5_6_8");
            yield return new WaitForSeconds(0.1f);
            //活动标题
            HttpNetworkManager.Instance.SendGetDallanorActivity(1);
            yield return new WaitForSeconds(0.2f);
            //益问益答预测
            AppManager.Instance.MarketData.SendGetIndexQuizInfo();
            //资料荟萃
            yield return new WaitForSeconds(0.2f);
            AppManager.Instance.InformationData.SendNewDataCollectionRequest(15);
            //排行榜数据
            yield return new WaitForSeconds(0.2f);
            // Draws the rank boards from cached data; the keys must match the rank names
            // MarketData stores.
            OnStrikeRateRankIngUpdate("成交额排行");
            yield return new WaitForSeconds(0.2f);
            OnTaolunRankIngUpdate("周讨论排行");
            yield return new WaitForSeconds(0.2f);
            OnFangwenRankIngUpdate("今日访问排行");
        }

        /// <summary>
        /// 停止下拉刷新
        /// </summary>
        private void StopRefreshLoad()
        {
            _cachedView.MainGameobject.GetComponent<UIScrollView>().CallBackAfterRecvRefreshData();
        }

        /// <summary>
        /// Per-frame work runs only while the panel is initialised, open and the market manager is
        /// open.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (_isInit && _isOpen && MarketManager.Instance.IsOpen)
            {
                AppManager.Instance.UICtrlMarketIndexPanelUpdate();
                // i is the number of indicator dots and j walks them; with no dots the loop does
                // not run, so the modulo by i is never reached with zero.
                for (int i = _cachedView.ScrollTips.childCount, j = 0; j < i; j++)
                {
                    // The visible page is round(|x| / 725) modulo the dot count. When the carousel
                    // is shifted right (positive x), pages come from the other end, so dot (i - j)
                    // % i is lit instead of j. For example, with 3 dots and x = 725 the page is 1,
                    // and dot (3 - 1) % 3 = 2 is lit.
                    if (_cachedView.GuanggaoTrans.localPosition.x > 0)
                    {
                        // The matching dot gets the full sprite at alpha 1; every other dot gets
                        // the second sprite at alpha 0.4.
                        if (Mathf.Round((Mathf.Abs(_cachedView.GuanggaoTrans.localPosition.x)) / 725f) % i == j)
                        {
                            _cachedView.ScrollTips.GetChild((i - j) % i).GetComponent<UISprite>().spriteName = "广告圆圈";
                            _cachedView.ScrollTips.GetChild((i - j) % i).GetComponent<UISprite>().alpha = 1;
                        }
                        else
                        {
                            _cachedView.ScrollTips.GetChild((i - j) % i).GetComponent<UISprite>().spriteName = "广告圆圈2";
                            _cachedView.ScrollTips.GetChild((i - j) % i).GetComponent<UISprite>().alpha = 0.4f;
                        }

                    }
                    else
                    {
                        // With x = -1450 and 3 dots, round(1450 / 725) % 3 = 2, so dot 2 is lit.
                        if (Mathf.Round((Mathf.Abs(_cachedView.GuanggaoTrans.localPosition.x)) / 725f) % i == j)
                        {
                            _cachedView.ScrollTips.GetChild(j).GetComponent<UISprite>().spriteName = "广告圆圈";
                            _cachedView.ScrollTips.GetChild(j).GetComponent<UISprite>().alpha = 1;
                        }
                        else
                        {
                            _cachedView.ScrollTips.GetChild(j).GetComponent<UISprite>().spriteName = "广告圆圈2";
                            _cachedView.ScrollTips.GetChild(j).GetComponent<UISprite>().alpha = 0.4f;
                        }
                    }
                }
                // Order matters: pages are recycled first, then auto-scroll may start a spring
                // toward the next page.
                GuangGaoRound();
                GuangGaoMove();
            }

        }

        #endregion

        #region 事件

        /// <summary>
        /// 热门讨论
        /// </summary>
        public void OnUodateTheTopicInfo()
        {
            if (!_isInit) return;
            // Both names point to the same list; only TopicList is replaced by the sliced copy.
            List<PopularTopicInfo> TopicList = AppManager.Instance.TopicData.TopTopicList;
            List<PopularTopicInfo> TopicList1 = AppManager.Instance.TopicData.TopTopicList;
            // With fewer than three topics nothing is drawn and the round counter does not move.
            if (TopicList.Count < 3) return;
            TopicList = topicRound % 2 == 0 ? TopicList.GetRange(0, 3) : TopicList.GetRange(3, TopicList1.Count - 3);
            Vector3 pos = Vector3.zero;
            // Rows are stacked downward, each offset by the height of the row before it.
            for (int i = 0; i < TopicList.Count; i++)
            {
                UICtrlItemTopicList ic = _topicPool.GetItem(i, _cachedView.topicRoot3, pos);
                pos += Vector3.down * ic.Height;
                ic.Data = TopicList[i];
            }
            UICtrlItemTopicList ic1 = _topicPool1.GetItem(0, _cachedView.topicRoot1, Vector3.zero);
            ic1.IsUnLine = true;
            ic1.Data = TopicList1[topicRound % TopicList1.Count];
            topicRound++;
            if (topicRound >= 6)
            {
                topicRound = 0;
            }
        }

        /// <summary>
        /// 新闻公告轮播
        /// </summary>
        public void OnUpdateInformationArticleList()
        {
            if (!_isInit) return;
            int todayIndex = 0;
            List<EArticleItem> list = AppManager.Instance.InformationData.GetArticleItemList(0, EInformationType.Announcement);
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].istoday)
                {
                    todayIndex = (i % 3 + 1) * 3;//往后推三个
                    if (todayIndex > list.Count)
                    {
                        todayIndex -= 3;
                    }
                    break;//第一个不属于今天的index找到
                }
            }
            // All pooled rows are hidden first, so an empty list leaves the section blank.
            _announcementItemPool.SetActive(false);
            if (list.Count > 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    // Rows are 190 units apart; only the third row has IsUnLine set.
                    UICtrlInformationListItem ic = _announcementItemPool.GetItem(i, _cachedView.articleRoot, new Vector3(0, i * -190));
                    ic.IsUnLine = (i == 2) ? true : false;
                    // articleIndex persists across calls and the list may have shrunk since, so an
                    // out-of-range cursor falls back to the last entry.
                    ic.Data = articleIndex < list.Count ? list[articleIndex] : list[list.Count - 1];
                    articleIndex++;
                    if ((todayIndex > 0 && articleIndex >= todayIndex) || articleIndex >= list.Count)
                    {
                        articleIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 行情点评列表
        /// </summary>
        private void OnUpdateDongtaiList()
        {
            if (!_isInit) return;
            itemlist = AppManager.Instance.DongtaiData.GetDongtaiListByType(EDongtaiType.V);
            Vector3 pos = new Vector3(0, 0, 0);
            _dongtaiItemPool.SetActive(false);
            if (itemlist.Count > 0)
            {
                if (anaylisIndex >= itemlist.Count)//从0再开始
                {
                    anaylisIndex = 0;
                }
                UICtrlItemVDongtaiList item = _dongtaiItemPool.GetItem(0, _cachedView.analysisRoot, pos);
                item.IsUnLine = true;
                item.Data = itemlist[anaylisIndex];
                anaylisIndex++;
            }
        }

        /// <summary>
        /// Refreshes only the shown item whose type and id match the liked post; other items and a
        /// closed panel are left alone.
        /// </summary>
        private void OnDongtaiLikeUpdate(EContentType type, int id)
        {
            if (!_isInit || !_isOpen) return;
            foreach (var item in _dongtaiItemPool.ItemList)
            {
                if (item != null && item.Data != null && item.Data.type == type && item.Data.id == id)
                {
                    item.UpdateItem();
                }
            }
        }

        /// <summary>
        /// 热门问答轮播
        /// </summary>
        public void OnUpdateQuestionList()
        {
            if (!_isInit) return;
            OnDataCollectionItemUpdate();

            List<EInterlocutionInfo> hotQuestion = AppManager.Instance.MarketData.GetQuestionListByType(EQueType.Hots);
            hotQuestion = hotQuestion.Count >= 3 ? hotQuestion.GetRange(0, 3) : hotQuestion;
            // The post-increment picks the current question; an empty list sets Data to null
            // without advancing, and the check below then resets the cursor to 0. With three
            // questions the sequence is 0, 1, 2, 0.
            _cachedView.indexHotAnswer.Data = hotQuestion.Count > 0 ? hotQuestion[hotindx++ % hotQuestion.Count] : null;
            if (hotindx >= hotQuestion.Count)
            {
                hotindx = 0;
            }
        }

        /// <summary>
        /// 资料荟萃排序轮播
        /// </summary>
        private void OnDataCollectionItemUpdate()
        {
            if (!_isInit) return;
            List<EArticleItem> data = AppManager.Instance.InformationData.DataCollectionRange;
            _dataCollectionPool.SetActive(false);
            if (data.Count > 0)
            {
                UICtrlItemDataCollection ic = _dataCollectionPool.GetItem(0, _cachedView.dataCollectionRoot, new Vector3(0, 0, 0));
                ic.Data = data[dataindex % data.Count];
                dataindex++;
                if (dataindex >= data.Count)
                { dataindex = 0; }
                ic.setBgState = true;
            }
        }

        /// <summary>
        /// 关注商品信息更新
        /// </summary>
        private void OnIndexGoodsInfoChange()
        {
            foreach (var accountId in cpItemDic.Keys)
            {
                GoodsInfo info = AppManager.Instance.MarketData.GetIndexGoodsInfoByDzp(accountId);
                cpItemDic[accountId].Data = (info == null) ? null : info.Marketinfo;
            }
        }

        /// <summary>
        /// 买新商品信息更新
        /// </summary>
        private void OnBuyNewGoodsInfoUpdate()
        {
            if (!_isInit) return;
            List<NewGoodsInfo> list1 = AppManager.Instance.MarketData.ReadyNewGoodsInfo();
            List<NewGoodsInfo> list2 = AppManager.Instance.MarketData.IngNewGoodsInfo();
            List<NewGoodsInfo> list3 = AppManager.Instance.MarketData.DoneNewGoodsInfo();
            OnBuyNewGoodsTishiUpdate(list1.Count + list2.Count + list3.Count);

            List<NewGoodsInfo> list4 = AppManager.Instance.MarketData.ReadyAppointmentInfo();
            List<NewGoodsInfo> list5 = AppManager.Instance.MarketData.IngAppointmentInfo();
            List<NewGoodsInfo> list6 = AppManager.Instance.MarketData.IngDepositInfo();
            OnDepositTishiUpdate(list4.Count + list5.Count + list6.Count);
        }

        /// <summary>
        /// 活动更新
        /// </summary>
        public void OnUpdateActivityInfo()
        {
            if (!_isInit) return;
            topPos = Vector3.zero;
            this._cachedView.GuanggaoTrans.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
            _cachedView.GuanggaoTrans.transform.localPosition = new Vector3(0, 12, 0);
            _itemPools.SetActive(false);
            _adTipsitemPools.SetActive(false);
            // Dots are destroyed and removed from the pool rather than just hidden, so their count
            // always matches the current activity count.
            for (int i = 0; i < _adTipsitemPools.Count; i++)
            {
                _adTipsitemPools.GetItem(i).Destroy();
            }
            _adTipsitemPools.ItemList.Clear();
            List<EActivity> ActivityInfo = AppManager.Instance.MarketData.ActivityInfo;
            for (int i = 0; i < ActivityInfo.Count; i++)
            {
                UICtrlItemAdvertisementTexture item = _itemPools.GetItem(i, _cachedView.GuanggaoTrans, topPos);
                topPos += Vector3.right * 725f;
                item.PosId = i + 1;
                item.Data = ActivityInfo[i];
                // Dots are placed 22 units apart and shifted left by 7 × (count − 1); with three
                // activities they sit at x = -14, 8 and 30.
                _adTipsitemPools.GetItem(i, _cachedView.ScrollTips, Vector3.right * i * 22f - new Vector3(7, 0, 0) * (ActivityInfo.Count - 1));
            }
            // The single featured activity, if present, supplies the large texture; when it is
            // absent the texture keeps its previous state.
            EActivity eactivity = AppManager.Instance.MarketData.ActivitySingle;
            if (eactivity != null)
            {
                ResourceManager.Instance.RetrieveUIMaterial(eactivity.bigphoto, _cachedView.activityTexture);
                _cachedView.activityTexture.alpha = 1;
            }
        }

        /// <summary>
        /// 关于我的动态提示
        /// </summary>
        public void OnMynewTips()
        {
            if (!_isInit) return;
            _cachedView.mynewTip.Tishi = AppManager.Instance.UserData.MyNewsNum;
            _cachedView.liveing.gameObject.SetActive(AppManager.Instance.UserData.Liveing);
        }

        /// <summary>
        /// 首页图标更新
        /// </summary>
        public void GetMarketTexture()
        {
            if (AppManager.Instance.UpdateImage.rankImage == string.Empty)
            {
                _cachedView.paihangSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.rankImage, _cachedView.rankTexture);
                _cachedView.paihangSprite.gameObject.SetActive(false);
            }
            if (AppManager.Instance.UpdateImage.accountImage == string.Empty)
            {
                _cachedView.kaihuSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.accountImage, _cachedView.accountTexture);
                _cachedView.kaihuSprite.gameObject.SetActive(false);
            }
            if (AppManager.Instance.UpdateImage.quotationImage == string.Empty)
            {
                _cachedView.hangqingSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.quotationImage, _cachedView.quotationTexture);
                _cachedView.hangqingSprite.gameObject.SetActive(false);
            }
            if (AppManager.Instance.UpdateImage.zhiboImage == string.Empty)
            {
                _cachedView.zixunSprite.gameObject.SetActive(true);
            }
            else
            {
                ResourceManager.Instance.RetrieveUIMaterial(AppManager.Instance.UpdateImage.zhiboImage, _cachedView.informationTexture);
                _cachedView.zixunSprite.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 新手指引是否开启
        /// </summary>
        public void IsFirstLogin()
        {
            string _ver = PlayerPrefs.GetString("版本号");
            if (_ver == AppManager.Instance.ProjectID)//应用过
            {
                _cachedView.FirstGuangGaoTrans.gameObject.SetActive(false);
                GUIManager.Instance.jsState = "不开启介绍";
            }
            else
            {
                _cachedView.FirstGuangGaoTrans.gameObject.SetActive(true);
                GUIManager.Instance.jsState = "开启介绍";
            }
        }

        /// <summary>
        /// 广告向左移动
        /// </summary>
        private void MoveLeft()
        {
            UICtrlItemAdvertisementTexture ic = _itemPools.GetUnItem(0);
            _itemPools.Remove(ic);
            _itemPools.Add(ic);
            ic.UITrans.localPosition = topPos;
            topPos += Vector3.right * 725f;
        }

        /// <summary>
        /// 广告向右移动
        /// </summary>
        private void MoveRight()
        {
            UICtrlItemAdvertisementTexture ic = _itemPools.GetUnItem(_itemPools.Count - 1);
            UICtrlItemAdvertisementTexture ic2 = _itemPools.GetUnItem(0);
            _itemPools.Remove(ic);
            _itemPools.Insert(0, ic);
            topPos += Vector3.left * 725f;
            ic.UITrans.localPosition = new Vector3(ic2.UITrans.localPosition.x - 725f, 0f);
            IsUnLeft = false;
        }

        /// <summary>
        /// 广告循环轮播
        /// </summary>
        public void GuangGaoRound()
        {
            if (_itemPools.Count < 2) { return; }
            // Container x plus page x gives the page's position in view space.
            float _posX = _cachedView.GuanggaoTrans.localPosition.x + _itemPools.GetUnItem(0).UITrans.localPosition.x;
            if (_posX > 5f)
            {
                IsUnLeft = true;
                MoveRight();
            }
            _posX = _cachedView.GuanggaoTrans.localPosition.x + _itemPools.GetUnItem(0).UITrans.localPosition.x + 800f;
            if (_posX < 0f)
            {
                if (IsUnLeft) { return; }
                MoveLeft();
            }
        }

        /// <summary>
        /// 活动自动滚动
        /// </summary>
        private void GuangGaoMove()
        {
            if (!notCanMove && AppManager.Instance.MarketData.ActivityInfo.Count > 1)
            {
                adverMoveTime += Time.deltaTime;
                // The 0.01 margin means the timer fires just after four seconds, not at exactly
                // four.
                if (adverMoveTime - 4.0f > 0.01f)
                {
                    adverMoveTime = 0f;
                    if (GuangGaoTransLeft)
                    {
                        SpringPanel.Begin(_cachedView.GuanggaoTrans.gameObject, _cachedView.GuanggaoTrans.localPosition + Vector3.left * 725f, 6f);
                    }
                }
                if (Mathf.Round(_cachedView.GuanggaoTrans.localPosition.x) >= 0)
                {
                    GuangGaoTransLeft = true;
                }
            }
        }

        /// <summary>
        /// 更新每日看点
        /// </summary>
        public void OnUpdateStampsPopularInfo()
        {
            if (!_isInit) return;
            List<UserInfo> list = AppManager.Instance.UserData.StampsPopular;
            for (int i = 0; i < list.Count; i++)
            {
                stampsPopular[i].Data = list[i];
            }
        }

        /// <summary>
        /// 更新看点
        /// </summary>
        public void OnClickChangeStampsPopularInfo(System.Action action = null)
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexChangeButton);
            OnUpdateStampsPopularInfo();
            HttpNetworkManager.Instance.SendStampsPopular(AppManager.Instance.UserData.StampsUserIndex, StopChangePic);
            for (int i = 0; i < _cachedView.StampsPopularList.Length; i++)
            {
                _cachedView.StampsPopularList[i].StartLoading();
            }
        }

        /// <summary>
        /// Callback for the popular-users request; ends the loading state on every slot.
        /// </summary>
        public void StopChangePic()
        {
            for (int i = 0; i < _cachedView.StampsPopularList.Length; i++)
            {
                _cachedView.StampsPopularList[i].StopLoading();
            }
        }

        /// <summary>
        /// 直播点击
        /// </summary>
        public void OnZhiBoClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexLiveButton);
            StatisticsManager.Instance.SendStatiticsData(29, 1);
            // Opens the live page on the game host with a query string appended.
            UniWebViewManager.Instance.OpenUrl(AppManager.Instance.GameIP + "/zb.html?type=noad");
        }

        /// <summary>
        /// 热门话题点击
        /// </summary>
        public void OnClickPopularTopic()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexHotTopicButton);
            GUIFrontUIManager.Instance.OpenUI<UICtrlTopicInformationPanel>();
        }

        /// <summary>
        /// 新票点击
        /// </summary>
        public void OnNewGoodsClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexPurchaseButton);
            MarketManager.Instance.OpenNewGoodsPanel();
        }

        /// <summary>
        /// 排行点击
        /// </summary>
        public void OnRankClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexRankButton);
            MarketManager.Instance.OpenRankPanel();
            // Reads the rank panel's id right after opening it, so OpenRankPanel must leave
            // UICtrlRankPanel.Instance available.
            StatisticsManager.Instance.SendStatiticsData(14, UICtrlRankPanel.Instance.id, 0);
        }

        /// <summary>
        /// 排行榜讨论排行点击
        /// </summary>
        public void OnRankTaolunClickHandler()
        {
            MarketManager.Instance.OpenRankPanel();
            // Each rank shortcut opens the same panel and scrolls it to a different position: 1
            // for discussion, 2 for turnover, 3 for visits.
            UICtrlRankPanel.Instance.ResetScrollViewPos(1);
        }

        /// <summary>
        /// 排行榜访问指数点击
        /// </summary>
        public void OnRankFangwenClickHandler()
        {
            MarketManager.Instance.OpenRankPanel();
            UICtrlRankPanel.Instance.ResetScrollViewPos(3);
        }

        /// <summary>
        /// 投资参考或活动跳转页面
        /// </summary>
        public void OnClickReferenceButton()
        {
            EActivity activity = AppManager.Instance.MarketData.ActivitySingle;
            if (AppManager.Instance.MarketData.IsResferce)
            {
                GUIFrontUIManager.Instance.OpenUI<UICtrlInvestmentReferencePanel>();
            }
            else if (activity != null)
            {
                switch (activity.type)
                {
                    case EActivityType.Article:
                        InformationManager.Instance.OpenArticle(int.Parse(activity.param));
                        break;
                    case EActivityType.Url:
                        UniWebViewManager.Instance.OpenUrl(activity.param);
                        break;
                    case EActivityType.Dav:
                        InformationManager.Instance.OpenV(int.Parse(activity.param));
                        break;
                }
            }
        }

        /// <summary>
        /// 益问益答更新
        /// </summary>
        public void UpdateIndexQuizInfo()
        {
            if (!_isInit) return;
            _quizItemPool.SetActive(false);
            Vector3 pos = Vector3.zero;
            List<IndexQuizInfo> data = AppManager.Instance.MarketData.IndexQuiz;
            for (int i = 0; i < data.Count; i++)
            {
                UICtrlItemIndexQuiz ic = _quizItemPool.GetItem(i, _cachedView.indexQuizRoot, pos);
                pos += Vector3.right * 260;
                ic.Data = data[i];
            }
            // The lists are cleared before refilling so items from an earlier layout are not
            // registered twice.
            _cachedView.scrollviewMove.QuizDragInfo.Clear();
            _cachedView.scrollviewMove.QuizBuDragInfo.Clear();
            _cachedView.scrollviewMove.QuizBuDragInfo1.Clear();
            for (int i = 0; i < _quizItemPool.Count; i++)
            {
                _cachedView.scrollviewMove.QuizDragInfo.Add(_quizItemPool.GetItem(i).UITrans.GetComponent<UIDragScrollView>());
                _cachedView.scrollviewMove.QuizBuDragInfo.Add(_quizItemPool.GetItem(i).UITrans.GetChild(0).GetComponent<UIDragScrollView>());
                _cachedView.scrollviewMove.QuizBuDragInfo1.Add(_quizItemPool.GetItem(i).UITrans.GetChild(1).GetComponent<UIDragScrollView>());
            }
        }

        /// <summary>
        /// 资料荟萃点击
        /// </summary>
        public void OnClickDateCollection()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlDataCollectionPanel>();
        }

        /// <summary>
        /// 我的动态
        /// </summary>
        public void OnClickMyNewsButton()
        {
            // Logged-out users get the common unlogin message instead of the panel.
            if (AppManager.Instance.UserData.IsLogin)
            {
                GUIFrontUIManager.Instance.OpenUI<UICtrlMyNewsListPanel>();
                HttpNetworkManager.Instance.SendGetMyNewsList();
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        /// <summary>
        /// 排行榜成交额排行
        /// </summary>
        public void OnRankStrikeClickHandler()
        {
            MarketManager.Instance.OpenRankPanel();
            UICtrlRankPanel.Instance.ResetScrollViewPos(2);
        }

        /// <summary>
        /// 托管点击
        /// </summary>
        public void OnDepositClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexDespositButton);
            MarketManager.Instance.OpenDepositPanel();
        }

        /// <summary>
        /// 行情界面按钮
        /// </summary>
        public void OnQuotationClickHandler()
        {
            MarketManager.Instance.ClickPanel = EMarketPanel.HangqingButton;
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexHangQingButton);
            StatisticsManager.Instance.SendStatiticsData(29, 1);
            MarketManager.Instance.OpenQuotationPanel();
        }

        /// <summary>
        /// 行情指数左侧按钮
        /// </summary>
        public void OnMarketIndexLeft()
        {
            MarketManager.Instance.ClickPanel = EMarketPanel.HangQingIcon;
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexQuotationIndexLeft);
            MarketManager.Instance.OpenQuotationPanel();
        }

        /// <summary>
        /// 搜索点击
        /// </summary>
        public void OnSearchClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexSearchButton);
            MarketManager.Instance.OpenSearchPanel();
        }

        /// <summary>
        /// 开户点击
        /// </summary>
        public void OnNewAccountClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexOpenAccountButton);
            UniWebViewManager.Instance.OpenUrl("http://m.stampmarket.example/mobileregister.jsp");
            StatisticsManager.Instance.SendStatiticsData(18,1);
        }

        /// <summary>
        /// Hides the first-run intro, records on GUIManager that it was closed, and sends the
        /// system notification request.
        /// </summary>
        public void OnClearFirstGuangGao()
        {
            _cachedView.FirstGuangGaoTrans.gameObject.SetActive(false);
            GUIManager.Instance.isCloseJieshao = true;
            HttpNetworkManager.Instance.SendSystemNotification();
        }

        /// <summary>
        /// Runs the base back-key handling first, then passes the back press on to ShareManager.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
            ShareManager.Instance.AndroidHomePress();
        }

        /// <summary>
        /// 申购
        /// </summary>
        /// <param name="Count"></param>
        private void OnBuyNewGoodsTishiUpdate(int Count)
        {
            if (!_isInit) return;
            _cachedView.newGoodsNum.text = "申购（" + Count + "）";
            if (Count > 0)
            {
                _cachedView.newGoodsNum.color = new Color(0.8784314f, 0.24313726f, 0.24705882f);
                _cachedView.newGoodsSprite.color = new Color(0.8784314f, 0.24313726f, 0.24705882f);
            }
            else
            {
                _cachedView.newGoodsNum.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
                _cachedView.newGoodsSprite.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
            }
        }

        /// <summary>
        /// 托管
        /// </summary>
        /// <param name="Count"></param>
        private void OnDepositTishiUpdate(int Count)
        {
            if (!_isInit) return;
            _cachedView.depositNum.text = "托管（" + Count + "）";
            if (Count > 0)
            {
                _cachedView.depositNum.color = new Color(0.8784314f, 0.24313726f, 0.24705882f);
                _cachedView.depositSprite.color = new Color(0.8784314f, 0.24313726f, 0.24705882f);
            }
            else
            {
                _cachedView.depositNum.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
                _cachedView.depositSprite.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 成交额排行更新
        /// </summary>
        /// <param name="chengjiao"></param>
        private void OnStrikeRateRankIngUpdate(string chengjiao)
        {
            if (!_isInit) return;
            List<ERankInfo> list = AppManager.Instance.MarketData.GetRankList(chengjiao, 0);
            _strikeRankPool.SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                UICtrlItemRankDzpName ic = _strikeRankPool.GetItem(i, _cachedView.strikeTransRoot, new Vector3(0, i * -80));
                ic.isShowDzpName = true;
                if (i < list.Count)
                {
                    ERankInfo item = list[i];
                    ic.isStrike = false;
                    ic.StrikeRate = item;
                }
                else
                {
                    ic.StrikeRate = null;
                }
            }
        }

        /// <summary>
        /// Discussion board version of the turnover board, writing TaolunWeekRank instead of
        /// StrikeRate.
        /// </summary>
        private void OnTaolunRankIngUpdate(string taolun)
        {
            if (!_isInit) return;
            List<ERankInfo> list = AppManager.Instance.MarketData.GetRankList(taolun, 0);
            _taolunRankPool.SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                UICtrlItemRankDzpName ic = _taolunRankPool.GetItem(i, _cachedView.taolunTransRoot, new Vector3(0, i * -80));
                ic.isShowDzpName = true;
                if (i < list.Count)
                {
                    ERankInfo item = list[i];
                    ic.TaolunWeekRank = item;
                }
                else
                {
                    ic.TaolunWeekRank = null;
                }
            }
        }
        /// <summary>
        /// 访问热度指数轮播
        /// </summary>
        /// <param name="fangwen"></param>
        private void OnFangwenRankIngUpdate(string fangwen)
        {
            if (!_isInit) return;
            List<ERankInfo> list = AppManager.Instance.MarketData.GetRankList(fangwen, 0);
            _fangwenRankPool.SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                UICtrlItemRankDzpName ic = _fangwenRankPool.GetItem(i, _cachedView.fangwenTransRoot, new Vector3(0, i * -80));
                ic.isShowDzpName = true;
                if (i < list.Count)
                {
                    ERankInfo item = list[i];
                    ic.FangwenTodayRank = item;
                }
                else
                {
                    ic.FangwenTodayRank = null;
                }
            }
        }

        /// <summary>
        /// 热门提问按钮
        /// </summary>
        public void OnClickInterlocutionHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexWitAskButton);
            UICtrlMainTag.Instance.OnMessageClickHandler();
            UICtrlDongtaiIndexPanel.Instance.OnInterlocutionClickHandler();
            UICtrlInterlocutionPanel.Instance.OnClickHotAnswerHandler();
        }

        /// <summary>
        /// 每日盘点按钮
        /// </summary>
        public void OnClickAnalysisMore()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexAnalysisButton);
            GUIFrontUIManager.Instance.OpenUI<UICtrlMarketAnalysisPanel>();
        }

        /// <summary>
        /// 动态更新活动title
        /// </summary>
        public void UpdateActivityTitle(string t)
        {
            if (!_isInit || !IsOpen) return;
            if (!string.IsNullOrEmpty(t))
            {
                _cachedView.activityTitle.text = t;
            }
        }



        public void OnClickHongBiActivity()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlDallanorActivity>();
        }

        /// <summary>
        /// 公告点击
        /// </summary>
        public void OnClickArticleMore()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexNewNoticeButton);
            GUIFrontUIManager.Instance.OpenUI<UICtrlInfomationIndexPanel>();
        }
        #endregion

        #endregion

    }
}
