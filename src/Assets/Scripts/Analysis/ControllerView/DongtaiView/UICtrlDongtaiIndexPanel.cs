/*
 * Drives a scrolling list of EDongtaiItem entries for the selected dzp type, reusing a pool of at
 * most 20 UICtrlItemDongtaiList rows. OnUpdateDongtaiList lays rows out downward from the shared
 * pos cursor. Each frame OnMoveUpdate recycles the last row to the top (MoveUp) or the first row
 * to the bottom (MoveDown) and rebinds its data from itemlist. When _activity qualifies, one
 * UICtrlItemSmallAdvTexture item is placed at itemlist index 5. Data requests go through
 * AppManager.Instance.DongtaiData with StopLoad or StopGetMoreLoad as callbacks, and RefurbishPos
 * resets pos, IsInSetUp and row data so the next layout starts from the top.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using LitJson;


namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlDongtaiIndexPanel : UICtrlViewRelateBase<UIViewDongtaiIndexPanel>
    {
        /// <summary>
        /// Set true by Open, OnUpdateNewDongtaiList, UpdateActivity and DragRefresh.
        /// OnUpdateDongtaiList resets it to false when it places the item, so the item is placed at
        /// most once per request.
        /// </summary>
        public bool IsCreateGG = false;
        /// <summary>
        /// Only index 0 of this pool is ever requested, so at most one item is shown.
        /// </summary>
        private UIItemPool<UICtrlItemSmallAdvTexture> _GGitemPool = new UIItemPool<UICtrlItemSmallAdvTexture>();
        private UIItemPool<UICtrlItemDongtaiList> _dongtaiItemPool = new UIItemPool<UICtrlItemDongtaiList>();
        private Dictionary<EDongtaiType, long> _lastRefreshTime = new Dictionary<EDongtaiType, long>();
        private UIItemPool<UICtrlItemDongtaiDzpButton> _dzpNameItemPool = new UIItemPool<UICtrlItemDongtaiDzpButton>();
        /// <summary>
        /// Maps dzpId to its button so ChangeDzp and UpdateDzp can toggle IsSelect. Rebuilt by
        /// UpdateDongtaiDzpName; Dictionary.Add throws if two configs share a dzpId.
        /// </summary>
        private Dictionary<int, UICtrlItemDongtaiDzpButton> _tagDzpDic = new Dictionary<int, UICtrlItemDongtaiDzpButton>();

        public static UICtrlDongtaiIndexPanel Instance
        {
            get
            {
                // If GetUI returns null, null is cached and the lookup is repeated on the next
                // access.
                UICtrlDongtaiIndexPanel t = _instance == null ? GUIManager.Instance.GetUI<UICtrlDongtaiIndexPanel>() : _instance;
                _instance = t;
                return t;
            }
        }

        /// <summary>
        /// Snapshot from GetDzpByType(_dzpType). MoveUp and MoveDown find neighbours with IndexOf,
        /// so row Data must match elements of this list.
        /// </summary>
        public List<EDongtaiItem> itemlist = new List<EDongtaiItem>();
        private int _dzpType = 0;
        private EActivity _activity;
        private static UICtrlDongtaiIndexPanel _instance;
        /// <summary>
        /// Layout cursor: the localPosition where the next row appended at the bottom goes. Each
        /// placed row moves it down by that row's Height.
        /// </summary>
        Vector3 pos = new Vector3();

        private long GetLastRefreshTime(EDongtaiType type)
        {
            if (!_lastRefreshTime.ContainsKey(type))
            {
                // An unseen type is seeded with -1 * 1000, that is -1000.
                _lastRefreshTime.Add(type, -1 * 1000);
            }
            return _lastRefreshTime[type];
        }
        #region 循环
        public override void Awake()
        {
            // The handlers run only when these message names match the strings the senders
            // broadcast.
            AddListener("OnUpdateDongtaiList", OnUpdateDongtaiList);
            AddListener("UpdateMoveDown",UpdateMoveDown);
            AddListener("OnUpdateNewDongtaiList", OnUpdateNewDongtaiList);
            AddListener<EContentType, int>("OnDongtaiLikeUpdate", OnDongtaiLikeUpdate);
            AddListener<EActivity>("OnUpdateDongtaiGG", UpdateActivity);
            AddListener("UpdateDongtaiDzpName", UpdateDongtaiDzpName);

        }
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _uiTrans.parent = DongtaiManager.Instance.UITrans;
            _cachedView.uictrl = this;
            // Pulling down calls DragRefresh; pulling past the end calls OnMoreHandler.
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            IsCreateGG = true;
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            // Selects the New tab. Through ChangePanel and ChangeDzp(0) this also sends a refresh
            // request.
            OnNewDongtaiClickHandler();

            GUIFrontUIManager.Instance.OpenUI<UICtrlDynamicButton>();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            // Clears row data and positions so a later Open lays out from the top.
            RefurbishPos();
            return true;


        }
        public override void Update()
        {
            base.Update();
            if (!_uiPanel || !_isOpen)
                return;
            OnMoveUpdate();
        }
        #endregion
        #region 方法

        /// <summary>
        /// Ignored before Init; otherwise allows the item to be placed again and re-lays out the
        /// list.
        /// </summary>
        private void OnUpdateNewDongtaiList()
        {
            if (!_isInit)
            {
                return;
            }
            IsCreateGG = true;
            OnUpdateDongtaiList();
        }
       /// <summary>
       /// Places one button per DongtaiDzpList entry, left to right from (-360,-37). x advances by
       /// each item's Height; with heights of 120 the buttons sit at x = -360, -240, -120.
       /// </summary>
       public void UpdateDongtaiDzpName()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            // Clears the map and hides all pooled buttons before reusing them by index.
            _tagDzpDic.Clear();
            _dzpNameItemPool.SetActive(false);
            List<DzpConfig> configs = AppConfig.Instance.DongtaiDzpList;
            Vector3 pos = new Vector3(-360, -37, 0);
            for (int i = 0; i < configs.Count; i++)
            {
                UICtrlItemDongtaiDzpButton item = _dzpNameItemPool.GetItem(i, _cachedView.DzpItem, pos);
                item.uictrl = this;
                item.Data = configs[i];
                _tagDzpDic.Add(item.Data.dzpId, item);
                pos += Vector3.right * item.Height;
            }
        }

        private void OnUpdateDongtaiList()
        {

            if (!_isInit || !_isOpen)
            {
                return;
            }
            
            if (_dongtaiItemPool.Count > 0)
            {
                // Starts the layout from the first row's current position, so the list stays where
                // it is scrolled.
                pos = _dongtaiItemPool.GetItem(0).UITrans.localPosition;
            }

            _dongtaiItemPool.SetActive(false);
            _GGitemPool.SetActive(false);
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            itemlist = AppManager.Instance.DongtaiData.GetDzpByType(_dzpType);
            // With an empty list every row stays hidden, and UpdateHasMore and the flag resets at
            // the end are skipped.
            if (itemlist.Count == 0)
            {
                return;
            }
            // m is the itemlist index bound to the first row. If row 0 showed the id at index 7, m
            // = 7 and the rows are rebound to itemlist[7..26].
            int m = 0;
            if (_dongtaiItemPool.Count > 0 && _dongtaiItemPool.GetItem(0).Data != null)
            {
                foreach (var item in itemlist)
                {
                    if (item.id == _dongtaiItemPool.GetItem(0).Data.id)
                    {
                        m = itemlist.IndexOf(item);
                        break;
                    }
                }
            }

            // After RefurbishPos set IsInSetUp, layout restarts at index 0 from the origin.
            if (AppManager.Instance.DongtaiData.IsInSetUp)
            {
                m = 0;
                pos = Vector3.zero;
            }

            // i indexes pool rows (capped at 20) and m indexes itemlist; the loop stops when
            // either runs out.
            for (int i = 0; m < itemlist.Count && i < 20; i++, m++)
            {
                // The item is centred in a gap of gah units. gah is _activity.photo parsed as an
                // int, or 110 otherwise. With 110, pos drops 55, the item is placed, then pos
                // drops 55 more. With an odd gah such as 111, integer division gives 55 each time.
                if (m == 5 && _activity != null)
                {
                    if (_activity.smallType == ESmallAdvType.Dongtai)
                    {
                        if (IsCreateGG)
                        {
                            IsCreateGG = false;
                        if(_activity.IsDongtai)    
                        {
                            int gah;
                            bool isNum = int.TryParse(_activity.photo, out gah);
                            if (!isNum)
                            {
                                gah = 110;
                            }
                            pos += Vector3.down * (gah/2);
                            UICtrlItemSmallAdvTexture gg = _GGitemPool.GetItem(0, _cachedView.ItemRoot, pos);
                            gg.Data = _activity;
                            pos += Vector3.down * (gah/2);
                            }
                        }

                    }
                }

                // Existing pool rows are reused; past the pool's end a new row is created and
                // added.
                if (i < _dongtaiItemPool.Count)
                {
                    UICtrlItemDongtaiList gd = new UICtrlItemDongtaiList();
                    // In set-up mode m started at 0 and moves with i, so itemlist[i] is the same
                    // entry as itemlist[m].
                    if (AppManager.Instance.DongtaiData.IsInSetUp)
                    {
                        gd = _dongtaiItemPool.GetItem(i);
                        gd.uictrl = this;
                        gd.Data = itemlist[i];
                        gd.Index = i;
                        gd.UITrans.localPosition = pos;
                        pos += Vector3.down * gd.Height;
                    }
                    else
                    {
                        gd = _dongtaiItemPool.GetItem(i);
                        // Both branches bind itemlist[m] at pos; only a row with no data also gets
                        // its uictrl set.
                        if (gd.Data == null)
                        {
                            gd.uictrl = this;
                            gd.Data = itemlist[m];
                            gd.Index = m;
                            gd.UITrans.localPosition = pos;
                            pos += Vector3.down * gd.Height;
                        }
                        else
                        {
                            gd.Index = m;
                            gd.Data = itemlist[m];
                            gd.UITrans.localPosition = pos;
                            pos += Vector3.down * gd.Height;
                        }
                        gd.Visible = true;
                    }
				}
				else
				{
					UICtrlItemDongtaiList gm = new UICtrlItemDongtaiList();
                    // A new row is initialised under ItemRoot at pos and added to the pool so
                    // later layouts reuse it.
                    gm.Init(_cachedView.ItemRoot, pos);
					EDongtaiItem data = itemlist[m];
					gm.Data = data;
					gm.uictrl = this;

					pos += Vector3.down * gm.Height;
					
					_dongtaiItemPool.Add(gm);
				}

            }
            // Updates get-more, clears set-up mode and re-enables MoveDown.
            UpdateHasMore();
            AppManager.Instance.DongtaiData.IsInSetUp = false;
            IsUnDown = false;
        }


        /// <summary>
        /// While true, OnMoveUpdate skips MoveDown. RefurbishPos and OnMoreHandler set it;
        /// OnUpdateDongtaiList clears it.
        /// </summary>
        private bool IsUnDown = false;
        /// <summary>
        /// Uses pool order (GetUnItem), which MoveUp and MoveDown rotate. Adding the scroll view's
        /// y to a row's y gives how far that row has moved up past the view. Needs at least three
        /// rows.
        /// </summary>
        public void OnMoveUpdate()
        {
            if (_dongtaiItemPool.Count < 3)
            {
                return;
            }

            // For example, scroll y 2300 plus first row y -200 gives 2100; this exceeds 2000, so
            // the first row is moved to the bottom.
            float destance = _cachedView.ScrollView.transform.localPosition.y +
                                 _dongtaiItemPool.GetUnItem(0).UITrans.localPosition.y;
            if (destance > 2000)
            {
                if (IsUnDown)
                {
                    return;
                }
                MoveDown();
            }     
            
            // For example, scroll y 100 plus second row y -250 gives -150; this is below 0, so the
            // last row is moved to the top. MoveUp is suppressed while in set-up mode.
            destance = _cachedView.ScrollView.transform.localPosition.y +
                                 _dongtaiItemPool.GetUnItem(1).UITrans.localPosition.y;
            if (destance < 0)
            {
                if (AppManager.Instance.DongtaiData.IsInSetUp)
                {
                    return;
                }
                MoveUp();
            }
        }

        /// <summary>
        /// Blocks re-entry into MoveUp; MoveUp also clears downState when it completes.
        /// </summary>
        private bool upState = false;  
        private void MoveUp()
        {
            if (upState || itemlist.Count == 0 || _dongtaiItemPool.GetUnItem(0).Data==null)
            {
                return;
            }
            upState = true;

            // The last row in pool order is moved to the front and bound to the entry just above
            // the current first row.
            UICtrlItemDongtaiList down = _dongtaiItemPool.GetUnItem(_dongtaiItemPool.Count - 1);
            UICtrlItemDongtaiList up = _dongtaiItemPool.GetUnItem(0);
            // A first row at index 0, or not found (-1), has nothing above it.
            if (itemlist.IndexOf(up.Data) <= 0 )
            {
                upState = false;
                return;
            }
            _dongtaiItemPool.Remove(down);
            _dongtaiItemPool.Insert(0, down);
            // The bottom cursor moves up by the height of the row taken from the bottom.
            pos += Vector3.up * down.Height;
            try
            {
                down.Data = itemlist[itemlist.IndexOf(up.Data) - 1];
            }
            catch
            {
                return;
            }
            // The new row holds index 4, so the item goes between it and the old top row (index
            // 5). The item is placed gah/2 above that row, and gah is passed to down.IsCreateGG.
            // The pos declared here is a local, not the field.
            if(itemlist.IndexOf(up.Data)-1==4&&_activity!=null)
            {
            if(_activity.smallType == ESmallAdvType.Dongtai)
                {
                if(_activity.IsDongtai)
                    {
                    int gah;
                    bool isNum = int.TryParse(_activity.photo, out gah);
                    if(!isNum)
                    {
                    gah = 110;
                    }
                    Vector3 pos=up.UITrans.localPosition+Vector3.up*(gah/2);
                    UICtrlItemSmallAdvTexture gg =_GGitemPool.GetItem(0, _cachedView.ItemRoot, pos);
                    gg.Data = _activity;
                    down.IsCreateGG(gah);
                    }

                }

            }

            // The row is placed directly above the old top row, offset by its own height, at x =
            // 0.
            down.UITrans.localPosition = new Vector3(0, up.UITrans.localPosition.y + down.Height);

            upState = false;
            downState = false;

        }
        /// <summary>
        /// Stays true once the list end is reached with no more data, which stops MoveDown until
        /// UpdateMoveDown clears it or MoveUp completes.
        /// </summary>
        private bool downState = false;   
        private void MoveDown()
        {
            if (downState || itemlist.Count==0)
            {
                return;
            }

            downState = true;

            UICtrlItemDongtaiList up = _dongtaiItemPool.GetUnItem(0);
            UICtrlItemDongtaiList down = _dongtaiItemPool.GetUnItem(_dongtaiItemPool.Count - 1);

            // At the last entry, the flag is cleared only if the server has more, so later frames
            // can retry.
            if (down.Data == null || itemlist.IndexOf(down.Data) == itemlist.Count-1)
            {  
                if( AppManager.Instance.DongtaiData.GetDzpHasMore(_dzpType))
                {
                    downState = false;
                }
                return;
            }

            _dongtaiItemPool.Remove(up);
            _dongtaiItemPool.Add(up);

            
            try
            {
                // The first row moves to the end of the pool, is bound to the entry after the
                // current last row, and is placed at pos.
                up.Data = itemlist[itemlist.IndexOf(down.Data) + 1];

            }
            catch
            {
                return;
            }
            // Once the bound entry's index passes 26 (for example 27), the item is hidden.
            if(itemlist.IndexOf(down.Data) + 1>26)
            {
                  _GGitemPool.SetActive(false);
            }
             up.UITrans.localPosition = pos;
             pos += Vector3.down * up.Height;

             downState = false;
        }
        
        public void UpdateMoveDown()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            // Re-enables MoveDown after it stopped at the end of the list.
            downState = false;
        }

        public void RefurbishPos()
        {

            _GGitemPool.SetActive(false);
            // While IsInSetUp is set, the next layout starts at index 0 and MoveUp is suppressed;
            // IsUnDown blocks MoveDown.
            AppManager.Instance.DongtaiData.IsInSetUp = true;
            IsUnDown = true;
            pos = Vector3.zero;
            if (_dongtaiItemPool.Count > 0)
            {
                _dongtaiItemPool.GetItem(0).UITrans.localPosition = pos;
            }
            _cachedView.ScrollView.ResetPosition();
            for (int i = 0; i < _dongtaiItemPool.Count; i++)
            {
                UICtrlItemDongtaiList temp = _dongtaiItemPool.GetItem(i);
                // Nulling Data makes the first-row lookup in OnUpdateDongtaiList fall back to m =
                // 0.
                temp.Data = null;
            }
        }
        
       private void UpdateActivity(EActivity activity)
        {
            if (!_isOpen || !_isInit)
            {
                return;
            }
            // With the same id the existing instance is updated in place with Copy; otherwise the
            // reference is replaced.
            if (_activity != null && _activity.id == activity.id)
            {
                _activity.Copy(activity);
            }
            else
            {
                _activity = activity;
            }
            IsCreateGG = true;
           
            if (_dongtaiItemPool.Count > 0)
            {
                pos = _dongtaiItemPool.GetItem(0).UITrans.localPosition;
            }
            OnUpdateDongtaiList();
        }
        private void UpdateHasMore()
        {
            if (AppManager.Instance.DongtaiData.GetDzpHasMore(_dzpType))
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        private void OnDongtaiLikeUpdate(EContentType type, int id)
        {
            // Scans every pooled row, including hidden ones, and refreshes those matching both
            // type and id.
            foreach (UICtrlItemDongtaiList item in _dongtaiItemPool.ItemList)
            {
                if (item != null && item.Data != null && item.Data.type == type && item.Data.id == id)
                {
                    item.UpdateItem();
                }
            }
        }

        private void ChangePanel(EDongtaiType type)
        {
            // Re-lays out, rebuilds the tag buttons, then selects tag 0, which also triggers a
            // refresh.
            OnUpdateNewDongtaiList();
            UpdateDongtaiDzpName();
            ChangeDzp(0);
        }
        #endregion
        #region 事件
        public void OnRefreshHandler()
        {

            if (_isInit && _cachedView != null)
            {
                // Unlike DragRefresh, this first resets rows and scroll position.
                RefurbishPos();
                AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(EDongtaiType.New, _dzpType, StopLoad);
                AppManager.Instance.DongtaiData.SendGetSmallAdvInfoRequest(ESmallAdvType.Dongtai);
                _cachedView.ScrollView.DragToRefresh.NormalRefresh("_dongtai");
            }
        }
        public void OnMoreHandler()
        {
            // MoveDown stays blocked until the reply is laid out; layout then continues from the
            // first row's current position.
            IsUnDown = true;
            AppManager.Instance.DongtaiData.IsInSetUp = false;
            if (_dongtaiItemPool.Count > 0)
            {
                pos = _dongtaiItemPool.GetItem(0).UITrans.localPosition;
            }
            AppManager.Instance.DongtaiData.SendGetMoreDzpDongtaiList(EDongtaiType.New, _dzpType, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }
        public void DragRefresh()
        {
           // Allows the item to be placed again on the next layout; row data and positions are
           // kept.
           IsCreateGG= true;
            AppManager.Instance.DongtaiData.SendGetNewestDongtaiList(EDongtaiType.New, _dzpType, StopLoad);
            AppManager.Instance.DongtaiData.SendGetSmallAdvInfoRequest(ESmallAdvType.Dongtai);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_dongtai");
        }
        public void StopLoad()
        {
            // Closes the loading tip opened by ChangeDzp.
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }
        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            // Get-more is re-enabled or disabled from the updated has-more state.
            UpdateHasMore();
        }
        public void OnNewDongtaiClickHandler()
        {
            DongtaiManager.Instance.FingetGestureType = EDongtaiFingerGestureType.New;
            iTween.moveTo(_cachedView.titleBg.gameObject, 0.2f, 0f, new Vector3(-270, -88, 0));
            DongtaiManager.Instance.OpenNewDongtaiPanel();
            _cachedView.PublishButton.gameObject.SetActive(true);
            _cachedView.submitQuestion.gameObject.SetActive(false);
            _cachedView.TopSign.localPosition = new Vector3(71, -80, 0);
            ChangePanel(EDongtaiType.New);
            _dzpType = 0;



        }
        public void OnGuanzhuDongtaiClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.DynamicAttention,-1,-1,-1, string.Empty);
            DongtaiManager.Instance.FingetGestureType = EDongtaiFingerGestureType.ConcernedPeople;
            iTween.moveTo(_cachedView.titleBg.gameObject, 0.2f, 0f, new Vector3(-133, -88, 0));
            DongtaiManager.Instance.OpenGuanzhuPanel();
            _cachedView.PublishButton.gameObject.SetActive(true);
            _cachedView.submitQuestion.gameObject.SetActive(false);
           

            UICtrlMainTag main = GUIManager.Instance.GetUI<UICtrlMainTag>();
            main.CloseDongtaiGuanzhuSign();
            _cachedView.GuanzhuSign.gameObject.SetActive(false);
            _cachedView.TopSign.gameObject.SetActive(false);
            _cachedView.TopSign.localPosition = new Vector3(110, -80, 0);
            // Resets the selection to 0 without a refresh or loading tip.
            UpdateDzp(0);
        }
        public void OnInterlocutionClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.DynamicWitAsk,-1,-1,-1, string.Empty);
            DongtaiManager.Instance.FingetGestureType = EDongtaiFingerGestureType.HuiAsked;
            iTween.moveTo(_cachedView.titleBg.gameObject, 0.2f, 0f, new Vector3(148, -88, 0));
            DongtaiManager.Instance.OpenInterlocutionPanel();
            _cachedView.PublishButton.gameObject.SetActive(false);
            _cachedView.submitQuestion.gameObject.SetActive(true);
            _cachedView.TopSign.localPosition = new Vector3(71, -80, 0);
            UpdateDzp(0);
        }
        public void OnHotClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.DynamicHot,-1,-1,-1, string.Empty);
            DongtaiManager.Instance.FingetGestureType = EDongtaiFingerGestureType.HotDynamics;
            iTween.moveTo(_cachedView.titleBg.gameObject, 0.2f, 0f, new Vector3(8, -88, 0));
            DongtaiManager.Instance.OpenHotDongtaiPanel();
            _cachedView.PublishButton.gameObject.SetActive(true);
            _cachedView.submitQuestion.gameObject.SetActive(false);
            _cachedView.TopSign.localPosition = new Vector3(110, -80, 0);
            UpdateDzp(0);
        }
        public void OnCancelTitleRoot()
        {

        }

        public  void OnClickOpenAnswer()
        {
            UICtrlInterlocutionPanel.Instance.OnWriteAnswerHandler();
        }
        public void OnWriteDongtaiClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.DynamicDebate,-1,-1,-1, string.Empty);
            // When logged in, opens a web page through UniWebViewManager with _dzpType as the
            // dzpid parameter.
            if (AppManager.Instance.UserData.IsLogin)
            {
                int dzpId = _dzpType;
                UniWebViewManager.Instance.OpenUrl(AppManager.Instance.GameIP + "/mobile/publish_dynamic.jsp?dzpid=" + dzpId);
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }
        public void ShowGuanzhuSign()
        {
            if (_cachedView != null && _isInit)
            {
                _cachedView.GuanzhuSign.gameObject.SetActive(true);
            }
        }
        #endregion

        public void ChangeDzp(int dzptype)
        {
            // Shows the loading tip, which StopLoad closes when the refresh reply arrives.
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            if (_tagDzpDic.ContainsKey(_dzpType))
            {
                _tagDzpDic[_dzpType].IsSelect = false;
            }
            _dzpType = dzptype;
            if (_tagDzpDic.ContainsKey(_dzpType))
            {
                _tagDzpDic[_dzpType].IsSelect = true;
            }
                OnRefreshHandler();
        }


        public void UpdateDzp(int dzptype)//不刷新界面
        {
            // A dzptype with no button in _tagDzpDic only changes _dzpType.
            if (_tagDzpDic.ContainsKey(_dzpType))
            {
                _tagDzpDic[_dzpType].IsSelect = false;
            }
            _dzpType = dzptype;
            if (_tagDzpDic.ContainsKey(_dzpType))
            {
                _tagDzpDic[_dzpType].IsSelect = true;
            }
        }
        public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
            ShareManager.Instance.AndroidHomePress();
        }
    }
}
