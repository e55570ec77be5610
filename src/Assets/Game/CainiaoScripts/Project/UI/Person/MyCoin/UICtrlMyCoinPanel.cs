/*
 * Runs the user's coin page: the balance, a sign-in toggle, an optional banner and a two-column
 * grid of goods with pull-to-refresh and load-more. Awake subscribes to named events, and Init
 * connects the scroll view's refresh and get-more callbacks to this controller. Open resets paging
 * and sends requests for goods page 1, the coin balance and the banner info. The subscribed
 * handlers then fill the view as events arrive. The page field carries the next goods page from
 * UpdateItemGoods to OnMoreHandler.
 */
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlMyCoinPanel : UICtrlViewRelateBase<UIViewMyCoinPanel>
    {
        public UICtrlMyCoinPanel()
        {
 
        }

        #region 重载ICtrlInterface
        private UIItemPool<UICtrlItemHBGoodsList> _goodsItemPool = new UIItemPool<UICtrlItemHBGoodsList>();
        private bool isRegister;
        /// <summary>
        /// Next goods page to request. It is zeroed on Open and set to the received page plus one
        /// in UpdateItemGoods.
        /// </summary>
        private int page = 0;
        /// <summary>
        /// Last banner activity received. It stays null until UpdateHBGuangGao runs, and while it
        /// is null a banner click does nothing.
        /// </summary>
        private EActivity _data;

        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();

            // The handlers for the update and banner events ignore events while the panel is not
            // initialised or not open. OnSigiInSuccess and OnExchangeSuccess have no such check.
            AddListener("OnUpdateMyCoin", OnUpdateMyCoin);
            AddListener<int>("OnSigiInSuccess", OnSigiInSuccess);
            AddListener<int>("UpdateHBGoods", UpdateItemGoods);
            AddListener<EActivity>("UpdateHBGuangGao", UpdateHBGuangGao);

            AddListener("ExchangeSuccess", OnExchangeSuccess);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }
        #endregion

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!(base.Open(value, ignoreAnim))) 
            {
                return false;
            }
            page = 0;
            AppManager.Instance.UserData.GetUpdateHBGoods(1);
            // Shows the cached balance and hides the banner before the requests below are
            // answered.
            OnUpdateMyCoin();
            AppManager.Instance.UserData.SendGetMyCoin();
            AppManager.Instance.DongtaiData.SendGetSmallAdvInfoRequest(ESmallAdvType.MyCoin);
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!(base.Close(ignoreAnim)))
            {
                return false;
            }
            // Resets the scroll and hides pooled items so a later Open starts from a clean grid.
            _cachedView.ScrollView.ResetPosition();
            _goodsItemPool.SetActive(false);
            return true;
        }

        public void OnUpdateMyCoin()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            _cachedView.GuanggaoTrans.gameObject.SetActive(false);
            // This is the grid position without a banner. UpdateHBGuangGao moves the grid 156
            // units lower, to y -811, to make room for the banner.
            _cachedView.ItemRoot.transform.localPosition = new Vector3(-339, -655, 0);
            _cachedView.myCoinNum.text = AppManager.Instance.UserData.CoinNum.ToString();
            isRegister = AppManager.Instance.UserData.IsRegister;
            // The sign object is shown when IsRegister is false, and unSign is shown when it is
            // true.
            _cachedView.sign.gameObject.SetActive(!isRegister);
            _cachedView.unSign.gameObject.SetActive(isRegister);
        }

        public void UpdateItemGoods(int page)
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            this.page = page + 1;
            // Hides every pooled item first, so items left over from a longer earlier list stay
            // hidden.
            _goodsItemPool.SetActive(false);
            var itemlist = AppManager.Instance.UserData.GetHBGoodsByType(HBGoodsType.GoodsList);
            Vector3 pos = new Vector3(0, 0, 0);
            // The loop increments i before working out the next position, so item i sits at column
            // i%2 and row i/2. For example, item 0 is at (0,0), item 1 at (350,0), item 2 at
            // (0,-380) and item 3 at (350,-380).
            for (int i = 0; i < itemlist.Count;)
            {
                var item = _goodsItemPool.GetItem(i, _cachedView.ItemRoot, pos);
                item.Data = itemlist[i];
                i++;
                int a = i % 2, b = i / 2;
                pos = new Vector3(a * 350, b * -380, 0);
            }
            UpdateHasMore();
        }

        public void UpdateHBGuangGao(EActivity activity)
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            
            _data = activity;
            
            _cachedView.GuanggaoTrans.gameObject.SetActive(true);
            ResourceManager.Instance.RetrieveUIMaterial(activity.bigphoto, _cachedView.Image);
            // Pushes the goods grid down below the visible banner.
            _cachedView.ItemRoot.transform.localPosition = new Vector3(-339, -811, 0);
        }

        public void OnClickGuangGaoHandler()
        {
            if (_data != null)
            {
                // Article and Dav parse param as an int. Any type not listed here is ignored.
                switch (_data.type)
                {
                    case EActivityType.Article: //资讯详情页
                        InformationManager.Instance.OpenArticle(int.Parse(_data.param));
                        break;
                    case EActivityType.Url: //活动页
                        UniWebViewManager.Instance.OpenUrl(_data.param);
                        break;
                    case EActivityType.Dav: //VIDEO视频图文详情
                        InformationManager.Instance.OpenV(int.Parse(_data.param));
                        break;
                    case EActivityType.TodayTopic:  //热门专题
                        GUIFrontUIManager.Instance.OpenUI<UICtrlTopicInformationPanel>();
                        break;
                    case EActivityType.DaPanFenXi: //大盘分析
                        GUIFrontUIManager.Instance.OpenUI<UICtrlMarketAnalysisPanel>();
                        break;
                    case EActivityType.DataChoose: //资料精选
                        GUIFrontUIManager.Instance.OpenUI<UICtrlDataCollectionPanel>();
                        break;
                    case EActivityType.NewGongGao: //官方公告
                        GUIFrontUIManager.Instance.OpenUI<UICtrlInfomationIndexPanel>();
                        break;
                    case EActivityType.TouZiGanHuo: //投资干货
                        GUIFrontUIManager.Instance.OpenUI<UICtrlInvestmentReferencePanel>();
                        break;
                }
            }
        }

        public void OnClickSigninHandler()
        {
            // Flips the toggle before the request is answered. The balance text changes only when
            // OnSigiInSuccess fires.
            _cachedView.sign.gameObject.SetActive(false);
            _cachedView.unSign.gameObject.SetActive(true);
            AppManager.Instance.UserData.SendSigninRequest();
        }

        public void OnSigiInSuccess(int changeCoin)
        {
            // Reads the balance from UserData instead of using the changeCoin argument.
            _cachedView.myCoinNum.text = AppManager.Instance.UserData.CoinNum.ToString();
        }

        public void OnExchangeSuccess()
        {
            _cachedView.myCoinNum.text = AppManager.Instance.UserData.CoinNum.ToString();
        }

        public void OnClickDetailHandler()
        {
            UserManager.Instance.OpenMyCoinDetailPanel();
        }

        public void OnClickActivityHandler()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlDallanorActivity>();
        }

        public void OnClickExchangeHistoryHandler()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlExchangeHistoryPanel>();
        }

        public void OnClickRuleHandler()
        {
            UniWebViewManager.Instance.OpenUrl(AppManager.Instance.GameIP + "/mobile/red_coin_rule.jsp");
        }

        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this);
        }

        public void OnMoreHandler()
        {
            // Asks for the page stored by the last UpdateItemGoods. StopGetMoreLoad runs when the
            // request completes.
            AppManager.Instance.UserData.GetUpdateMoreHBGoods(page, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        public void DragRefresh()
        {
            // Refresh always asks for page 1. StopLoad only ends the refresh animation.
            AppManager.Instance.UserData.GetUpdateHBGoods(1, StopLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_duihuan");
        }

        public void StopLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }

        private void UpdateHasMore()
        {
            // Turns get-more dragging on or off according to whether UserData reports more goods,
            // and shows the no-more state when it reports none.
            if (AppManager.Instance.UserData.HBGoodsHasMore(HBGoodsType.GoodsList))
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }

        public override void AndroidReturnEvent()
        {
            // The Android back button behaves like a left swipe and closes the panel only while it
            // is open.
            SwipeLeftEvent();
        }
    }
}
