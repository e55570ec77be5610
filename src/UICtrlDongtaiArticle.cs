/*
 * Drives a scrolling article page: a header with author, badges, body text, an optional quoted
 * link, an expandable list of open comments, a row of head images and a recycled list of comments
 * below. Open and RefreshPanel clear the view, request a fresh comment page and fill the header
 * through a delayed coroutine. Comment data arrives through event listeners registered in Awake,
 * which lay out up to 20 pooled comment items. After that, Update calls OnMoveUpdate each frame,
 * and MoveUp and MoveDown move pooled items from one end to the other as the scroll view moves.
 * The IsUnUp and IsUnDown flags pause that recycling until the next comment fill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace E
{
    [UICtrlBase]
    public class UICtrlDongtaiArticle : UICtrlViewRelateBase<UIViewDongtaiArticle>
    {
        //单例对象
        private static UICtrlDongtaiArticle _instance;
        /// <summary>
        /// Kept as a class constant; no code in this class reads it.
        /// </summary>
        private const int ARTICLE_COMMENTS_NUM = 5;//一条动态显示的评论条数

        /// <summary>
        /// Item controllers for the open comment list, placed under OpenTrans by UpdateOpenComment
        /// and hidden by ClearOpenItem and Clear.
        /// </summary>
        private UIItemPool<UICtrlItemOpenCommentList> _commentItemPool = new UIItemPool<UICtrlItemOpenCommentList>();

        /// <summary>
        /// Head image items under headRoot, filled by UpdateHeadRoot with at most six entries.
        /// </summary>
        private UIItemPool<UICtrlItemHeadImage> _headItemPool = new UIItemPool<UICtrlItemHeadImage>();

        /// <summary>
        /// Recycled comment items. Their order in the pool matches top-to-bottom screen order,
        /// which is what MoveUp and MoveDown rely on when they take the first or last item.
        /// </summary>
        public UIItemPool<UICtrlItemComment> _itemCommentsPool = new UIItemPool<UICtrlItemComment>();//评论体Pool
        public UIItemPool<UICtrlItemMoreInformation> _getMoreItemPool = new UIItemPool<UICtrlItemMoreInformation>();//更多item体Pool

        /// <summary>
        /// Saved scroll positions. RefreshPanel pops one when the page is opened by returning to
        /// it, and uses it to restore the scroll view.
        /// </summary>
        public Stack<Vector3> CachDongtaiComPos = new Stack<Vector3>();

        /// <summary>
        /// Set only in WaitSeconds, after the 0.2 second wait and the id check pass. Most handlers
        /// read it, so they do nothing or throw until the first article has been applied.
        /// </summary>
        private EDongtaiItem _data;//此次传入的VO
        private EContentType _type;
        /// <summary>
        /// Top of the open comment block below the quoted text. WaitSeconds derives it from the
        /// heights of the body and the quoted label.
        /// </summary>
        private Vector3 mainPos;
        /// <summary>
        /// Running anchor for the open comment block. UpdateOpenComment moves it down by 20 and
        /// then by commentHeight to place LinkTrans.
        /// </summary>
        private Vector3 openPos;
        /// <summary>
        /// Position of the slot just below the last pooled comment. Filling adds each item's height
        /// downward, MoveDown places an item here, and MoveUp raises it when the bottom item
        /// leaves.
        /// </summary>
        private Vector3 commentPos;
        private List<EComment> commentList;
        /// <summary>
        /// Height of the open comment block. It starts at 60 and each shown open comment adds its
        /// own height.
        /// </summary>
        private int commentHeight;
        private int _id;
        /// <summary>
        /// When true, OnMoveUpdate will not call MoveDown. Open, RefurbishPos and
        /// OnCommentMoreClickHandler set it; a comment fill clears it.
        /// </summary>
        public bool IsUnDown;
        /// <summary>
        /// When true, OnMoveUpdate will not call MoveUp, and the next comment fill restarts from
        /// the first comment.
        /// </summary>
        public bool IsUnUp;
        /// <summary>
        /// Guards against re-entry. upState is set while MoveUp runs. downState stays set after
        /// MoveDown reaches the end with no more comments to load, until MoveUp or StopGetMoreLoad
        /// clears it.
        /// </summary>
        private bool upState = false;
        private bool downState = false;

        public UICtrlDongtaiArticle()
        {
        }

        public static UICtrlDongtaiArticle Instance
        {
            get
            {
                // Looks up the controller from GUIManager until a non-null one is cached. A null
                // result is stored too, so the lookup repeats on the next access.
                var instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlDongtaiArticle>() : _instance;
                _instance = instance;
                return instance;
            }
        }
        /// <summary>
        /// 初始化无参，整个Ctrl生命周期中，只执行一次
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            // Several comment-change events all go to one rebuild handler, which reads the current
            // type and id from DongtaiManager rather than from the event.
            AddListener("OnUpdateDongtaiArticleComment", OnUpdateDongtaiArticleComment);
            AddListener("OnUpdateCommentComment", OnUpdateDongtaiArticleComment);

            AddListener("UpdatePinglunCount", UpdateCommentCount);

            AddListener("OnUpdateInterlocutionArticleComment", OnUpdateDongtaiArticleComment);
            AddListener("OnUpdateAnswerArticleComment", OnUpdateDongtaiArticleComment);

            // The typed listeners carry a content type and id. The handlers compare them with
            // _data so that events for other content are ignored.
            this.AddListener<EContentType, int>("OnDongtaiLikeUpdate", OnDongtaiLikeUpdate);
            this.AddListener<EDongtaiItem>("OnUpdateDongtaiArticle", OnUpdateDongtaiArticleCtrlFont);//处理帖子点表
            this.AddListener<EContentType, int>("UpdateDashangState", UpdateDashangState);//处理打赏的表
            AddListener("LoginUpdateDashang", LoginUpdateDashang);//登陆后刷新打赏状态

            AddListener("UpdateOpenComment", UpdateOpenComment);
            AddListener("UpdateCommentItemPool", UpdateItemPool);

            // Runs after all listeners are registered, once per controller lifetime.
            SetAnimInfoMsgDialog1();
        }

        public bool IsShowLink
        {
            get
            {
                // True once the main link name has arrived. WaitSeconds uses it to choose between
                // the full quoted layout and the link-only layout.
                return !string.IsNullOrEmpty(_data.mainLinkName);
            }
        }

        public bool IsUpContent
        {
            get
            {
                return !string.IsNullOrEmpty(_data.linkName);
            }
        }

        public bool IsOpenComment
        {
            get
            {
                // Only the value 1 enables the expandable open comment block; any other value
                // hides it.
                if (_data.moreLink == 1)
                {
                    return true;
                }
                return false;
            }
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// 初始化UIPanel,整个ctrl生命周期中，只执行一次
        /// </summary>
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            // Gives the view a back reference to this controller.
            _cachedView.uictrl = this;

            // Pull-down on the scroll view reloads from the newest comments; pull-up at the bottom
            // loads the next page.
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnCommentMoreClickHandler;
            return true;
        }

        /// <summary>
        /// Open会调用Init
        /// </summary>
        /// <param name="value">打开是传入的参数</param>
        /// <param name="ignoreAnim">是否忽略动画</param>
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }

            // Hides the optional sections before RefreshPanel runs, so that leftovers from the
            // previous article are not shown during the 0.2 second delay.
            _cachedView.OpenTrans.gameObject.SetActive(false);
            _cachedView.downline.gameObject.SetActive(false);//上下覆盖引导线
            _cachedView.headRoot.gameObject.SetActive(false);

            // Resets the open comment block to its base height.
            commentHeight = 60;

            // Both flags are true so that per-frame recycling stays off until the first comment
            // fill clears them.
            IsUnUp = true;
            IsUnDown = true;
            RefreshPanel();

            return true;
        }

        /// <summary>
        /// @每一帧都掉用
        /// </summary>
        public override void Update()
        {
            base.Update();
            // Recycling runs only while the panel exists and is open.
            if (_uiPanel == null || !_isOpen) return;
            OnMoveUpdate();
        }

        //滚动刷新
        public void OnMoveUpdate()
        {
            // Needs at least three pooled items, because the checks read items 0 and 1 and the
            // moves take an item from the opposite end.
            if (_itemCommentsPool.Count < 3)
            {
                return;
            }

            // Measures how far the first item has scrolled above the body text. Example: scroll y
            // 1500, first item y 0, body height 300 gives 1200, which is above 1000, so the top
            // item is moved to the bottom.
            float up = _cachedView.ScrollView.transform.localPosition.y + _itemCommentsPool.GetUnItem(0).UITrans.localPosition.y - _cachedView.ContentLabel.height;//往下看往上补
            if (up > 1000)
            {
                if (IsUnDown) return;
                MoveDown();
            }

            // Uses the second item with a 500 margin. A negative result means the user has
            // scrolled back up near the top of the list, so the bottom item is moved to the top.
            float down = _cachedView.ScrollView.transform.localPosition.y + _itemCommentsPool.GetUnItem(1).UITrans.localPosition.y - 500 - _cachedView.ContentLabel.height;

            if (down < 0)
            {//往上，往下顶

                if (IsUnUp) return;
                MoveUp();
            }
        }

        //往上，往下顶
        void MoveUp()
        {
            // Returns if a move is already running, no comments are loaded, or the first slot is
            // empty.
            if (upState || commentList.Count == 0 || _itemCommentsPool.GetUnItem(0).Data == null) return;
            upState = true;

            UICtrlItemComment getTheEnd = _itemCommentsPool.GetUnItem(_itemCommentsPool.Count - 1);
            UICtrlItemComment theFrist = _itemCommentsPool.GetUnItem(0);

            // The first item already shows comment 0, so nothing earlier exists.
            if (commentList.IndexOf(theFrist.Data) == 0)
            {//已经到顶了
                upState = false;
                return;
            }
            //数据池Pool
            _itemCommentsPool.Remove(getTheEnd);
            _itemCommentsPool.Insert(0, getTheEnd);
            //坐标转到最前
            commentPos += Vector3.up * getTheEnd.Height;
            //赋值
            try
            {
                // The item is flagged as first when it will show comment 0, that is, when the
                // current first item shows comment 1.
                getTheEnd.isTheFirst = commentList.IndexOf(theFrist.Data) - 1 == 0 ? true : false;
                getTheEnd.Data = commentList[commentList.IndexOf(theFrist.Data) - 1];
            }
            catch
            {
                return;
            }

            // Stacks the reused item directly above the old first item, using its new height.
            getTheEnd.UITrans.localPosition = new Vector3(0, theFrist.UITrans.localPosition.y + getTheEnd.Height);

            upState = false;
            // Also clears downState, so a downward move that stopped at the end can run again
            // after the user scrolls back.
            downState = false;
        }

        // 向下看
        void MoveDown()
        {
            // downState stays true after the end of the list is reached, so this check blocks
            // repeated work until a load finishes.
            if (downState || commentList.Count == 0) return;
            downState = true;

            UICtrlItemComment theFrist = _itemCommentsPool.GetUnItem(0);
            UICtrlItemComment getTheEnd = _itemCommentsPool.GetUnItem(_itemCommentsPool.Count - 1);

            // Treated as the end of the list when the last slot is empty, the last slot holds the
            // final comment, or there are more slots than comments.
            if (getTheEnd.Data == null || commentList.IndexOf(getTheEnd.Data) == commentList.Count - 1 || _itemCommentsPool.Count > commentList.Count)
            {//已经到底了
                // If the server has more comments, downState is cleared so the move can try again
                // once more data arrives. Otherwise it stays set.
                if (AppManager.Instance.CommentData.GetMoreComment(_type, _id))
                {//加载更多
                    downState = false;
                    return;
                }
                return;
            }
            //数据池Pool
            _itemCommentsPool.Remove(theFrist);
            _itemCommentsPool.Add(theFrist);

            //赋值
            try
            {
                theFrist.isTheFirst = commentList.IndexOf(getTheEnd.Data) - 1 == 0 ? true : false;
                // Loads the comment that follows the current last item into the recycled item.
                theFrist.Data = commentList[commentList.IndexOf(getTheEnd.Data) + 1];
            }
            catch
            {
                return;
            }

            // Places the recycled item at the current bottom slot, then moves that slot down by
            // the item's height.
            theFrist.UITrans.localPosition = commentPos;
            commentPos += Vector3.down * theFrist.Height;

            downState = false;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="ignoreAnim">是否忽略动画</param>
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            // Resets the view in this order: header and pools first, then the open comment signs,
            // then the scroll flags and positions.
            Clear();
            ClearOpenItem();

            RefurbishPos();
            return true;
        }


        /// <summary>
        /// 刷新面板
        /// </summary>
        public override void RefreshPanel()
        {
            base.RefreshPanel();
            // base.RefreshPanel can run before Init; the view fields are used only after
            // initialisation.
            if (!_isInit) return;

            // Asks for the first 10 newest comments. The reply arrives through the comment update
            // listeners, not here.
            AppManager.Instance.CommentData.SendGetNewCommentList(DongtaiManager.Instance.Type, DongtaiManager.Instance.Id, 10);

            Clear();
            EDongtaiItem article = DongtaiManager.Instance.Item;
            if (article != null)
            {
                // Fills the header from the current item, delayed 0.2 seconds by WaitSeconds.
                OnUpdateDongtaiArticleCtrlFont(article);
            }

            if (!InformationManager.Instance.OpenByReturn)
            {
                // A fresh open puts the scroll view at its start position and shows the loading
                // tip, which OnUpdateDongtaiArticleComment or OnReturnEvent close.
                _cachedView.ScrollView.transform.localPosition = new Vector3(0f, -111f, 0f);
                (_cachedView.ScrollView.transform.GetComponent<UIPanel>()).clipOffset = new Vector2(0f, 120f);
                GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            }
            else
            {
                if (CachDongtaiComPos.Count > 0)
                {
                    // Returning restores a saved position. The clip offset follows 9 minus y,
                    // which for the default y -111 gives 120, matching the fresh-open branch; a
                    // saved y of 500 gives -491.
                    Vector3 comPos = CachDongtaiComPos.Pop();
                    _cachedView.ScrollView.transform.localPosition = comPos;
                    (_cachedView.ScrollView.transform.GetComponent<UIPanel>()).clipOffset = new Vector2(0f, 9 - comPos.y);
                }
            }
        }

        public Vector3 GetDongtaiScrollviewPos()
        {
            // Returns the current scroll position, the same kind of value RefreshPanel pops from
            // CachDongtaiComPos.
            return _cachedView.ScrollView.transform.localPosition;
        }

        public void CloseDongtaiArticle()
        {
            if (!_isOpen) return;
            if (_isOpen)
            {
                GUIFrontUIManager.Instance.CloseUI(this);
            }
        }

        //设置文章内容
        public void OnUpdateDongtaiArticleCtrlFont(EDongtaiItem article)
        {
            if (!_isInit) return;
            // Runs on AppManager so the coroutine does not depend on this controller; WaitSeconds
            // re-checks the article after the delay.
            AppManager.Instance.StartCoroutine(WaitSeconds(article));
        }

        //头像列表
        public void UpdateHeadRoot()
        {
            if (!_isInit || !_isOpen) return;

            // Fetches the head image list for the current article's type and id.
            List<EDashangInfo> headList = AppManager.Instance.DongtaiData.GetHeadImageListByUid(_data.type, _data.id);

            // Without head images the row stays as set by the caller.
            if (headList.Count < 1)
            {
                return;
            }

            _cachedView.headRoot.gameObject.SetActive(true);
            _headItemPool.SetActive(false);
            // Builds the summary with color tags from the user count and the total.
            _cachedView.DsLabel.text = "[ff0000ff]" + _data.dsUserNum + "[636363ff]人已打赏，共[ff0000ff]" + _data.dsTotalNum + "红币";
            // Counts seven slots when there are more than six users, one of them for moreHead;
            // otherwise it counts the heads returned.
            int itemCount = _data.dsUserNum > 6 ? 7 : headList.Count;
            // Centres the row with 85-unit spacing. Example: three heads give a start x of 42.5 -
            // 127.5 = -85, so heads sit at -85, 0 and 85. Seven slots start at -255.
            Vector3 temp = new Vector3(42.5f + (-42.5f) * itemCount, -70, 0);
            int i = 0;
            if (_data.dsUserNum < 1)
            {
                _cachedView.headRoot.gameObject.SetActive(true);
                return;
            }
            if (_data.dsUserNum > 6)
            {
                _cachedView.moreHead.gameObject.SetActive(true);
            }
            else
            {
                _cachedView.moreHead.gameObject.SetActive(false);
            }

            // Shows at most six heads, even if headList is longer.
            while (i < headList.Count && i < 6)
            {
                UICtrlItemHeadImage item = _headItemPool.GetItem(i, _cachedView.headRoot, temp);

                item.Data = headList[i];
                i++;
                temp += Vector3.right * 85;
            }
            // Grows the background to fit the head row below the body text.
            _cachedView.ContentSprite.height = 380 + _cachedView.ContentLabel.height;
        }

        public void UpdateOpenComment()
        {
            if (!_isInit || !_isOpen) return;

            // openSign and upSign start from the stored flags; the branches below can override
            // them.
            _cachedView.openSign.gameObject.SetActive(_data.showopenComment);
            _cachedView.upSign.gameObject.SetActive(!_data.upCommtent);

            _commentItemPool.SetActive(false);
            _cachedView.downline.gameObject.SetActive(false);

            // The block starts 20 below mainPos and at the base height of 60; each shown item adds
            // its height.
            openPos = mainPos + Vector3.down * 20;
            commentHeight = 60;
            List<EDongtaiItem> opencommentList = AppManager.Instance.DongtaiData.GetOpenCommentList(_data.linkType, _data.linkId);
            // With no loaded open comments, only the signs are shown, at fixed positions, and the
            // block keeps its base height.
            if (opencommentList.Count == 0)
            {
                openPos += Vector3.down * commentHeight;

                _cachedView.openSign.localPosition = new Vector3(310, -25, 0);
                _cachedView.upSign.localPosition = new Vector3(90, -25, 0);
                _cachedView.LinkTrans.localPosition = openPos;
                _cachedView.ContentSprite.height = 330 + _cachedView.ContentLabel.height + _cachedView.UpContentLabel.height + 54 + commentHeight;
                return;
            }

            int i = 0;
            Vector3 pos = Vector3.zero;
            _cachedView.downline.gameObject.SetActive(true);
            // Runs up to the larger of the pool size and the list size, so pool items beyond the
            // list get null data and are cleared.
            for (; i < _commentItemPool.Count || i < opencommentList.Count; i++)
            {
                // upCommtent means the block is collapsed. The loop stops on the first pass with
                // the signs at their fixed collapsed positions.
                if (_data.upCommtent)
                {
                    _cachedView.downline.gameObject.SetActive(false);
                    _cachedView.openSign.gameObject.SetActive(_data.upCommtent);
                    _cachedView.upSign.gameObject.SetActive(!_data.upCommtent);

                    _cachedView.openSign.localPosition = new Vector3(310, -25, 0);
                    _cachedView.upSign.localPosition = new Vector3(90, -25, 0);
                    break;
                }

                UICtrlItemOpenCommentList ctrl = _commentItemPool.GetItem(i, _cachedView.OpenTrans, pos);
                if (i < opencommentList.Count)
                {
                    ctrl.Data = opencommentList[i];
                    // Stacks items downward. Example: heights 80 and 100 leave pos y at -180 and
                    // raise commentHeight from 60 to 240.
                    pos += Vector3.down * ctrl.Height;
                    commentHeight += ctrl.Height;
                }
                else
                {
                    ctrl.Data = null;
                }
            }

            // Signs go under the last item, 310 to the right and 25 down. In the example above
            // this gives (310, -205); upSign moves left to (90, -205) when openSign is shown.
            pos += Vector3.right * 310 + Vector3.down * 25;
            if (IsOpenComment)
            {
                _cachedView.openSign.localPosition = pos;
                pos += Vector3.left * 220;
            }

            _cachedView.upSign.localPosition = pos;

            openPos += Vector3.down * commentHeight;
            _cachedView.LinkTrans.localPosition = openPos;
            // Background height is the fixed parts plus the body, the quoted text and the open
            // comment block.
            _cachedView.ContentSprite.height = 330 + _cachedView.ContentLabel.height + _cachedView.UpContentLabel.height + commentHeight + 54;
            // pos is a struct and is passed as a copy, so any shift made there does not change pos
            // in this method.
            OpenCommentHasMore(pos);

            LimitScroll();

            // Puts the comment list 16 below the bottom of the background.
            _cachedView.commentTrans.localPosition = new Vector3(0, -16 - _cachedView.ContentSprite.height, 0);
            _cachedView.commentTrans.gameObject.SetActive(true);
        }

        public void OpenCommentHasMore(Vector3 pos)
        {
            // A collapsed block keeps its signs as they are.
            if (_data.upCommtent) return;
            bool more = AppManager.Instance.DongtaiData.GetMoreOpenComment(_data.linkType, _data.linkId);
            List<EDongtaiItem> opencommentList = AppManager.Instance.DongtaiData.GetOpenCommentList(_data.linkType, _data.linkId);
            // When every open comment is loaded, openSign is hidden and upSign moves 220 to the
            // right into its place, for example from (90, y) to (310, y).
            if (!more && opencommentList.Count > 0)
            {
                _data.showopenComment = false;

                _cachedView.openSign.gameObject.SetActive(_data.showopenComment);
                _cachedView.upSign.gameObject.SetActive(!_data.upCommtent);

                pos += Vector3.right * 220;
                _cachedView.upSign.localPosition = pos;
            }
        }

        public void RefurbishPos()
        {
            // Resets recycling state so that the next fill starts again from the top.
            IsUnUp = true;
            IsUnDown = true;
            commentPos = Vector3.zero;
            //comment上下拖动常量，打开页面重置
            if (_itemCommentsPool.Count > 0)
            {
                //数据池Pool
                _itemCommentsPool.GetUnItem(0).UITrans.localPosition = commentPos;
            }
            if (!InformationManager.Instance.OpenByReturn)
            {
                _cachedView.ScrollView.ResetPosition();
            }

            // Clearing every item's data makes the next OnUpdateDongtaiArticleComment find no
            // first item to resume from, so it starts at comment 0.
            for (int i = 0; i < _itemCommentsPool.Count; i++)
            {
                UICtrlItemComment ctrl = _itemCommentsPool.GetUnItem(i);
                ctrl.Data = null;
            }
        }

        /// <summary>
        /// 清理信息
        /// </summary>
        public void ClearOpenItem()
        {
            _commentItemPool.SetActive(false);

            // Puts the signs back at the collapsed positions used by UpdateOpenComment.
            _cachedView.openSign.localPosition = new Vector3(310, -25, 0);
            _cachedView.upSign.localPosition = new Vector3(90, -25, 0);
            _cachedView.openSign.gameObject.SetActive(false);
            _cachedView.upSign.gameObject.SetActive(false);

        }

        /// <summary>
        /// 点赞 和不喜欢 信息处理
        /// </summary>
        private void UpdateLikeInfo()
        {
            // A count of zero shows the placeholder text instead of the number.
            _cachedView.likeNumLabel.text = _data.pointNum == 0 ? "赞" : _data.pointNum.ToString();
            // Shows exactly one of the two like buttons, chosen by whether the user has already
            // liked.
            if (_data.ispoint)
            {
                _cachedView.likebutton2.SetActive(false);
                _cachedView.unlikebutton2.SetActive(true);
            }
            else
            {
                _cachedView.likebutton2.SetActive(true);
                _cachedView.unlikebutton2.SetActive(false);
            }
        }

        //等待0.2秒后再发包
        private IEnumerator WaitSeconds(EDongtaiItem article)
        {
            // The current item is read before the wait. The id check below drops articles that no
            // longer match it, so the view keeps only the matching one.
            EDongtaiItem item = DongtaiManager.Instance.Item;
            if (item != null)
            {
                yield return new WaitForSeconds(0.2f);

                if (article.id == item.id)
                {
                    _data = article;

                    _cachedView.TitleLabel.text = article.username;

                    _cachedView.duration.text = "[fea001ff]" + article.registerduration + "[717171FF]天";

                    for (int i = 0; i < _cachedView.starState.Length; i++)
                    {
                        // Every star widget gets the same power value.
                        _cachedView.starState[i].ChangeStarpower(article.power);
                    }
                    _cachedView.VSprite.gameObject.SetActive(article.v);
                    _cachedView.VSprite.spriteName = CommonTools.GetVIcon(_data.dl);

                    _cachedView.arSign.gameObject.SetActive(_data.ar);
                    // The realname badge appears only when realname equals 2, and it uses the
                    // sprite with the "2" suffix in that case.
                    _cachedView.realname.gameObject.SetActive(_data.realname == 2);
                    string state = _data.realname == 2 ? "2" : string.Empty;
                    _cachedView.realname.spriteName = "realname" + state;
                    // Places the badges after the title. For a title width of 100: with both v and
                    // ar, arSign is at x+180 and realname at x+250; with exactly one, realname is
                    // at x+180; with neither, both are at x+110.
                    if (article.v)
                    {
                        _cachedView.arSign.transform.localPosition = _cachedView.TitleLabel.transform.localPosition + Vector3.right * (_cachedView.TitleLabel.width + 80) + Vector3.up * 2;
                        if (_data.ar)
                        {
                            _cachedView.realname.transform.localPosition = _cachedView.TitleLabel.transform.localPosition + Vector3.right * (_cachedView.TitleLabel.width + 150) + Vector3.up * 2;
                        }
                        else
                        {
                            _cachedView.realname.transform.localPosition = _cachedView.TitleLabel.transform.localPosition + Vector3.right * (_cachedView.TitleLabel.width + 80) + Vector3.up * 2;
                        }
                    }
                    else
                    {
                        _cachedView.arSign.transform.localPosition = _cachedView.TitleLabel.transform.localPosition + Vector3.right * (_cachedView.TitleLabel.width + 10) + Vector3.up * 2;
                        if (_data.ar)
                        {
                            _cachedView.realname.transform.localPosition = _cachedView.TitleLabel.transform.localPosition + Vector3.right * (_cachedView.TitleLabel.width + 80) + Vector3.up * 2;
                        }
                        else
                        {
                            _cachedView.realname.transform.localPosition = _cachedView.TitleLabel.transform.localPosition + Vector3.right * (_cachedView.TitleLabel.width + 10) + Vector3.up * 2;
                        }
                    }

                    _cachedView.CommentNumLabel.text = article.commentNum.ToString();

                    // Only Comment and Dongtai types add the address after the time.
                    if (article.type == EContentType.Comment || article.type == EContentType.Dongtai)
                    {
                        _cachedView.TimeLabel.text = CommonTools.GetDateTime(CommonTools.getDateTime(article.publishtime)) + " " + article.adr;
                    }
                    else
                    {
                        _cachedView.TimeLabel.text = CommonTools.GetDateTime(CommonTools.getDateTime(article.publishtime));
                    }
                    _cachedView.ContentLabel.text = CommonTools.GetHtmlContent(article.content);

                    // No image means a default icon sprite. A numeric value is an icon index, and
                    // any other value is loaded as a texture by ResourceManager.
                    if (_data.newImage == null || _data.newImage == string.Empty)
                    {
                        _cachedView.ImageTexture.gameObject.SetActive(false);
                        _cachedView.ImageSprite.gameObject.SetActive(true);
                        _cachedView.ImageSprite.spriteName = CommonTools.GetUserIcon(7);
                    }
                    else
                    {
                        int spriteNum = 0;
                        bool isTexture = !int.TryParse(article.newImage, out spriteNum);

                        if (isTexture)
                        {
                            ResourceManager.Instance.RetrieveUIMaterial(article.newImage, _cachedView.ImageTexture);
                        }
                        else
                        {
                            _cachedView.ImageSprite.spriteName = CommonTools.GetUserIcon(spriteNum);
                        }
                        _cachedView.ImageSprite.gameObject.SetActive(!isTexture);
                        _cachedView.ImageTexture.gameObject.SetActive(isTexture);

                    }
                    _cachedView.dengji.SetActive(true);
                    _cachedView.shichang.SetActive(true);
                    //点赞信息
                    UpdateLikeInfo();

                    #region 处理上文内容

                    // Three layouts: quoted text with a main link, link only, or no link with the
                    // head image row.
                    if (IsUpContent)
                    {
                        if (IsShowLink)
                        {//已经收到响应
                            _cachedView.LinkTrans.gameObject.SetActive(true);
                            _cachedView.UpContentLabel.gameObject.SetActive(true);
                            _cachedView.UpContentLabel.text = "[4f4f4fff]" + _data.linkName;
                            _cachedView.UpContentUserName.text = _data.linkUserName;

                            if (_data.linkadr == string.Empty)
                            {
                                _cachedView.linkTime.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.linktime));
                            }
                            else
                            {
                                _cachedView.linkTime.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.linktime)) + " " + _data.linkadr;
                            }
                            _cachedView.UpContentNameTotal.text = "[507daf00]" + _data.linkUserName;

                            // Limits the quoted label to a height of 100 before its height is used
                            // for positions below.
                            LimitHeight(_cachedView.UpContentLabel, 100);

                            _cachedView.UpContentLabel.transform.localPosition = Vector3.down * (300 + _cachedView.ContentLabel.height) + Vector3.left * 330;

                            // The open comment block starts below the body and the quoted text.
                            mainPos = Vector3.down * (310 + _cachedView.ContentLabel.height + _cachedView.UpContentLabel.height);
                            openPos = mainPos;
                            if (IsOpenComment)
                            {
                                _cachedView.UpContentNameTotal.text = "[507daf00]" + _data.linkUserName + "[00000000]i[4f4f4fff]回复[00000000]i[4f4f4fff]" + _data.ThreeLinkName + ":";

                                _cachedView.OpenTrans.gameObject.SetActive(true);
                                _cachedView.OpenTrans.localPosition = openPos;
                                // The expandable block sizes the background itself in
                                // UpdateOpenComment.
                                UpdateOpenComment();
                            }
                            else
                            {
                                _cachedView.OpenTrans.gameObject.SetActive(false);
                                _cachedView.downline.gameObject.SetActive(false);

                                _cachedView.LinkTrans.localPosition = openPos + Vector3.down * 10;
                                _cachedView.ContentSprite.height = 290 + _cachedView.ContentLabel.height + _cachedView.UpContentLabel.height + 54;
                            }

                            _cachedView.linkName.text = _data.mainLinkName;
                            LimitHeight(_cachedView.linkName, 0);

                            _cachedView.LinkSprite.spriteName = CommonTools.GetSmallLinkSpriteNameByLinkType(_data.mainLinkType);
                        }
                        else
                        {
                            _cachedView.OpenTrans.gameObject.SetActive(false);
                            _cachedView.downline.gameObject.SetActive(false);

                            _cachedView.UpContentLabel.gameObject.SetActive(false);
                            _cachedView.UpContentLabel.text = string.Empty;
                            // Link only: the link sits under the body, and the background covers
                            // the body plus the link row.
                            _cachedView.LinkTrans.localPosition = Vector3.down * (180 + _cachedView.ContentLabel.height);

                            _cachedView.LinkTrans.gameObject.SetActive(true);
                            _cachedView.linkName.text = _data.linkName;
                            LimitHeight(_cachedView.linkName, 0);

                            _cachedView.Linkbg.color = UIConstDefine.GreyGroundColor;

                            _cachedView.ContentSprite.height = 180 + _cachedView.ContentLabel.height + 54;

                            _cachedView.LinkSprite.spriteName = CommonTools.GetSmallLinkSpriteNameByLinkType(_data.linkType);
                        }
                    }
                    else
                    {
                        _cachedView.OpenTrans.gameObject.SetActive(false);
                        _cachedView.downline.gameObject.SetActive(false);
                        _cachedView.UpContentLabel.gameObject.SetActive(false);
                        _cachedView.UpContentLabel.text = string.Empty;
                        _cachedView.LinkTrans.gameObject.SetActive(false);
                        _cachedView.linkName.text = string.Empty;
                        _cachedView.ContentSprite.height = 160 + _cachedView.ContentLabel.height;
                        if (article.dashangState == DashangState.NoDashang)
                        {
                            _cachedView.headRoot.gameObject.SetActive(false);
                        }
                        else
                        {
                            // The head row starts 60 below the bottom of the body label.
                            float head_y = _cachedView.ContentLabel.transform.localPosition.y - _cachedView.ContentLabel.height - 60;
                            _cachedView.headRoot.localPosition = new Vector3(0, head_y, 0);
                            UpdateHeadRoot();
                        }
                    }

                    if (!InformationManager.Instance.OpenByReturn)
                    {
                        _cachedView.ScrollView.ResetPosition();
                    }

                    #endregion
                }
            }
            // Runs even if the article was dropped, using whatever _data holds.
            if (_data != null)
            {
                UpdateDashangState(_data.type, _data.id);
            }
            // Layout is done, so the scroll lock and the comment list position are derived from
            // the final background height.
            LimitScroll();
            _cachedView.commentTrans.localPosition = new Vector3(0, -16 - _cachedView.ContentSprite.height, 0);
            _cachedView.commentTrans.gameObject.SetActive(true);
        }

        //评论框数据
        void OnUpdateDongtaiArticleComment()
        {
            // Closes the loading tip opened by RefreshPanel and hides the pull indicator.
            if (!_isInit || !_isOpen) return;
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();

            if (_cachedView != null)
            {
                _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);
            }

            // Uses DongtaiManager's current type and id, not _data, so comments can fill in before
            // the header's coroutine has finished.
            _type = DongtaiManager.Instance.Type;
            _id = DongtaiManager.Instance.Id;
            _itemCommentsPool.SetActive(false);
            // An id of 0 skips the rebuild; the pool stays hidden.
            if (_id != 0)
            {
                commentList = AppManager.Instance.CommentData.GetGradeCommentList(_type, _id);

                int start = 0;
                //数据池Pool
                if (_itemCommentsPool.Count > 0)
                {
                    commentPos = _itemCommentsPool.GetItem(0).UITrans.localPosition;
                }

                // Finds the comment shown by the first pooled item, matching both id and gradeId,
                // so that a refresh keeps the user's place.
                if (_itemCommentsPool.Count > 0 && _itemCommentsPool.GetUnItem(0).Data != null)
                {
                    foreach (var item in commentList)
                    {
                        if (item.id == _itemCommentsPool.GetUnItem(0).Data.id && item.gradeId == _itemCommentsPool.GetUnItem(0).Data.gradeId)
                        {
                            start = commentList.IndexOf(item);
                            break;
                        }
                    }
                }

                // A pull-down refresh or a new open always starts at the top.
                if (IsUnUp) start = 0;

                if (start == 0)
                {
                    commentPos = Vector3.zero;
                }


                // Fills at most 20 items starting at start, so the pool never grows beyond 20.
                for (int i = 0; start < commentList.Count && i < 20; i++, start++)
                {
                    if (i < _itemCommentsPool.Count)
                    {//数据池Pool
                        UICtrlItemComment ctrl = new UICtrlItemComment();
                        // When IsUnUp is set, start was forced to 0, so commentList[i] is the same
                        // comment as commentList[start].
                        if (IsUnUp)
                        {
                            ctrl = _itemCommentsPool.GetUnItem(i);

                            ctrl.isTheFirst = (i == 0) ? true : false;
                            ctrl.Data = commentList[i];
                            ctrl.UITrans.localPosition = commentPos;
                            commentPos += Vector3.down * ctrl.Height;
                        }
                        else
                        {
                            ctrl = _itemCommentsPool.GetUnItem(i);

                            if (ctrl.Data == null)
                            {
                                ctrl.isTheFirst = (start == 0) ? true : false;
                                ctrl.Data = commentList[start];
                                ctrl.UITrans.localPosition = commentPos;
                                commentPos += Vector3.down * ctrl.Height;
                            }
                            else
                            {
                                ctrl.isTheFirst = (start == 0) ? true : false;
                                ctrl.Data = commentList[start];
                                ctrl.UITrans.localPosition = commentPos;
                                commentPos += Vector3.down * ctrl.Height;
                            }
                            ctrl.Visible = true;
                        }

                    }
                    else
                    {
                        // The pool is shorter than needed, so a new item is created at the current
                        // bottom slot and appended.
                        UICtrlItemComment ctrlView = new UICtrlItemComment();
                        ctrlView.Init(_cachedView.CommentRoot, commentPos);

                        EComment data = commentList[start];
                        ctrlView.isTheFirst = (start == 0) ? true : false;
                        ctrlView.Data = data;
                        commentPos += Vector3.down * ctrlView.Height;
                        _itemCommentsPool.Add(ctrlView);
                    }
                }

                // The fill is complete, so per-frame recycling can run.
                IsUnUp = false;
                IsUnDown = false;// 向下看

                // The bottom area matches the list height plus 100. Example: five items of 150
                // leave commentPos y at -750, giving 850.
                _cachedView.BottomSprite.height = (int)Mathf.Abs(commentPos.y) + 100;

                UpdateHasMore();
                LimitScroll();
            }
        }

        //刷新条目数
        public void UpdateCommentCount()
        {
            if (!_isInit || !_isOpen) return;

            if (_data == null)
            {
                return;
            }

            int commentCount = 0;
            commentCount = AppManager.Instance.CommentData.GetCommentCount(_data.type, _data.id);

            // Counts of 1000 or more show as "999+".
            _cachedView.CommentNumLabel.text = commentCount < 1000 ? commentCount.ToString() : "999+";//评论的样式数值。。。
        }

        public void LoginUpdateDashang()
        {
            if (!_isInit || !_isOpen) return;

            // Resets the reward icon and reloads comments, whose reply goes through the comment
            // listeners.
            _cachedView.dashangSprite.spriteName = "打赏灰色";

            AppManager.Instance.CommentData.SendGetNewCommentList(DongtaiManager.Instance.Type, DongtaiManager.Instance.Id, 10);
        }

        void LimitScroll()
        {
            // Disables scrolling when the content fits. Example: 400 + 600 = 1000 is below 1065,
            // so scrolling is turned off.
            if (_cachedView.ContentSprite.height + _cachedView.BottomSprite.height < 1065)
            {
                _cachedView.ScrollView.enabled = false;
            }
            else
            {
                _cachedView.ScrollView.enabled = true;
            }
        }

        void UpdateHasMore()
        {
            // Pull-up loading is allowed only while the server reports more comments; otherwise
            // the indicator shows that there is no more.
            if (AppManager.Instance.CommentData.GetMoreComment(_type, _id))
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        /// <summary>
        /// 打开下一分页(评论)
        /// </summary>
        void OnCommentMoreClickHandler()
        {
            if (_data != null)
            {
                // Blocks MoveDown while the page loads. IsUnUp is cleared so the next fill resumes
                // from the first shown comment instead of the top.
                IsUnDown = true;
                IsUnUp = false;
                // Saves the first item's position as the base for the fill that follows.
                UpdateItemPool();

                AppManager.Instance.CommentData.SendGetCommentList(_data.type, _data.id, 10, StopGetMoreLoad);//加载更多带的数量与一开始的数量是一样的
                _cachedView.ScrollView.DragToRefresh.DragToGetMore();

            }
        }

        public void UpdateItemPool()
        {
            if (!_isInit || !_isOpen) return;

            if (_itemCommentsPool.Count > 0)
            {
                // commentPos becomes the first item's position, which is where the refill starts
                // placing items.
                commentPos = _itemCommentsPool.GetUnItem(0).UITrans.localPosition;
            }
        }

        //评论下拉刷新
        public void DragRefresh()
        {
            // A refresh refills from comment 0.
            IsUnUp = true;

            AppManager.Instance.CommentData.SendGetNewCommentList(DongtaiManager.Instance.Type, DongtaiManager.Instance.Id, 10, StopRefreshLoad);//刷新数量是一致的

            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_dongtaicomment");
        }

        void StopRefreshLoad()
        {
            // Tells the scroll view that the refresh reply has arrived.
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        void StopGetMoreLoad()
        {
            // Clears the end-of-list block set in MoveDown, then updates whether more can be
            // loaded.
            downState = false;
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }

        public void SendShareClickHandler()
        {
            if (_data != null)
            {
                // Fetches the article content first; the share runs in the callback.
                HttpNetworkManager.Instance.SendGetArticleContent((int)_data.type, _data.id, ShareCallBack);
            }
        }

        void ShareCallBack()
        {
            //分享内容
            ShareManager.Instance.ShareDongtai(_data);
        }
        /// <summary>
        /// 动态文章点赞
        /// </summary>
        public void OnLikeClickHandler()
        {
            if (_data != null)
            {
                // true likes and false dislikes; the result comes back through
                // OnDongtaiLikeUpdate.
                AppManager.Instance.CommentData.SendCancelOrPointPraise(_data.type, _data.id, true);
            }
        }
        /// <summary>
        /// 动态文章不喜欢
        /// </summary>
        public void OnUnLikeClickHandler()
        {
            if (_data != null)
            {
                AppManager.Instance.CommentData.SendCancelOrPointPraise(_data.type, _data.id, false);
            }
        }
        void OnDongtaiLikeUpdate(EContentType type, int id)
        {
            // Only updates for the article that is shown.
            if (_isInit && _data != null && _data.type == type && _data.id == id)
            {
                UpdateLikeInfo();
            }
        }

        /// <summary>
        /// 回复链接点击打开
        /// </summary>
        public void OnLinkClickHandler()
        {
            if (_data != null)
            {
                // Hides the comment pool before going to content types that open another comment
                // page.
                if (_data.linkType == EContentType.Comment || _data.linkType == EContentType.Dongtai || _data.linkType == EContentType.Answer || _data.linkType == EContentType.Interlocution)
                {
                    _itemCommentsPool.SetActive(false);
                }
                DongtaiManager.Instance.OnLinkClick(_data.linkType, _data.linkId);
            }
        }

        /// <summary>
        /// 正文链接点击打开
        /// </summary>
        public void OnMainLinkClickHandler()
        {
            if (_data != null)
            {
                // The next comment fill will start from the top.
                IsUnUp = true;
                // Falls back to the reply link when the main link type is the default value or has
                // no name.
                if (_data.mainLinkType == default(EContentType)
                    || _data.mainLinkName == null
                    || _data.mainLinkName == string.Empty)
                {
                    DongtaiManager.Instance.OnLinkClick(_data.linkType, _data.linkId);
                }
                else
                {
                    if (_data.mainLinkType == EContentType.Comment || _data.mainLinkType == EContentType.Dongtai || _data.mainLinkType == EContentType.Answer || _data.mainLinkType == EContentType.Interlocution)
                    {
                        _itemCommentsPool.SetActive(false);
                    }
                    DongtaiManager.Instance.OnLinkClick(_data.mainLinkType, _data.mainLinkId);
                }
            }
        }

        /// <summary>
        /// 文章用户头像点击打开
        /// </summary>
        public void OnUserClickHandler()
        {
            if (_data != null)
            {
                UserManager.Instance.OpenOhterUserInfoPanel(_data.user_id);
            }
        }
        /// <summary>
        /// 正文用户昵称
        /// </summary>
        public void OnClickLinkUserHandle()
        {
            if (_data != null)
            {
                UserManager.Instance.OpenOhterUserInfoPanel(_data.linkUserId);
            }
        }

        public void OnOpenCommentClickHandler()
        {
            // Reads the open comments already loaded for the linked content.
            List<EDongtaiItem> comme = AppManager.Instance.DongtaiData.GetOpenCommentList(_data.linkType, _data.linkId);
            // Expands a collapsed block. Loaded data is redrawn right away; otherwise a request
            // starts from the link itself, since the list is empty here.
            if (_data.upCommtent)
            {
                _data.upCommtent = false;
                if (comme.Count > 0)
                {
                    UpdateOpenComment();
                }
                else
                {
                    int id = comme.Count > 0 ? comme[comme.Count - 1].id : _data.linkId;
                    EContentType type = comme.Count > 0 ? comme[comme.Count - 1].type : _data.linkType;
                    AppManager.Instance.DongtaiData.SendGetOpenCommentListRequest(type, id, _data.linkType, _data.linkId);
                }
            }
            else
            {
                // Already expanded, so it asks for the next page after the last loaded comment, or
                // from the link when none are loaded.
                int id = comme.Count > 0 ? comme[comme.Count - 1].id : _data.linkId;
                EContentType type = comme.Count > 0 ? comme[comme.Count - 1].type : _data.linkType;
                AppManager.Instance.DongtaiData.SendGetOpenCommentListRequest(type, id, _data.linkType, _data.linkId);
            }
        }

        public void OnUpCommentClickHandler()
        {
            // Collapses the block and marks the open sign as shown again.
            _data.upCommtent = true;
            _data.showopenComment = true;

            _cachedView.downline.gameObject.SetActive(false);
            // Springs the scroll view back to the start position used by RefreshPanel.
            SpringPanel.Begin(_cachedView.ScrollView.gameObject, new Vector3(0f, -111f, 0f), 10000f);
            UpdateOpenComment();
        }

        /// <summary>
        /// UI上的返回按钮点击时的处理事件
        /// </summary>
        public override void OnReturnEvent()
        {
            // Skips the close animation when more than one entry is on the return list.
            if (GUIManager.Instance.returnList.Count > 1)
            {
                IsUnAnim = true;
            }
            else
            {
                IsUnAnim = false;
            }

            base.OnReturnEvent();
            // Also closes the loading tip in case the comments never arrived.
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
        }

        public void OnCommentClickHandler()
        {
            if (AppManager.Instance.UserData.IsLogin)
            {
                CommentManager.Instance.ChangeCommentPanel(_data.type, _data.id);
            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
        }

        public void OnOpenContentUrlUser()
        {
            if (_cachedView.ContentLabel != null)
            {
                // Reads the link under the last touch point. Only numeric links are taken as user
                // ids; other links do nothing here.
                string url = _cachedView.ContentLabel.GetUrlAtPosition(UICamera.lastHit.point);
                if (!string.IsNullOrEmpty(url))
                {
                    int uid;
                    bool flag = int.TryParse(url, out uid);
                    if (flag)
                    {
                        UserManager.Instance.OpenOhterUserInfoPanel(uid);
                    }
                }
            }
        }

        /// <summary>
        /// 回复链接
        /// </summary>
        public void OnOpenUpContentUrlUser()
        {
            if (_cachedView.UpContentLabel != null)
            {
                string url = _cachedView.UpContentLabel.GetUrlAtPosition(UICamera.lastHit.point);
                if (!string.IsNullOrEmpty(url))
                {
                    int uid;
                    bool flag = int.TryParse(url, out uid);
                    if (flag)
                    {
                        UserManager.Instance.OpenOhterUserInfoPanel(uid);
                    }
                }
                else
                {
                    // A tap outside any link in the quoted text opens the reply link.
                    OnLinkClickHandler();
                }
            }
        }
        /// <summary>
        /// 正文链接
        /// </summary>
        public void OnOpenMainUrlUser()
        {
            if (_cachedView.linkName != null)
            {
                string url = _cachedView.linkName.GetUrlAtPosition(UICamera.lastHit.point);
                if (!string.IsNullOrEmpty(url))
                {
                    int uid;
                    bool flag = int.TryParse(url, out uid);
                    if (flag)
                    {
                        UserManager.Instance.OpenOhterUserInfoPanel(uid);
                    }
                }
                else
                {
                    // A tap outside any link in the link name opens the main link.
                    OnMainLinkClickHandler();
                }
            }
        }

        public void OnOpenHeadImagePanel()
        {
            AppManager.Instance.DongtaiData.OpenHeadImagePanel(_data.type, _data.id);
        }
        /// <summary>
        /// 更新打赏状态
        /// </summary>
        /// <param name="id"></param>
        private void UpdateDashangState(EContentType t, int id)
        {
            // Ignores events while closed or before an article is set.
            if (!_isInit || !_isOpen || _data == null) return;
            if (_data.type != t && _data.id != id) return;

            // NoDashang and Gone both use the greyed sprite; only IsDashang uses the active one.
            if (_data.dashangState == DashangState.NoDashang)
            {
                _cachedView.dashangSprite.spriteName = "打赏灰色";
            }
            else if (_data.dashangState == DashangState.IsDashang)
            {
                _cachedView.dashangSprite.spriteName = "打赏";
            }
            else if (_data.dashangState == DashangState.Gone)
            {
                _cachedView.dashangSprite.spriteName = "打赏灰色";
            }
        }


        public void OnClickDashangHandler()
        {
            //判断是否登陆，请求服务器打赏
            if (AppManager.Instance.UserData.IsLogin)
            {
                // Opens the reward panel only in state IsDashang; the other two states show a
                // message.
                if (_data.dashangState == DashangState.IsDashang)
                {
                    CommentManager.Instance.OpenDashangPanel(_data.type, _data.id);
                }
                else if (_data.dashangState == DashangState.Gone)
                {
                    UITipsManager.Instance.ShowMsg("已打赏过，不能重复打赏");
                }
                else if (_data.dashangState == DashangState.NoDashang)
                {
                    UITipsManager.Instance.ShowMsg("该内容不能被打赏");
                }

            }
            else
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }

        }

        public override void AndroidReturnEvent()
        {
            // The Android back key uses the same path as a left swipe.
            SwipeLeftEvent();
        }

        /// <summary>
        /// 左滑时调用
        /// </summary>
        public override void SwipeLeftEvent()
        {
            // Returns only while the page is open.
            if (_isOpen)
            {
                OnReturnEvent();
            }
        }

        public void Clear()
        {
            _cachedView.UpContentLabel.gameObject.SetActive(false);
            _cachedView.OpenTrans.gameObject.SetActive(false);

            _cachedView.LinkTrans.gameObject.SetActive(false);
            _cachedView.headRoot.gameObject.SetActive(false);
            _cachedView.VSprite.gameObject.SetActive(false);
            _cachedView.arSign.gameObject.SetActive(false);
            // Back to the base background height, before any content is measured.
            _cachedView.ContentSprite.height = 120;
            _cachedView.TitleLabel.text = string.Empty;
            _cachedView.UpContentLabel.text = string.Empty;
            _cachedView.ContentLabel.text = string.Empty;
            _cachedView.UpContentUserName.text = string.Empty;
            _cachedView.TimeLabel.text = string.Empty;
            _cachedView.CommentNumLabel.text = string.Empty;
            _itemCommentsPool.SetActive(false);
            _cachedView.LinkTrans.gameObject.SetActive(false);

            _cachedView.ImageSprite.gameObject.SetActive(false);
            _cachedView.downline.gameObject.SetActive(false);
            _cachedView.ImageTexture.gameObject.SetActive(false);

            _commentItemPool.SetActive(false);
            _cachedView.OpenTrans.gameObject.SetActive(false);

            // Resets the bottom area to the height with no comments, matching the +100 used after
            // a fill.
            _cachedView.BottomSprite.height = 100;
            // On a return the scroll position is kept so that RefreshPanel can restore the saved
            // one.
            if (!InformationManager.Instance.OpenByReturn)
            {
                _cachedView.ScrollView.ResetPosition();
            }
            _cachedView.commentTrans.gameObject.SetActive(false);
            _cachedView.dengji.SetActive(false);
            _cachedView.shichang.SetActive(false);
            _cachedView.realname.gameObject.SetActive(false);
        }
    }
}
