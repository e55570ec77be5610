/*
 * Drives a panel that shows another user's profile header and a scrolling feed of dongtai entries
 * for UserManager.Instance.OtherUserid. RefreshPanel either clears the panel or restores a cached
 * list and scroll position, then sends requests for user info, profit info and the newest dongtai
 * list; the replies come back as events registered in Awake and are drawn by UpdateUserInfo and
 * UpdateDongtaiList. The feed keeps at most 20 pooled item views, which Update recycles through
 * OnMoveUpdate, MoveUp and MoveDown, while the shared field pos tracks where the next bottom item
 * goes. The flags IsUnUp and IsUnDown pause recycling while the list is rebuilt or more entries
 * are loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace E
{
    [UICtrlBase]
    public class UICtrlOtherUserInfo : UICtrlViewRelateBase<UIViewOtherUserInfo>
    {
        /// <summary>
        /// Cached controller, fetched lazily from GUIManager by the Instance getter.
        /// </summary>
        private static UICtrlOtherUserInfo _instance;
        /// <summary>
        /// The list that the pooled items index into. MoveUp and MoveDown find neighbours with
        /// IndexOf on it, so each item's Data must be the same object that is stored here.
        /// </summary>
        public List<EDongtaiItem> dongtaiList;
        /// <summary>
        /// Visible item views in screen order: index 0 is the top item and the last index is the
        /// bottom item, even after recycling.
        /// </summary>
        private UIItemPool<UICtrlItemDongtaiList> _dongtaiItemPool = new UIItemPool<UICtrlItemDongtaiList>();
        private UIItemPool<UICtrlItemMoreInformation> _getMoreItemPool = new UIItemPool<UICtrlItemMoreInformation>();
        //获取个人中心用户的jsons
        private string jsonlist;
        private List<EMyTalkInfo> objlist = new List<EMyTalkInfo>();
        /// <summary>
        /// Local position where the next item appended at the bottom will be placed; each placed
        /// item moves it down by that item's height.
        /// </summary>
        private Vector3 pos = new Vector3();
        /// <summary>
        /// While true, OnMoveUpdate returns without calling MoveDown; RefurbishPos and
        /// OnMoreHandler set it, and UpdateDongtaiList clears it.
        /// </summary>
        private bool IsUnDown;
        /// <summary>
        /// While true, OnMoveUpdate skips MoveUp, and UpdateDongtaiList rebuilds the feed from
        /// entry 0 at pos zero.
        /// </summary>
        private bool IsUnUp;
        /// <summary>
        /// Re-entry guards for MoveUp and MoveDown. downState stays set when the bottom item shows
        /// the last entry and the server has no more, and OnUpdateUserDongtaiList clears it again.
        /// </summary>
        private bool upState;
        private bool downState;
        /// <summary>
        /// Stack of saved scroll positions. RefreshPanel pops this stack and CachUserDongtai
        /// together but checks only ReturnPos.Count, so both stacks must always have the same
        /// depth.
        /// </summary>
        public Stack<Vector3> ReturnPos = new Stack<Vector3>();
        public Stack<List<EDongtaiItem>> CachUserDongtai = new Stack<List<EDongtaiItem>>();

        public static UICtrlOtherUserInfo Instance
        {
            get
            {
                if (_instance == null)
                {
                    // First access looks the controller up; later accesses reuse the cached one.
                    _instance = GUIManager.Instance.GetUI<UICtrlOtherUserInfo>();
                }

                return _instance;
            }
        }

        public override void Awake()
        {
            // Both the full-list and newest-list events lead to the same redraw; the handler
            // ignores ids other than OtherUserid.
            AddListener<int>("OnUpdateUserDongtaiList", OnUpdateUserDongtaiList);
            AddListener<int>("OnUpdateNewUserDongtaiList", OnUpdateUserDongtaiList);
            AddListener<UserInfo>("OnUpdateUserInfo", OnUpdateUserInfo);
            AddListener<int>("OnUpdateAttentionInfo", OnUpdateAttentionInfo);
            AddListener<EContentType, int>("OnDongtaiLikeUpdate", OnDongtaiLikeUpdate);
            // This event carries no user id, so it always redraws the whole header through
            // UpdateUserInfo.
            AddListener("OnUpdateProfitGoodsInfo", UpdateUserInfo);
        }

        public override void Update()
        {
            base.Update();

            if (!_isInit || !_isOpen)
            {
                return;
            }

            // When the feed is dragged below its rest position of -126, both backgrounds stretch
            // by the overshoot. For example, at y = -226 the height becomes 600 + (-126 + 226) =
            // 700.
            if (_cachedView.ScrollView.transform.localPosition.y < -126f)
            {
                _cachedView.topBg.height = (int)(600f + (-126f - _cachedView.ScrollView.transform.localPosition.y));
                _cachedView.bg1.height = (int)(600f + (-126f - _cachedView.ScrollView.transform.localPosition.y));
            }
            else
            {
                _cachedView.topBg.height = 600;
                _cachedView.bg1.height = 600;
            }
            // Runs every frame once the panel is open, so pooled items are recycled while the user
            // scrolls.
            OnMoveUpdate();
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // SwipeLeftEvent turns the scroll view off, so opening turns it back on.
            _cachedView.ScrollView.enabled = true;
            RefreshPanel();

            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            UICtrlSpecialTopicPanel.Instance.dragEffect = true;
            // Sets both pause flags and clears every item's Data, so the next UpdateDongtaiList
            // starts again from the top.
            RefurbishPos();
            // Destroys the pooled views and empties the pool, then clears the stored list for this
            // user so the next open loads it again.
            for (int i = 0; i < _dongtaiItemPool.Count; i++)
            {
                _dongtaiItemPool.GetItem(i).Destroy();
            }
            _dongtaiItemPool.ItemList.Clear();
            AppManager.Instance.OtherUserData.GetDongtaiListByUid(UserManager.Instance.OtherUserid).Clear();
            Resources.UnloadUnusedAssets();
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
            // An index of 0 sends 0; otherwise it sends the index minus 3, so an index of 10 sends
            // 7.
            if (AppManager.Instance.UserData.StampsUserIndex == 0)
                HttpNetworkManager.Instance.SendStampsPopular(0);
            else
                HttpNetworkManager.Instance.SendStampsPopular(AppManager.Instance.UserData.StampsUserIndex - 3);
            UICtrlMarketIndexPanel.Instance.OnUpdateStampsPopularInfo();
            return true;
        }

        public Vector3 GetPosInfo()
        {
            // Current scroll offset of the feed; the caller can pass it back later through
            // ReturnPos.
            return _cachedView.ScrollView.transform.localPosition;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            // Gives the view a reference back to this controller, and routes the scroll view's
            // pull-to-load-more action to OnMoreHandler.
            _cachedView.uictrl = this;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            return true;
        }

        public override void RefreshPanel()
        {
            base.RefreshPanel();
            // On a normal open the header is blanked, the scroll resets and the loading tip is
            // shown; UpdateDongtaiList or Close closes the tip later.
            if (!UserManager.Instance.OpenByReturn)
            {
                Clear();
                _cachedView.ScrollView.ResetPosition();
                GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            }
            else if (ReturnPos.Count > 0)
            {
                // When returning, the saved list and position are popped in matching order, and
                // the list is drawn before the scroll is moved.
                dongtaiList = CachUserDongtai.Pop();
                UpdateDongtaiList();
                var posvec = ReturnPos.Pop();
                _cachedView.ScrollView.transform.localPosition = posvec;
                // The clip offset has to match the restored position. For example, posvec.y = 374
                // gives clipOffset.y = -126 - 374 = -500, the same relation the rest position -126
                // has to an offset of zero.
                _cachedView.ScrollView.transform.GetComponent<UIPanel>().clipOffset = new Vector2(0, -126 - posvec.y);
            }
            // These requests are sent in both cases; their replies arrive as the events registered
            // in Awake.
            AppManager.Instance.OtherUserData.SendGetUserInfo(UserManager.Instance.OtherUserid);
            AppManager.Instance.ProfitData.SendProfitGoodsInfoRequest(UserManager.Instance.OtherUserid);
            AppManager.Instance.OtherUserData.SendGetNewestDongtaiList(UserManager.Instance.OtherUserid);
        }

        public void OnMoveUpdate()
        {
            // Recycling needs at least three items, because the checks read items 0 and 1 while
            // another item sits below them.
            if (_dongtaiItemPool.Count < 3)
                return;
            // Scroll y plus the top item's y is how far the top item sits above the view. For
            // example, 3200 + (-100) = 3100, which is over 3000, so the top item is moved to the
            // bottom.
            float yvalue = _cachedView.ScrollView.transform.localPosition.y + _dongtaiItemPool.GetItem(0).UITrans.localPosition.y;
            if (yvalue > 3000f)
            {
                // Returning here also skips the MoveUp check below for this frame.
                if (IsUnDown)
                    return;
                    MoveDown();
            }
            // Item 1 plus 300 falling under 1000 means the view is close to the top edge. For
            // example, 500 + (-200) + 300 = 600, so the bottom item is moved to the top.
            yvalue = _cachedView.ScrollView.transform.localPosition.y + _dongtaiItemPool.GetItem(1).UITrans.localPosition.y + 300;
            if (yvalue < 1000f)
            {
                if (IsUnUp)
                    return;
                    MoveUp();
            }
        }

        private void MoveUp()
        {
            if (upState)
                return; 
            if(dongtaiList.Count == 0)
                return;
            // Null Data means RefurbishPos has reset the pool, so there is no entry to step back
            // from.
            if (_dongtaiItemPool.GetItem(0).Data == null)
                return;
            upState = true;
            var lastItem = _dongtaiItemPool.GetUnItem(_dongtaiItemPool.Count - 1);
            var firstItem = _dongtaiItemPool.GetItem(0);
            // An index of 0 or below means the top item already shows the first entry, or shows an
            // entry that is not in the list, so nothing can go above it.
            if (dongtaiList.IndexOf(firstItem.Data) <= 0)
            {
                upState = false;
                return;
            }
            // Moves the bottom view to the front of the pool so that index 0 stays the top item.
            _dongtaiItemPool.Remove(lastItem);
            _dongtaiItemPool.Insert(0, lastItem);
            // The bottom slot is now empty, so the next append point moves up by the height of the
            // item taken from it.
            pos += Vector3.up * lastItem.Height;
            try
            {
                // Fills the recycled view with the entry just before the old top item's entry.
                lastItem.Data = dongtaiList[dongtaiList.IndexOf(firstItem.Data) - 1];
                lastItem.canNotClick = true;
            }
            catch {
                return;
            }
            // Places the view exactly one height above the old top item.
            lastItem.UITrans.localPosition = new Vector3(0, firstItem.UITrans.localPosition.y + lastItem.Height);
            // Makes the scroll view compute its bounds again after an item has moved.
            _cachedView.ScrollView.mCalculatedBounds = false;
            upState = false;
            downState = false;
           
        }

        private void MoveDown()
        {
            if (downState)
                return;
            if (dongtaiList.Count == 0)
                return;
            downState = true;
            // The top view, which will be moved to the bottom; firstItem is the current bottom
            // view.
            var lastItem = _dongtaiItemPool.GetUnItem(0);
            var firstItem = _dongtaiItemPool.GetItem(_dongtaiItemPool.Count - 1);
            // The bottom item cannot go forward when it has no data or shows the last entry. If
            // the server has more entries, the guard is cleared so a later frame can try again.
            if (firstItem.Data == null || dongtaiList.IndexOf(firstItem.Data) == (dongtaiList.Count - 1))
            {
                if (AppManager.Instance.OtherUserData.GetHasMore(UserManager.Instance.OtherUserid))
                {
                    downState = false;
                    return;
                }
                return;
            }
            _dongtaiItemPool.Remove(lastItem);
            // Appends the view at the end of the pool so that the last index stays the bottom
            // item.
            _dongtaiItemPool.Add(lastItem);
            try
            {
                // Fills the view with the entry right after the bottom item's entry.
                lastItem.Data = dongtaiList[dongtaiList.IndexOf(firstItem.Data) + 1];
                lastItem.canNotClick = true;
            }
            catch {
                return;
            }
            // Places the view at the append point and moves that point down by one height. For
            // example, pos.y = -1200 with a height of 300 puts the item at -1200 and leaves pos.y
            // at -1500.
            lastItem.UITrans.localPosition = pos;
            pos += Vector3.down * lastItem.Height;
            _cachedView.ScrollView.mCalculatedBounds = false;
            downState = false;
            
        }

        public override void OnReturnEvent()
        {
            // Blanks the header first; the scroll resets only when the panel was not reopened by a
            // return.
            Clear();
            if (!UserManager.Instance.OpenByReturn)
            {
                _cachedView.ScrollView.ResetPosition();
            }
            base.OnReturnEvent();
        }

        public void OnOpenUserSelfOptionClickHandler()
        {
            UserManager.Instance.OpenUserSelfOptionPanel();
        }

        public void OnAttentionListClickHandler()
        {
            UserManager.Instance.OpenUserAttentionPanel(UserManager.Instance.OtherUserid); 
        }

        public void OnFansListClickHandler()
        {
            UserManager.Instance.OpenUserFansPanel(UserManager.Instance.OtherUserid);
        }

        public void OnClickProfit()
        {
            UserInfo userData = AppManager.Instance.OtherUserData.GetOtherUserData(UserManager.Instance.OtherUserid);
            if (userData != null)
            {
                if (userData.isMySelf)
                {
                    UICtrlProfit.Instance.ShowTitle = false;
                    GUIFrontUIManager.Instance.OpenUI<UICtrlProfit>();
                    GUIFrontUIManager.Instance.OpenUI<UICtrlMySelfProfitPanel>();
                }
                else
                {
                    GUIFrontUIManager.Instance.OpenUI<UICtrlOtherUserProfit>();
                }
            }
        }

       /// <summary>
       /// Adds this user to the chat list saved in PlayerPrefs, unless an entry with the same
       /// otherUserId is already there, then closes this panel and switches to the user's own
       /// views.
       /// </summary>
       public void OnOtherUserTalking()
        {
            bool isupdat=true;
            // The saved loadNums value is the insert position, so it must lie between 0 and
            // objlist.Count for Insert to accept it.
            int number = PlayerPrefs.GetInt("loadNums");
            //取出谈聊的人物的列表
            jsonlist = PlayerPrefs.GetString("talklists");
            // If the stored JSON maps to null, the list already held in objlist is kept.
            objlist = JsonMapper.ToObject<List<EMyTalkInfo>>(jsonlist) ?? objlist;
            EMyTalkInfo otherInfo =new EMyTalkInfo();
            otherInfo.otherUserId = UserManager.Instance.OtherUserid;
            // The title comes from the header label, so UpdateUserInfo must already have filled
            // it.
            otherInfo.title = _cachedView.NameLabel.text;
            //判断是否重复存储
            for (int i = 0; i < objlist.Count; i++)
            {
                if (objlist[i].otherUserId == otherInfo.otherUserId)
                {
                    isupdat = false;
                    break;
                }
            }
            if (isupdat)
            {
                    objlist.Insert(number, otherInfo);
            }
            //重新JSONlist
            string jsonlists = JsonMapper.ToJson(objlist);
            PlayerPrefs.SetString("talklists", jsonlists);
            GUIFrontUIManager.Instance.CloseUI<UICtrlOtherUserInfo>();
            // Switches the main tag to the user's own page only when DongtaiManager is open.
            if (DongtaiManager.Instance.IsOpen)
            {
                UICtrlMainTag mainTag = GUIManager.Instance.GetUI<UICtrlMainTag>();
                mainTag.OnMyClickHandler();
            }
            if(!UserManager.Instance.IsOpen){
                GUIFrontUIManager.Instance.OpenUI<UserManager>();
            }
            UICtrlUserAttentionList ctrl = GUIManager.Instance.GetUI<UICtrlUserAttentionList>();
            ctrl.CloseUserAttentionList();
          
        }
    
        /// <summary>
        /// Redraws the profile header from the cached profit info and the cached data for
        /// OtherUserid. It returns early unless the panel is initialised and open.
        /// </summary>
        private void UpdateUserInfo()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            // The profit info is read from a single shared slot and is not checked against
            // OtherUserid here.
            ProfitInfo data = AppManager.Instance.ProfitData.ProfitInfo;
            if (data != null)
            {
                _cachedView.allprice.text = CommonTools.ProfitGetYi(data.totalvalue);
                _cachedView.dayper.text = CommonTools.ProfitGetYi(data.dayProfit);
                _cachedView.totalpeice.text = CommonTools.ProfitGetYi(data.accumulativeprofit);
                // A plus sign is added only for values above zero. For example, 0.125 is shown as
                // "+" followed by the formatted 12.5 and "%".
                if (data.accumulativeprofitpersent > 0)
                {
                    _cachedView.totalper.text = "+" + CommonTools.ProfitGetYi(data.accumulativeprofitpersent * 100f) + "%";
                }
                else 
                {
                    _cachedView.totalper.text = CommonTools.ProfitGetYi(data.accumulativeprofitpersent * 100f) + "%";
                }
                // The sign of dayProfit alone chooses the colour, and that colour is also applied
                // to the accumulated figures.
                if (data.dayProfit >= 0)
                {
                    _cachedView.allprice.color = new Color(1, 0.31764707f, 0.32156864f);
                    _cachedView.dayper.color = new Color(1, 0.31764707f, 0.32156864f);
                    _cachedView.totalpeice.color = new Color(1, 0.31764707f, 0.32156864f);
                    _cachedView.totalper.color = new Color(1, 0.31764707f, 0.32156864f);
                }
                else 
                {
                    _cachedView.allprice.color = new Color(0.38431373f, 0.8745098f, 0.5529412f);
                    _cachedView.dayper.color = new Color(0.38431373f, 0.8745098f, 0.5529412f);
                    _cachedView.totalpeice.color = new Color(0.38431373f, 0.8745098f, 0.5529412f);
                    _cachedView.totalper.color = new Color(0.38431373f, 0.8745098f, 0.5529412f);
                }
            }
            UserInfo userData = AppManager.Instance.OtherUserData.GetOtherUserData(UserManager.Instance.OtherUserid);
            if (userData != null)
            {
                // When goodsNum is zero the goods block is hidden and the dongtai section moves up
                // from -626 to -422.
                _cachedView.goodsPos.gameObject.SetActive(userData.goodsNum == 0 ? false : true);
                _cachedView.dongtaiPos.localPosition = userData.goodsNum == 0 ? new Vector3(0,-422,0) : new Vector3(0,-626,0);
                _cachedView.duration.text = "[fea001ff]"+userData.duration+"[e2e2e2ff]天";

                // Every star receives the same power value.
                for (int i = 0; i < _cachedView.stars.Length; i++)
                {
                    _cachedView.stars[i].ChangeStarpower(userData.power);
                }
                _cachedView.profitNum.text = "模拟盈亏";
                _cachedView.NameLabel.text = userData.username;
                UserManager.Instance.OtherUserName = userData.username;
                _cachedView.GuanzhuNumLabel.text = userData.attentionNum.ToString();
                _cachedView.FensiNumLabel.text = userData.fansNum.ToString();
                _cachedView.DongtaiNumLabel.text = "动态(" + userData.dongtainum.ToString() + ")";
                _cachedView.SelfOptionNumLabel.text = userData.option.Length.ToString();
                _cachedView.introduction.text = string.IsNullOrEmpty(userData.introduction) ? "简介：这家伙很懒，什么都没有留下" : "简介：" + userData.introduction;
                _cachedView.arSign.gameObject.SetActive(userData.ar);
                _cachedView.realName.gameObject.SetActive(false);
                // The real-name badge shows only when realname is 2, and then uses the sprite
                // "realname2"; otherwise the sprite name is "realname".
                _cachedView.realName.gameObject.SetActive(userData.realname==2);
                string name = userData.realname == 2?"2":string.Empty;
                _cachedView.realName.spriteName = "realname" + name;
                // Badge offsets after the name: with dl set, arSign sits at width+120 and realName
                // at +200 if ar is true, else +120. Without dl, arSign sits at +50 and realName at
                // +120 if ar is true, else +50.
                if (userData.dl != 0)
                {
                    _cachedView.v.gameObject.SetActive(true);
                    _cachedView.v.spriteName = CommonTools.GetVIcon(userData.dl);
                    _cachedView.arSign.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 120) + Vector3.up * 3;
                    if (userData.ar)
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 200) + Vector3.up * 3;
                    }
                    else {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 120) + Vector3.up * 3;
                    }
                }
                else
                {
                    _cachedView.arSign.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 50) + Vector3.up * 3;
                    _cachedView.v.gameObject.SetActive(false);
                    if (userData.ar)
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 120) + Vector3.up * 3;
                    }
                    else
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 50) + Vector3.up * 3;
                    }
                }
                // Centres the name row by adding 70 for each badge shown. For example, a name
                // width of 200 with realname 2 and ar true gives 340, so x = -170.
                int namewidth = _cachedView.NameLabel.width;
                namewidth += userData.realname == 2 ? 70 : 0;
                namewidth += userData.dl != 0 ? 70 : 0;
                namewidth += userData.ar ? 70 : 0;
                _cachedView.namePos.localPosition = new Vector3(-namewidth/2, -164, 0);
                // A null or empty image falls back to the built-in icon 7.
                if (userData.newImage == null || userData.newImage == string.Empty)
                {
                    _cachedView.ImageTexture.gameObject.SetActive(false);
                    _cachedView.ImageSprite.gameObject.SetActive(true);
                    _cachedView.ImageSprite.spriteName = CommonTools.GetUserIcon(7);
                }
                else
                {
                    int uregId;
                    // A value that parses as an integer is treated as a built-in icon id and shown
                    // as a sprite; any other value is loaded as a texture.
                    bool isBaidu = !int.TryParse(userData.newImage, out uregId);
                    if (isBaidu)
                    {
                        // Child 0 stays visible while the texture loads, and the load callback
                        // hides it.
                        _cachedView.ImageTexture.transform.GetChild(0).gameObject.SetActive(true);
                        ResourceManager.Instance.RetrieveUIMaterial(userData.newImage, _cachedView.ImageTexture, () =>
                        {
                            _cachedView.ImageTexture.transform.GetChild(0).gameObject.SetActive(false);
                        });
                        UIViewPicTexture textureView = _cachedView.ImageTexture.gameObject.GetComponent<UIViewPicTexture>();
                        if (textureView == null)
                        {
                            textureView = _cachedView.ImageTexture.gameObject.AddComponent<UIViewPicTexture>();
                        }
                        // When "@!" is present, everything from the first "@" on is cut off. For
                        // example, "a.jpg@!s" becomes "a.jpg".
                        if (userData.newImage.Contains("@!"))
                        {
                            textureView.PicUrl = userData.newImage.Remove(userData.newImage.IndexOf("@"));
                        }
                        else
                        {
                            textureView.PicUrl = userData.newImage;
                        }
                    }
                    else 
                    {
                        _cachedView.ImageSprite.spriteName = CommonTools.GetUserIcon(uregId);
                        UIViewPicTexture textureView = _cachedView.ImageSprite.GetComponent<UIViewPicTexture>();
                        if (textureView == null)
                        {
                            textureView = _cachedView.ImageSprite.gameObject.AddComponent<UIViewPicTexture>();
                        }

                        textureView.PicUrl = "http://avatars.example/touxiang/" + userData.newImage + "UserIcon.png";
                    }
                    // Shows exactly one of the sprite and the texture, chosen by the same parse
                    // result.
                    _cachedView.ImageSprite.gameObject.SetActive(!isBaidu);
                    _cachedView.ImageTexture.gameObject.SetActive(isBaidu);
                }
                // On the viewer's own profile, neither follow button is shown.
                if (AppManager.Instance.UserData.UserId == userData.userid)
                {
                    _cachedView.GuanzhuGo.SetActive(false);
                    _cachedView.CancelGuanzhuGo.SetActive(false);
                }
                else
                {
                    _cachedView.GuanzhuGo.SetActive(!userData.isAttation);
                    _cachedView.CancelGuanzhuGo.SetActive(userData.isAttation);
                }
            }
        }

        public void Clear()
        {
            _cachedView.profitNum.text = string.Empty;
            _cachedView.NameLabel.text = string.Empty;
            _cachedView.GuanzhuNumLabel.text = string.Empty;
            _cachedView.FensiNumLabel.text = string.Empty;
            _cachedView.SelfOptionNumLabel.text = string.Empty;
            _cachedView.ImageSprite.gameObject.SetActive(false);
            _cachedView.ImageTexture.gameObject.SetActive(false);
            _cachedView.GuanzhuGo.SetActive(false);
            _cachedView.CancelGuanzhuGo.SetActive(false);
            _dongtaiItemPool.SetActive(false);
            _getMoreItemPool.SetActive(false);
            _cachedView.arSign.gameObject.SetActive(false);
            _cachedView.realName.gameObject.SetActive(false);
            _cachedView.v.gameObject.SetActive(false);
            // pos is kept when returning, so the restored layout continues from where it was.
            if (!UserManager.Instance.OpenByReturn)
            {
                pos = Vector3.zero;
            }
        }

        public void RefurbishPos()
        {
            // Both flags pause recycling, and IsUnUp makes the next UpdateDongtaiList rebuild from
            // entry 0.
            IsUnUp = true;
            IsUnDown = true;
            if (_dongtaiItemPool.Count > 0)
            {
                _dongtaiItemPool.GetItem(0).UITrans.localPosition = pos;
            }
            // When returning, the scroll and the append point are reset, after the top item has
            // been moved to the old pos.
            if (UserManager.Instance.OpenByReturn)
            {
                _cachedView.ScrollView.ResetPosition();
                pos = Vector3.zero;
            }
            for (int i = 0; i < _dongtaiItemPool.Count; i++)
            {
                var item = _dongtaiItemPool.GetItem(i);
                // Clearing Data makes MoveUp return early and marks every item as empty for the
                // next rebuild.
                item.Data = null;
                item.canNotClick = false;
            }
        }

        /// <summary>
        /// Lays out up to 20 pooled items from dongtaiList, reusing existing views and creating new
        /// ones only when the pool is too small.
        /// </summary>
        private void UpdateDongtaiList()
        {
            if (!_isInit)
            {
                return;
            }
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
            if (_dongtaiItemPool.Count > 0)
            {
                // Layout continues from the current top item, so the rebuild does not make the
                // feed jump.
                pos = _dongtaiItemPool.GetItem(0).UITrans.localPosition;
            }
            // The list restored from CachUserDongtai is kept when returning, unless it is empty.
            if (!UserManager.Instance.OpenByReturn || dongtaiList.Count == 0)
            {
                dongtaiList = AppManager.Instance.OtherUserData.GetDongtaiListByUid(UserManager.Instance.OtherUserid);
            }
            int index = 0;
            _dongtaiItemPool.SetActive(false);
            // Finds which entry the top item shows, matched by id, so the rebuild keeps the same
            // window of entries.
            if (_dongtaiItemPool.Count > 0 && _dongtaiItemPool.GetItem(0).Data != null)
            {
                foreach (EDongtaiItem item in dongtaiList)
                {
                    if (item.id == _dongtaiItemPool.GetItem(0).Data.id)
                    {
                        index = dongtaiList.IndexOf(item);
                        break;
                    }
                }
            }
            if (IsUnUp)
            {
                index = 0;
                pos = Vector3.zero;
            }
            // Slot i gets entry index. For example, a top item showing entry 5 fills slots 0 to 19
            // with entries 5 to 24, or stops earlier if the list ends.
            for (int i = 0; index < dongtaiList.Count && i < 20; i++, index += 1)
            {
                if (i < _dongtaiItemPool.Count)
                {
                    UICtrlItemDongtaiList itemDongtai = new UICtrlItemDongtaiList();
                    if (IsUnUp)
                    {
                        // In this branch index started at 0, so slot i shows entry i.
                        itemDongtai = _dongtaiItemPool.GetItem(i);
                        itemDongtai.Data = dongtaiList[i];
                        itemDongtai.canNotClick = true;
                        itemDongtai.Index = i;
                        itemDongtai.UITrans.localPosition = pos;
                        pos += Vector3.down * itemDongtai.Height;
                    }
                    else
                    {
                        itemDongtai = _dongtaiItemPool.GetItem(i);
                        if (itemDongtai.Data == null)
                        {
                            itemDongtai.Data = dongtaiList[index];
                            itemDongtai.canNotClick = true;
                            itemDongtai.Index = index;
                            itemDongtai.UITrans.localPosition = pos;
                            pos += Vector3.down * itemDongtai.Height;
                        }
                        else
                        {
                            itemDongtai.Index = index;
                            itemDongtai.Data = dongtaiList[index];
                            itemDongtai.canNotClick = true;
                            itemDongtai.UITrans.localPosition = pos;
                            pos += Vector3.down * itemDongtai.Height;
                        }
                        itemDongtai.Visible = true;
                    }
                }
                else
                {
                    UICtrlItemDongtaiList itemDongtai = new UICtrlItemDongtaiList();
                    // A new view is created at the append point and added at the end of the pool.
                    itemDongtai.Init(_cachedView.ItemRoot.transform, pos);
                    var data = dongtaiList[index];
                    itemDongtai.Data = data;
                    itemDongtai.canNotClick = true;
                    pos += Vector3.down * itemDongtai.Height;
                    _dongtaiItemPool.Add(itemDongtai);
                }
            }
            // Update the more item
            UpdateHasMore();
            // Recycling starts again now that the pool matches the list.
            IsUnUp = false;
            IsUnDown = false;
            _cachedView.ScrollView.isCanGetMore = true;
            _cachedView.ScrollView.UpdatePosition();
            // The pull indicator appears only when there is at least one entry.
            if (dongtaiList.Count > 0)
            {
                _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(true);
            }
            else
            {
                _getMoreItemPool.SetActive(false);
            }
        }

        private void UpdateHasMore()
        {

            // Pull-to-load stays on while the server reports more entries; otherwise it is turned
            // off and the end state is shown.
            if (AppManager.Instance.OtherUserData.GetHasMore(UserManager.Instance.OtherUserid))
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        public void OnMoreHandler()
        {
            // MoveDown is paused while the request is pending. IsUnUp stays false so the rebuild
            // keeps the current window instead of starting again at 0.
            IsUnDown = true;
            IsUnUp = false;
            if (_dongtaiItemPool.Count > 0)
            {
                pos = _dongtaiItemPool.GetItem(0).UITrans.localPosition;
            }
            // StopGetMoreLoad runs when the request finishes; the new entries are drawn through
            // the list-update event.
            AppManager.Instance.OtherUserData.SendGetMoreDongtaiList(UserManager.Instance.OtherUserid, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        private void StopGetMoreLoad()
        {
            // Ends the scroll view's loading state, then updates whether more can be loaded.
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }


        private void OnUpdateUserDongtaiList(int userid)
        {
            if (!_isInit)
            {
                return;
            }
            // Events for other users are ignored. Clearing downState lets MoveDown go on once new
            // entries have arrived.
            if (userid == UserManager.Instance.OtherUserid)
            {
                UpdateDongtaiList();
                downState = false;
            }
        }

        private void OnUpdateAttentionInfo(int userid)
        {
            if (!_isInit)
            {
                return;
            }
            if (userid == UserManager.Instance.OtherUserid)
            {
                UpdateUserInfo();
            }
        }

        private void OnDongtaiLikeUpdate(EContentType type, int id)
        {
            // Only the pooled, visible items are checked, matched by both content type and id.
            foreach (UICtrlItemDongtaiList item in _dongtaiItemPool.ItemList)
            {
                if (item != null && item.Data != null && item.Data.type == type && item.Data.id == id)
                {
                    item.UpdateItem();
                }
            }
        }
        public void OnGuanzhuClickHandler()
        {
            AppManager.Instance.UserData.SendAttentionRequest(UserManager.Instance.OtherUserid, true);
        }

        public void OnCancelGuanzhuClickHandler()
        {
            // The request is sent only if the user confirms, through OnUnGuanzhuClickHandler.
            UITipsManager.Instance.ShowSureOrCancel("确定不再关注TA？");
            UITipsManager.Instance.OnSureClickTips = OnUnGuanzhuClickHandler;
        }


        public void OnUnGuanzhuClickHandler()
        {
            AppManager.Instance.UserData.SendAttentionRequest(UserManager.Instance.OtherUserid, false);
        }

        private void OnUpdateUserInfo(UserInfo user)
        {
            if (!_isInit)
            {
                return;
            }
            if (user.userid == UserManager.Instance.OtherUserid)
            {
                UpdateUserInfo();
            }
        }

        public override void SwipeLeftEvent()
        {
            base.SwipeLeftEvent();
            // The scroll view stays off until Open turns it on again.
            _cachedView.ScrollView.enabled = false;
            OnReturnEvent();
        }

        public override void AndroidReturnEvent()
        {
            base.AndroidReturnEvent();
            OnReturnEvent();
        }
    }
}
