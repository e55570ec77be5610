/*
 * Drives a question detail page built from three stacked blocks: the question, its answers with
 * their comments, and the comments on the question itself. On Open the page reads the current
 * question from MarketManager into _data and requests the article and its newest comments. When
 * that data arrives, the event handlers registered in Awake rebuild each block from pooled items.
 * Each block is laid out downward from y = 0 by summing the measured item heights, and the totals
 * size the backgrounds that place the next block. UpdateScrollView then decides from the combined
 * height whether the page scrolls. The same controller also runs the like buttons, the owner/other
 * "more" menus, question deletion and the dialog for adding coins to the question.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    /// <summary>
    /// UI controller bound to UIViewInterlocutionArticle; its _cachedView fields are the widgets
    /// that every method below moves, resizes or toggles.
    /// </summary>
    [UICtrlBase]
    public class UICtrlInterlocutionArticle : UICtrlViewRelateBase<UIViewInterlocutionArticle>
    {
        /// <summary>
        /// Pooled answer rows, fetched by answer index i on each rebuild; UpdateAcceptAnswerSuccess
        /// and the like/collapse handlers later reach the same rows again through this pool.
        /// </summary>
        private UIItemPool<UICtrlOtherUserAnswerList> _answerItemPool =
            new UIItemPool<UICtrlOtherUserAnswerList>();
        /// <summary>
        /// Pooled rows for comments on the question itself, indexed by comment position and
        /// parented under CommentRoot.
        /// </summary>
        private UIItemPool<UICtrlItemAskCommentList> _askCommentPool =
            new UIItemPool<UICtrlItemAskCommentList>();
        /// <summary>
        /// Pooled rows for comments under answers; the index runs on across all answers, so each
        /// comment row in the answer block has its own slot.
        /// </summary>
        private UIItemPool<UICtrlItemAskCommentList> _answerCommentPool =
            new UIItemPool<UICtrlItemAskCommentList>();

        /// <summary>
        /// Current question, copied from MarketManager.Instance.Interlocution in Open and again in
        /// several handlers; it stays null until a question is known, and most handlers return
        /// early in that case.
        /// </summary>
        private EInterlocutionInfo _data = null;
        /// <summary>
        /// Coin balance captured when the add-coin dialog opens; the selection buttons compare
        /// against this snapshot, not the live balance.
        /// </summary>
        private int myCoin = 0; //我的慧豆
        /// <summary>
        /// Amount chosen in the add-coin dialog, one of 0, 5, 10 or 20; OnSureAddCoinClick sends
        /// it.
        /// </summary>
        private int costNum = 0; //消耗几个慧豆
        /// <summary>
        /// Copied from UserData; IsAnswer combines it with _data.myself to decide whether the
        /// answer button is shown.
        /// </summary>
        private bool isAnswer = false;
        public bool IsUpAnswerComment = false;

        /// <summary>
        /// Cached page instance that backs the Instance property.
        /// </summary>
        private static UICtrlInterlocutionArticle _instance;

        public UICtrlInterlocutionArticle()
        {
        }

        /// <summary>
        /// On first access the page is looked up through GUIManager and cached; after that the
        /// cached reference is returned without another lookup.
        /// </summary>
        public static UICtrlInterlocutionArticle Instance
        {
            get
            {
                var ui = _instance == null ? GUIManager.Instance.GetUI<UICtrlInterlocutionArticle>() : _instance;

                _instance = ui;

                return ui;
            }
        }

        /// <summary>
        /// Registers handlers by event name; both "OnUpdateOtherAnswerList" and
        /// "OnUpdateAnswerArticleComment" lead to the same full rebuild of the answer block.
        /// </summary>
        public override void Awake()
        {
            AddListener<int, int>("UpdateAcceptAnswerSuccess", UpdateAcceptAnswerSuccess);
            AddListener("OnUpdateMyQuestion", UpdateAskPosition); //更新自己的提问Item
            AddListener("OnUpdateOtherAnswerList", OnUpdateOtherAnswerList);
            AddListener<int, int>("UpdateAnswerSuccess", UpdateAnswerSuccess);
            AddListener("DeleteQuestionSuccess", DeleteQuestionSuccess);
            AddListener<int>("AddCoinSuccess", UpdateAddCoinSuccess);
            AddListener<EContentType, int, int>("OnAnswerLikeUpdate", OnAnswerLikeUpdate);
            AddListener<EContentType, int>("OnQuestionLikeUpdate", OnQuestionLikeUpdate);
            AddListener("OnUpdateInterlocutionArticleComment", UpdateCommentList);
            AddListener("OnUpdateAnswerArticleComment", OnUpdateOtherAnswerList);
            AddListener<int>("UpAnswerComment", UpAnswerComment);
            AddListener<int>("OpenAnswerComment", OpenAnswerComment);

            SetAnimInfoHomePageChildPageNew();
        }

        /// <summary>
        /// Runs once before the page is used: it links the view back to this controller and hooks
        /// up the scroll view's pull-to-refresh and load-more callbacks. It also assigns this
        /// page's accept handler to the tip manager's InterlocutionSure slot, replacing whatever
        /// handler was there.
        /// </summary>
        public override bool Init()
        {
            if (!base.Init()) return false;

            _cachedView.uictrl = this;

            UITipsManager.Instance.InterlocutionSure = OnSendAcceptHandler;
            _cachedView.ScrollView.GetMoreAction = OnMoreHandler;
            _cachedView.ScrollView.RefreshAction = DragRefresh;

            return true;
        }

        /// <summary>
        /// Fixes the clip layout first (IsAnswer) and then requests data (RefreshPanel). After that
        /// it forces the scroll view back to a fixed start position and clip offset, so each
        /// opening begins at the top whatever scrolling happened before.
        /// </summary>
        public override bool Open(object value = null, bool ignoreAnim = false)
        {
            if (!base.Open(value, ignoreAnim)) return false;

            // May be null when the page is opened from a feed item rather than a question object;
            // RefreshPanel then asks for the question by id.
            _data = MarketManager.Instance.Interlocution;

            isAnswer = AppManager.Instance.UserData.IsAnswer;
            IsAnswer();
            RefreshPanel();
            _cachedView.ScrollView.ResetPosition();
            _cachedView.ScrollView.transform.localPosition = new Vector3(0, -106.02f, 0);
            _cachedView.ScrollView.GetComponent<UIPanel>().clipOffset =new Vector2(0, -17.9f);
            return true;
        }

        /// <summary>
        /// Page content is reset only after the base close has succeeded, so a refused close leaves
        /// the view untouched.
        /// </summary>
        public override bool Close(bool ignoreAnim = false)
        {
            if (!base.Close(ignoreAnim)) return false;

            Clear();

            return true;
        }

        /// <summary>
        /// Does nothing before Init. With a known question it asks AppManager to invoke
        /// UpdateAskPosition by name after 0.7 seconds and requests the article plus the 10 newest
        /// comments. Without a question it requests the article by the stored question and answer
        /// ids instead. In both cases it opens the loading tip.
        /// </summary>
        public override void RefreshPanel()
        {
            base.RefreshPanel();
            if (!_isInit)
            {
                return
                    ;
            }

            if (_data != null)
            {
                AppManager.Instance.Invoke("UpdateAskPosition", 0.7f);
                _cachedView.ScrollView.ResetPosition();
            }

            if (_data == null)
            {
                // Ids stored in MarketManager before the page opened are the only source of the
                // question when _data is null.
                int questionId = MarketManager.Instance.OpenQuestionId;
                int answerId = MarketManager.Instance.OpenAnswerId;
                AppManager.Instance.CommentData.SendDongtaiInterlocutionArticle(questionId, answerId, null);
            }
            else
            {
                AppManager.Instance.CommentData.SendGetInterlocutionArticle(_data.qid, null);
                AppManager.Instance.CommentData.SendGetNewCommentList(EContentType.Interlocution, _data.qid,
                    10, null);
            }

            // The loading tip is opened in both branches, once the requests have been sent.
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
        }

        /// <summary>
        /// 更新提问的Item的位置
        /// </summary>
        public void UpdateAskPosition()
        {
            // Re-reads the shared question and requests its newest comments. It then fills the
            // header, the like state and the question body, lays out the question block and
            // finally rebuilds the answers, which also rebuilds the comments and the scroll state.
            _data = MarketManager.Instance.Interlocution;
            if (_data == null)
            {
                return;
            }

            // Comments are requested again on every re-layout of the question block, not only on
            // the first open.
            AppManager.Instance.CommentData.SendGetNewCommentList(EContentType.Interlocution, _data.qid,
                10, null);


            IsAnswer();

            if (_data == null)
            {
                return
                    ;
            }

            if (_data.myself)
            {
                // The title depends on ownership: a fixed "my question" label for the viewer's own
                // question, otherwise the asker's name followed by the suffix.
                _cachedView.topname.text = "我的提问";
            }
            else
            {
                _cachedView.topname.text = _data.username + "的提问";
            }

            // UpdateQuestion must run before the sizing below, because askContent.height is only
            // valid once its text is set.
            UpdateQuestion();
            IsPoint();

            var offSetOfy1 = new Vector3(0f, -18f, 0f);

            // The question block sits 18 units below the top of the scroll content; the answer
            // block offset below is measured from this position.
            _cachedView.ask.localPosition = offSetOfy1;

            Vector3 localPosition = new Vector3(0f, 0f, 0f);
            _cachedView.askGround.transform.localPosition = localPosition;

            localPosition = localPosition
                            + Vector3.down * 35
                            + Vector3.left * 330;
            localPosition = localPosition
                            + Vector3.down * (_cachedView.askContent.height + 5);
            // The background grows with the text, for example a content height of 100 gives 150 +
            // 100 = 250.
            _cachedView.askGround.height = 150 + _cachedView.askContent.height;

            // The divider sits at the bottom edge of the question background, for example at y =
            // -250.
            _cachedView.Line.transform.localPosition = Vector3.zero + Vector3.down * _cachedView.askGround.height;

            // The answer block starts 20 units below the question background; with height 250 that
            // is -18 - 270 = -288.
            _cachedView.answerTrans.localPosition = _cachedView.ask.localPosition +
                                                    Vector3.down * (_cachedView.askGround.height + 20);
            OnUpdateOtherAnswerList();
        }

        /// <summary>
        /// 刷新慧答列表
        /// </summary>
        public void OnUpdateOtherAnswerList()
        {
            // Rebuilds the answer block only while the page is initialised and open. Each answer
            // row is placed, followed by its comment rows unless that answer is collapsed. The
            // summed height sizes answerBg, the question's comment block is moved beneath it, and
            // the comments and scroll state are refreshed. The same rebuild runs after every
            // collapse or expand.
            if (!_isInit || !_isOpen)
            {
                return;
            }
            isAnswer = AppManager.Instance.UserData.IsAnswer;
            _data = MarketManager.Instance.Interlocution;
            if (_data == null)
            {
                return;
            }
            // The count label is rebuilt here from _data.answerNum, so a count set by
            // UpdateAnswerSuccess shows up on the next rebuild.
            _cachedView.answerNum.text = _data.answerNum + "条慧答";
            if (_data.answerNum == 0)
            {
                // The answer divider is hidden only when the question has no answers at all.
                _cachedView.answerLine.gameObject.SetActive(false);
            }
            else
            {
                _cachedView.answerLine.gameObject.SetActive(true);
            }

            // Total height of all answer and comment rows placed below; UpdateHasAnswerMore turns
            // it into the answer background height.
            int count = 0; //记录高度
            if (_data == null)
            {
                return
                    ;
            }
            Vector3 localPosition = new Vector3(0, 0, 0);
            var answerList = AppManager.Instance.CommentData.GetAnswerList(_data.qid);

            int i = 0;

            // Every pooled row is hidden before the rebuild, and the rows needed now are fetched
            // again by index, so rows left over from a longer earlier list stay hidden.
            _answerItemPool.SetActive(false);
            _answerCommentPool.SetActive(false);
            // i walks the answers, while j counts comment rows over all answers, so the second
            // answer's comments continue after the first answer's rows in the shared comment pool.
            for (int j = 0; i < answerList.Count; i++)
            {
                var item = _answerItemPool.GetItem(i, _cachedView.AnswerRoot, localPosition);
                // Each row is told whether the question belongs to the viewer and whether it is
                // already finished before its data is set.
                if (_data.myself)
                {
                    item.IsMyQuestion = true;
                }
                else
                {
                    item.IsMyQuestion = false;
                }
                item.QIsFinish = _data.isFinish;
                item.Data = answerList[i];
                // Each row starts where the previous one ended; an answer 200 high followed by a
                // comment 60 high puts the next row at y = -260.
                localPosition = localPosition + Vector3.down * item.Height;
                count += item.Height;
                List<EComment> list = AppManager.Instance.CommentData.GetCommentList(EContentType.Answer,
                    item.Data.aid);
                for (int k = 0; k < list.Count; k++)
                {
                    // A collapsed answer (IsUpAnswerComment true) contributes no comment rows and
                    // no height.
                    if (!item.IsUpAnswerComment)
                    {
                        var astItem = _answerCommentPool.GetItem(j, _cachedView.AnswerRoot, localPosition);
                        // Only the last comment under each answer gets IsEnd = true.
                        if (k == list.Count - 1)
                        {
                            astItem.IsEnd = true;
                        }
                        else
                        {
                            astItem.IsEnd = false;
                        }
                        astItem.IsAnswerComment = true;
                        // Each comment row records the id of the answer it belongs to.
                        astItem.UpAnswerId = item.Data.aid;
                        astItem.Data = list[k];
                        localPosition = localPosition + Vector3.down * astItem.Height;
                        count += astItem.Height;
                        j++;
                    }
                }
            }
            // UpdateHasAnswerMore sets answerBg.height, which the next two statements read, so it
            // has to run first.
            UpdateHasAnswerMore(answerList.Count, count);

            _cachedView.AnswerLine.transform.localPosition = new Vector3(0, -_cachedView.answerBg.height, 0);
            // The question's comment block starts directly below the answer background.
            _cachedView.commentTrans.localPosition =
                _cachedView.answerTrans.localPosition + Vector3.down * _cachedView.answerBg.height;
            UpdateCommentList();
            UpdateScrollView();
        }

        /// <summary>
        /// 评论Item
        /// </summary>
        public void UpdateCommentList()
        {
            // Lays out the question's comments from y = 0 under CommentRoot and then sizes
            // commentBg as 80 plus their total height. For example, three comments of 60 give 80 +
            // 180 = 260, and CommentLine is placed at -260. It returns early if the page is not
            // open or no question is known.
            if (!_isInit || !_isOpen || _data == null)
            {
                return;
            }
            _cachedView.commentNum.text = _data.CommentNum + "条评论";
            int count = 0; //记录高度
            if (_data == null)
            {
                return
                    ;
            }
            Vector3 localPosition = new Vector3(0, 0, 0);
            var CommentList = AppManager.Instance.CommentData.GetCommentList(EContentType.Interlocution, _data.qid);

            int i = 0;
            _askCommentPool.SetActive(false);
            for (; i < CommentList.Count; i++)
            {
                var item = _askCommentPool.GetItem(i, _cachedView.CommentRoot, localPosition);
                item.Data = CommentList[i];
                // Question comments are never flagged IsEnd, unlike the last comment under an
                // answer.
                item.IsEnd = false;
                item.IsAnswerComment = false;

                localPosition = localPosition + Vector3.down * item.Height;
                count += item.Height;
            }
            // Switches the scroll view's load-more gesture on or off from the comment paging
            // state.
            UpdateHasCommentMore();

            _cachedView.commentBg.height = 80 + count;


            _cachedView.CommentLine.transform.localPosition = new Vector3(0, -_cachedView.commentBg.height, 0);
            UpdateScrollView();
        }

        /// <summary>
        /// With no answers, or when CommentData reports no further answers, the More button is
        /// hidden and answerBg = 80 + height. Otherwise an extra 80 is added for the button, which
        /// sits 20 above the bottom edge. For example, height 500 gives 660 with the button at y =
        /// -640.
        /// </summary>
        private void UpdateHasAnswerMore(int count, int height)
        {
            if (!_isInit || !_isOpen || _data == null)
            {
                return;
            }
            if (count == 0 || !AppManager.Instance.CommentData.GetAnswerHasMore(_data.qid))
            {
                _cachedView.AnswerMore.gameObject.SetActive(false);
                _cachedView.answerBg.height = 80 + height;
            }
            else
            {
                _cachedView.AnswerMore.gameObject.SetActive(true);
                _cachedView.answerBg.height = 80 + height + 80;
                _cachedView.AnswerMore.transform.localPosition = new Vector3(0, -_cachedView.answerBg.height + 20, 0);
            }
        }

        /// <summary>
        /// When more comments can be fetched, the drag-to-load gesture is enabled. Otherwise it is
        /// disabled and the drag helper is told that nothing more is left.
        /// </summary>
        private void UpdateHasCommentMore()
        {
            if (!_isInit || !_isOpen || _data == null)
            {
                return;
            }

            if (AppManager.Instance.CommentData.GetMoreComment(EContentType.Interlocution, _data.qid))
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
        /// Expands the comments of every pooled answer row whose id matches, then rebuilds the
        /// whole answer block so later rows move down.
        /// </summary>
        public void OpenAnswerComment(int answerId)
        {
            foreach (var item in _answerItemPool.ItemList)
            {
                if (item!=null && item.Data != null &&  _data!=null &&  item.Data.aid == answerId)
                {
                    item.IsUpAnswerComment = false;
                }
            }
            OnUpdateOtherAnswerList();
        }
        /// <summary>
        /// Collapses the matching answer's comments, resets the scroll position and then rebuilds,
        /// so the shorter content is not left scrolled past its end.
        /// </summary>
        public void UpAnswerComment(int answerId)
        {
            foreach (var item in _answerItemPool.ItemList)
            {
                if (item != null && item.Data != null && _data != null && item.Data.aid == answerId)
                {
                    item.IsUpAnswerComment = true;
                }
            }
            _cachedView.ScrollView.ResetPosition();
            OnUpdateOtherAnswerList();
        }


        /// <summary>
        /// Page height is the question background plus the 20 gap, the answer background and the
        /// comment background. For example, 250 + 20 + 400 + 200 = 870 is below 1058, so scrolling
        /// is turned off.
        /// </summary>
        public void UpdateScrollView()
        {
            int height = _cachedView.askGround.height + 20 + _cachedView.answerBg.height + _cachedView.commentBg.height;
            if (height < 1058)
            {
                _cachedView.ScrollView.enabled = false;
            }
            else
            {
                _cachedView.ScrollView.enabled = true;
            }
        }

        /// <summary>
        /// For the owner, or a viewer not allowed to answer, the answer button and shading are
        /// hidden and the clip region is 1060 tall. For everyone else the clip region is 930 tall
        /// and the button is shown. Both regions keep their top edge at y = 0 (-530 + 530, -465 +
        /// 465), so only the bottom edge moves by 130, and getMoreTrans moves with it.
        /// </summary>
        public void IsAnswer()
        {
            if (_data == null)
            {
                return;
            }
            if (_data.myself || !isAnswer)
            {
                if (_cachedView.ScrollView.gameObject.GetComponent<UIPanel>() != null)
                {
                    _cachedView.ScrollView.gameObject.GetComponent<UIPanel>().baseClipRegion =
                        new Vector4(0, -530, 720, 1060);
                }
                _cachedView.answerButton.gameObject.SetActive(false);
                _cachedView.getMoreTrans.localPosition = new Vector3(0, -1130, 0);
                _cachedView.shading.gameObject.SetActive(false);
            }
            else
            {
                if (_cachedView.ScrollView.gameObject.GetComponent<UIPanel>() != null)
                {
                    _cachedView.ScrollView.gameObject.GetComponent<UIPanel>().baseClipRegion =
                        new Vector4(0, -465, 720, 930);
                }
                _cachedView.answerButton.gameObject.SetActive(true);
                _cachedView.getMoreTrans.localPosition = new Vector3(0, -1030, 0);
                _cachedView.shading.gameObject.SetActive(true);
            }
        }

        //问题的item更新
        public void UpdateQuestion()
        {
            // Reads _data without a null check, so callers have to ensure a question is loaded;
            // UpdateAskPosition does.
            IsImage();

            _cachedView.AskName.text = _data.username;
            _cachedView.duration.text = "[fea001ff]" + _data.registerduration + "[717171FF]天";
            // Every star widget receives the same power value.
            for (int i = 0; i < _cachedView.starState.Length; i++)
            {
                _cachedView.starState[i].ChangeStarpower(_data.power);
            }
            _cachedView.VSprite.gameObject.SetActive(_data.v);
            _cachedView.VSprite.spriteName = CommonTools.GetVIcon(_data.dl);
            _cachedView.arSign.gameObject.SetActive(_data.ar);
            // The real-name badge is shown only for realname == 2, which also selects the
            // "realname2" sprite; any other value hides it.
            _cachedView.realname.gameObject.SetActive(_data.realname == 2);
            string strrealname = _data.realname == 2 ? "2" : string.Empty;
            _cachedView.realname.spriteName = "realname" + strrealname;
            // Badges follow the name's width. arSign is offset by +80 when v is set and +10
            // otherwise. realname is offset by +150 when both v and ar are set, +80 when exactly
            // one is, and +10 when neither is. For example, a name 100 wide with both flags puts
            // arSign at +180 and realname at +250.
            if (_data.v)
            {
                _cachedView.arSign.transform.localPosition = _cachedView.AskName.transform.localPosition +
                                                             Vector3.right * (_cachedView.AskName.width + 80) +
                                                             Vector3.up * 2;
                if (_data.ar)
                {
                    _cachedView.realname.transform.localPosition = _cachedView.AskName.transform.localPosition +
                                                                   Vector3.right * (_cachedView.AskName.width + 150) +
                                                                   Vector3.up * 2;
                }
                else
                {
                    _cachedView.realname.transform.localPosition = _cachedView.AskName.transform.localPosition +
                                                                   Vector3.right * (_cachedView.AskName.width + 80) +
                                                                   Vector3.up * 2;
                }
            }
            else
            {
                _cachedView.arSign.transform.localPosition = _cachedView.AskName.transform.localPosition +
                                                             Vector3.right * (_cachedView.AskName.width + 10) +
                                                             Vector3.up * 2;
                if (_data.ar)
                {
                    _cachedView.realname.transform.localPosition = _cachedView.AskName.transform.localPosition +
                                                                   Vector3.right * (_cachedView.AskName.width + 80) +
                                                                   Vector3.up * 2;
                }
                else
                {
                    _cachedView.realname.transform.localPosition = _cachedView.AskName.transform.localPosition +
                                                                   Vector3.right * (_cachedView.AskName.width + 10) +
                                                                   Vector3.up * 2;
                }
            }
            _cachedView.askPrice.text = _data.price.ToString();
            _cachedView.askTime.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.timeInfo));
            _cachedView.LikeNum.text = _data.likeNum == 0 ? "0" : _data.likeNum.ToString();
            // The price prefix and the question text carry separate colour markup;
            // UpdateAddCoinSuccess rebuilds the same format with a new price.
            _cachedView.askContent.text = "[00000000]周" + _data.price
                                          + "[4f4f4fff]" + _data.content;
        }

        /// <summary>
        /// 判断是否有头像
        /// </summary>
        public void IsImage()
        {
            // An empty or null value shows default user icon 13. A value that parses as an integer
            // is used as an icon code, so "7" shows GetUserIcon(7). Any other string is loaded as
            // a remote texture into AskImage. Exactly one of the two widgets ends up visible.
            if (_data.newImage == null ||
                _data.newImage == string.Empty)
            {
                _cachedView.AskImage.gameObject.SetActive(false);
                _cachedView.AskSprite.gameObject.SetActive(true);
                _cachedView.AskSprite.spriteName = CommonTools.GetUserIcon(13);
            }
            else
            {
                int code;
                var isUrl = !int.TryParse(_data.newImage, out code);
                if (isUrl)
                {
                    ResourceManager.Instance.RetrieveUIMaterial(_data.newImage, _cachedView.AskImage);
                }
                else
                {
                    _cachedView.AskSprite.spriteName = CommonTools.GetUserIcon(code);
                }

                _cachedView.AskImage.gameObject.SetActive(isUrl);
                _cachedView.AskSprite.gameObject.SetActive(!isUrl);
            }
        }

        /// <summary>
        /// 判断是否 已赞
        /// </summary>
        public void IsPoint()
        {
            // The liked and not-liked button sets at the top and bottom are driven by the same
            // flag, so exactly one of each pair is visible.
            _cachedView.LikeButton.gameObject.SetActive(_data.ispoint);
            _cachedView.BottomLike.gameObject.SetActive(_data.ispoint);
            _cachedView.UnlikeButton.gameObject.SetActive(!_data.ispoint);
            _cachedView.BottomUnLike.gameObject.SetActive(!_data.ispoint);

            _cachedView.LikeNum.text = _data.likeNum.ToString();
            _cachedView.BottomLikeNum.text = _data.ispoint ? "已赞" : "点赞";
        }

        /// <summary>
        /// 添加慧豆
        /// </summary>
        public void OnClickSelece0()
        {
            // Choosing 0 needs no balance check. For each amount the select widget is hidden and
            // the coin widget is shown for the chosen amount, and the reverse for all others.
            costNum = 0;
            _cachedView.select0.gameObject.SetActive(false);
            _cachedView.coin0.gameObject.SetActive(true);

            _cachedView.select5.gameObject.SetActive(true);
            _cachedView.coin5.gameObject.SetActive(false);
            _cachedView.select10.gameObject.SetActive(true);
            _cachedView.coin10.gameObject.SetActive(false);
            _cachedView.select20.gameObject.SetActive(true);
            _cachedView.coin20.gameObject.SetActive(false);
        }

        public void OnClickSelece5()
        {
            // The click is ignored when the balance snapshot is below 5, and the previous choice
            // stays in place; the 10 and 20 handlers apply the same rule with their own amounts.
            if (myCoin >= 5)
            {
                costNum = 5;
                _cachedView.select0.gameObject.SetActive(true);
                _cachedView.coin0.gameObject.SetActive(false);

                _cachedView.select5.gameObject.SetActive(false);
                _cachedView.coin5.gameObject.SetActive(true);
                _cachedView.select10.gameObject.SetActive(true);
                _cachedView.coin10.gameObject.SetActive(false);
                _cachedView.select20.gameObject.SetActive(true);
                _cachedView.coin20.gameObject.SetActive(false);
            }
        }

        public void OnClickSelece10()
        {
            if (myCoin >= 10)
            {
                costNum = 10;
                _cachedView.select0.gameObject.SetActive(true);
                _cachedView.coin0.gameObject.SetActive(false);

                _cachedView.select5.gameObject.SetActive(true);
                _cachedView.coin5.gameObject.SetActive(false);
                _cachedView.select10.gameObject.SetActive(false);
                _cachedView.coin10.gameObject.SetActive(true);
                _cachedView.select20.gameObject.SetActive(true);
                _cachedView.coin20.gameObject.SetActive(false);
            }
        }

        public void OnClickSelece20()
        {
            if (myCoin >= 20)
            {
                costNum = 20;
                _cachedView.select0.gameObject.SetActive(true);
                _cachedView.coin0.gameObject.SetActive(false);

                _cachedView.select5.gameObject.SetActive(true);
                _cachedView.coin5.gameObject.SetActive(false);
                _cachedView.select10.gameObject.SetActive(true);
                _cachedView.coin10.gameObject.SetActive(false);
                _cachedView.select20.gameObject.SetActive(false);
                _cachedView.coin20.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 判断慧豆按钮置灰
        /// </summary>
        public void IsCoin()
        {
            // Greys out and disables each option the snapshot balance cannot pay for; with a
            // balance of 12, the 5 and 10 options stay active and 20 is greyed.
            if (myCoin >= 5)
            {
                _cachedView.select5.color = UIConstDefine.WhiteColor;
                _cachedView.select5.gameObject.GetComponent<UIButton>().enabled = true;
            }
            else
            {
                _cachedView.select5.color = UIConstDefine.GreyGroundColor;
                _cachedView.select5.gameObject.GetComponent<UIButton>().enabled = false;
            }

            if (myCoin >= 10)
            {
                _cachedView.select10.color = UIConstDefine.WhiteColor;
                _cachedView.select10.gameObject.GetComponent<UIButton>().enabled = true;
            }
            else
            {
                _cachedView.select10.color = UIConstDefine.GreyGroundColor;
                _cachedView.select10.gameObject.GetComponent<UIButton>().enabled = false;
            }

            if (myCoin >= 20)
            {
                _cachedView.select20.color = UIConstDefine.WhiteColor;
                _cachedView.select20.gameObject.GetComponent<UIButton>().enabled = true;
            }
            else
            {
                _cachedView.select20.color = UIConstDefine.GreyGroundColor;
                _cachedView.select20.gameObject.GetComponent<UIButton>().enabled = false;
            }
        }

        /// <summary>
        /// Marks the shared question as finished. It then updates the already built answer rows in
        /// place by index, which relies on the pool still holding rows in the same order as the
        /// answer list for qid.
        /// </summary>
        public void UpdateAcceptAnswerSuccess(int qid, int aid)
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }
            MarketManager.Instance.Interlocution.isFinish = true;

            var answerList = AppManager.Instance.CommentData.GetAnswerList(qid);

            for (var i = 0; i < answerList.Count; i++)
            {
                var item = _answerItemPool.GetItem(i);
                item.AcceptAnswer(aid);
                item.QIsFinish = true;
            }
        }


        /// <summary>
        /// 更新问题的回答数
        /// </summary>
        /// <param name="qid">Qid.</param>
        /// <param name="answerNum">Answer num.</param>
        public void UpdateAnswerSuccess(int qid, int answerNum)
        {
            // Applies only to the question currently shown. It updates the label and
            // _data.answerNum so the next rebuild uses the new count.
            if (!_isInit || !_isOpen)
            {
                return;
            }
            if (_data == null)
            {
                return;
            }
            if (_data.qid == qid)
            {
                _cachedView.answerNum.text = answerNum + "条回答";
                _data.answerNum = answerNum;
            }
        }

        /// <summary>
        /// 查看更多回答
        /// </summary>
        public void OnClickMoreAnswer()
        {
            // Requests the next batch of answers for the current question; _data must be set.
            AppManager.Instance.CommentData.SendGetMoreInterlocutionArticle(_data.qid, null);
        }

        /// <summary>
        /// 更新加慧豆
        /// </summary>
        /// <param name="changecoin"></param>
        public void UpdateAddCoinSuccess(int changecoin)
        {
            // Acts only when the confirmed question is the one recorded in AddCoinId by
            // OnSureAddCoinClick. The displayed price becomes _data.price + changecoin (10 + 5
            // shows 15), but _data.price itself is not changed.
            if (!_isInit || !_isOpen)
            {
                return;
            }
            if (_data.qid != AppManager.Instance.UserData.AddCoinId)
            {
                return;
            }
            int price = _data.price + changecoin;
            _cachedView.askContent.text = "[00000000]周" + price
                                          + "[4f4f4fff]" + _data.content;
            _cachedView.askPrice.text = price.ToString();
        }

        /// <summary>
        /// Refreshes the like widgets only when both type and id match the shown question.
        /// </summary>
        public void OnQuestionLikeUpdate(EContentType type, int id)
        {
            if (_data != null && _data.type == type && _data.qid == id)
            {
                IsPoint();
            }
        }

        /// <summary>
        /// Refreshes the like state of each pooled answer row that matches type and answer id,
        /// provided the event's question id is the one shown.
        /// </summary>
        public void OnAnswerLikeUpdate(EContentType type, int qid, int aid)
        {
            foreach (var item in _answerItemPool.ItemList)
            {
                if (item != null && item.Data != null && _data != null && _data.qid == qid && item.Data.type == type &&
                    item.Data.aid == aid)
                {
                    item.IsPoint();
                }
            }
        }

        /// <summary>
        /// 点赞/取消点赞
        /// </summary>
        public void OnLikeClickHandler()
        {
            // Sends a like request (true); the unlike handler below sends false. The buttons
            // themselves only change when IsPoint runs, for example from OnQuestionLikeUpdate.
            if (_data != null)
            {
                AppManager.Instance.CommentData.SendCancelOrPointPraise(_data.type, _data.qid, true);
            }
        }

        public void OnUnLikeClickHandler()
        {
            if (_data != null)
            {
                AppManager.Instance.CommentData.SendCancelOrPointPraise(_data.type, _data.qid, false);
            }
        }

        /// <summary>
        /// 慧答按钮
        /// </summary>
        public void OnWriteAnswerClickHandler()
        {
            // Sets the shared write mode to Answer before opening the answer editor.
            if (!_isInit || !_isOpen)
            {
                return;
            }
            MarketManager.Instance.WriteType = WriteQuestionOrAnswer.Answer;
            GUIFrontUIManager.Instance.OpenUI<UICtrlAddAnswerPanel>();
        }


        /// <summary>
        /// 慧采纳按钮确认
        /// </summary>
        public void OnSendAcceptHandler()
        {
            // Takes both ids from MarketManager.Instance.AnswerInfo rather than _data, so that
            // field has to be set before the confirm tip fires.
            if (!_isInit || !_isOpen)
            {
                return;
            }
            AppManager.Instance.UserData.SendAcceptAnswerHandler(MarketManager.Instance.AnswerInfo.qid
                , MarketManager.Instance.AnswerInfo.aid);
        }


        #region 刷新

        /// <summary>
        /// Pull-to-refresh re-requests the article and the 10 newest comments. StopLoad is the
        /// comment request's callback and ends the refresh state on the scroll view.
        /// </summary>
        public void DragRefresh()
        {
            if (!_isInit || !_isOpen || _data == null)
            {
                return;
            }

            AppManager.Instance.CommentData.SendGetInterlocutionArticle(_data.qid, null);
            AppManager.Instance.CommentData.SendGetNewCommentList(_data.type, _data.qid,
                10, StopLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_qwinterlocution");
        }

        public void StopLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }

        /// <summary>
        /// Load-more requests the next 10 comments. StopGetMoreLoad ends the gesture and checks
        /// again whether more pages exist.
        /// </summary>
        public void OnMoreHandler()
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }

            AppManager.Instance.CommentData.SendGetCommentList(_data.type, _data.qid,
                10, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }

        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasCommentMore();
        }

        #endregion

        /// <summary>
        /// 点击头像
        /// </summary>
        public void OnClickUserHandler()
        {
            // Closes both "more" menus before opening the asker's profile.
            if (_data != null)
            {
                _cachedView.otherusermore.gameObject.SetActive(false);
                _cachedView.mymore.gameObject.SetActive(false);
                UserManager.Instance.OpenOhterUserInfoPanel(_data.userid);
            }
        }

        /// <summary>
        /// 打开@的人的个人详情
        /// </summary>
        public void OnOpenContentUrlUser()
        {
            // Finds the link under the last touch point in the question text; the link value is
            // expected to be a user id, and anything that does not parse as an integer is ignored.
            if (_cachedView.askContent != null)
            {
                var url = _cachedView.askContent.GetUrlAtPosition(UICamera.lastHit.point);

                if (!string.IsNullOrEmpty(url))
                {
                    int userId;
                    bool parseSucceed = int.TryParse(url, out userId);
                    if (parseSucceed)
                    {
                        UserManager.Instance.OpenOhterUserInfoPanel(userId);
                    }
                }
            }
        }

        /// <summary>
        /// 点击右上角的更多
        /// </summary>
        public void OnClickMoreHandler()
        {
            // The owner gets the owner menu with the add-coin button state refreshed; anyone else
            // gets the other-user menu.
            if (_data == null)
            {
                return;
            }
            if (_data.myself)
            {
                _cachedView.mymore.gameObject.SetActive(true);
                _cachedView.otherusermore.gameObject.SetActive(false);
                HideAddCoinButton();
            }
            else
            {
                _cachedView.mymore.gameObject.SetActive(false);
                _cachedView.otherusermore.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 点击删除
        /// </summary>
        public void OnClickDeleteHandler()
        {
            // Only shows the confirmation tip; the delete request is sent from
            // OnSureDeleteClickHandler.
            if (!_isInit || !_isOpen)
            {
                return;
            }
            if (_data == null)
            {
                return;
            }
            _cachedView.mymore.gameObject.SetActive(false);
            _cachedView.otherusermore.gameObject.SetActive(false);
            _cachedView.deleteTip.gameObject.SetActive(true);
        }

        /// <summary>
        /// 确认删除
        /// </summary>
        public void OnSureDeleteClickHandler()
        {
            // Sends the delete request; the page closes only when the DeleteQuestionSuccess event
            // arrives.
            _cachedView.mymore.gameObject.SetActive(false);
            _cachedView.otherusermore.gameObject.SetActive(false);
            _cachedView.deleteTip.gameObject.SetActive(false);
            AppManager.Instance.MarketData.SendDeleteQuestionRequest(_data.qid, null);
        }

        /// <summary>
        /// 删除成功
        /// </summary>
        public void DeleteQuestionSuccess()
        {
            // Closes the page through the front UI manager, which in turn calls Close and clears
            // the view.
            if (!_isInit || !_isOpen)
            {
                return;
            }
            GUIFrontUIManager.Instance.CloseUI(this);
        }

        /// <summary>
        /// 点击加慧豆
        /// </summary>
        public void OnClickAddCoinHandler()
        {
            // Opening the dialog takes the balance snapshot, resets the choice to 0 and greys out
            // unaffordable options, in that order, because both later steps read myCoin.
            _cachedView.mymore.gameObject.SetActive(false);
            _cachedView.otherusermore.gameObject.SetActive(false);
            _cachedView.deleteTip.gameObject.SetActive(false);
            _cachedView.addCoin.gameObject.SetActive(true);
            myCoin = AppManager.Instance.UserData.CoinNum;
            _cachedView.coinNum.text = AppManager.Instance.UserData.CoinNum.ToString();
            OnClickSelece0();
            IsCoin();
        }

        /// <summary>
        /// 确认添加慧豆
        /// </summary>
        public void OnSureAddCoinClick()
        {
            // AddCoinId is stored so that UpdateAddCoinSuccess applies only to this question's
            // reply; the request is sent even when the chosen amount is 0.
            _cachedView.addCoin.gameObject.SetActive(false);
            AppManager.Instance.MarketData.SendAddCoinRequest(_data.qid, costNum, null);
            AppManager.Instance.UserData.AddCoinId = _data.qid;
        }

        public void HideAddCoinButton()
        {
            // Adding coins is disabled when the balance is below 5, the smallest paid option, or
            // when the question is already finished.
            if (AppManager.Instance.UserData.CoinNum < 5 || _data.isFinish)
            {
                _cachedView.addCoinButton.enabled = false;
                if (_cachedView.addCoinButton.gameObject.GetComponent<UISprite>() != null)
                {
                    _cachedView.addCoinButton.gameObject.GetComponent<UISprite>().color =
                        UIConstDefine.GreyGroundColor;
                }
            }
            else
            {
                _cachedView.addCoinButton.enabled = true;
                if (_cachedView.addCoinButton.gameObject.GetComponent<UISprite>() != null)
                {
                    _cachedView.addCoinButton.gameObject.GetComponent<UISprite>().color = UIConstDefine.WhiteColor;
                }
            }
        }

        /// <summary>
        /// 点击取消
        /// </summary>
        public void OnClickCancleHandler()
        {
            // Closes every overlay: both menus, the delete tip and the add-coin dialog.
            _cachedView.mymore.gameObject.SetActive(false);
            _cachedView.otherusermore.gameObject.SetActive(false);
            _cachedView.deleteTip.gameObject.SetActive(false);
            _cachedView.addCoin.gameObject.SetActive(false);
        }

        public void OnShareClick()
        {
            if (_data != null)
            {
                ShareManager.Instance.ShareInterlocution(_data);
            }
        }

        /// <summary>
        /// Clears the shared question before returning, so the next Open without a newly chosen
        /// question goes through the id-based request in RefreshPanel.
        /// </summary>
        public override void OnReturnEvent()
        {
            MarketManager.Instance.Interlocution = null;
            base.OnReturnEvent();
        }


        /// <summary>
        /// Resets text and collapses the dividers to -80, which is the height of an empty section
        /// given the 80 base used in the height sums. It also hides all three pools.
        /// </summary>
        public void Clear()
        {
            _answerItemPool.SetActive(false);
            _cachedView.askPrice.text = "0";
            _cachedView.askContent.text = string.Empty;
            _cachedView.askTime.text = string.Empty;
            _cachedView.answerNum.text = string.Empty;
            _cachedView.AnswerMore.gameObject.SetActive(false);
            _cachedView.AnswerLine.transform.localPosition = new Vector3(0, -80, 0);
            _cachedView.CommentLine.transform.localPosition = new Vector3(0, -80, 0);
            _answerItemPool.SetActive(false);
            _askCommentPool.SetActive(false);
            _answerCommentPool.SetActive(false);
        }

        public void OnCommentClickHandler()
        {
            // Viewers who are not logged in get the common unlogin message instead of the comment
            // panel.
            if (!AppManager.Instance.UserData.IsLogin)
            {
                UITipsManager.Instance.HandlerCommonMsg(EResult.Unlogin);
            }
            else
            {
                CommentManager.Instance.ChangeCommentPanel(_data.type, _data.qid, false);
            }
        }

        #region 安卓

        public override void SwipeLeftEvent()
        {
            // A left swipe and the Android back key both act as a return, but only while the page
            // is open.
            if (_isOpen)
            {
                OnReturnEvent();
            }
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        #endregion
    }
}
