/*
 * Drives an announcement screen made of three parts: a horizontal strip of tag buttons built from
 * the notice config, a drop-down grid that mirrors those tags, and a vertically scrolling article
 * list for the selected tag. Selecting a tag asks InformationData for fresh articles and redraws
 * from its cached list. Pull-to-refresh and drag-to-load-more use the same store, with callbacks
 * that end the scroll view's loading state. The list keeps at most 15 row objects. Every Update it
 * moves rows that leave the view to the opposite end and rebinds them to neighbouring articles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace E
{
    [UICtrlBase]
    public class UICtrlInfomationIndexPanel : E.UICtrlViewRelateBase<UIViewInformationIndexPanel>
    {
        UIItemPool<UICtrlInformationListItem> _announcementItemPool = new UIItemPool<UICtrlInformationListItem>();
        /// <summary>
        /// Rows in on-screen order, top first; MoveUp and MoveDown rotate this list so index 0
        /// stays the topmost row.
        /// </summary>
        private List<UICtrlInformationListItem> itemList = new List<UICtrlInformationListItem>();
        /// <summary>
        /// Tag id to its strip button, used to move the selection highlight.
        /// </summary>
        private Dictionary<int, UICtrlItemInformationListButton> _tagBtDic = new Dictionary<int, UICtrlItemInformationListButton>();

        private static UICtrlInfomationIndexPanel _instance;

        public int Distance;
        public List<int> idlist = new List<int>();
        private float length;
        /// <summary>
        /// Article count of the last rebuild; UpdateHasMore allows loading more only when it is at
        /// least 15.
        /// </summary>
        private int count;
        /// <summary>
        /// -1 means no tag has been selected yet.
        /// </summary>
        private int _curTag = -1;
        /// <summary>
        /// Strip position saved when the drop-down opens and restored when it closes.
        /// </summary>
        private Vector3 upScrollposition;
        /// <summary>
        /// Articles of the current tag as last read from InformationData; rows hold entries of it,
        /// found again with IndexOf.
        /// </summary>
        private List<EArticleItem> itemsInfo;
        /// <summary>
        /// 屏幕中间的坐标
        /// </summary>
        private float beginPos;

        public UICtrlInfomationIndexPanel()
            : base()
        {
        }

        public static UICtrlInfomationIndexPanel Instance
        {
            get
            {
                // Fetched from GUIManager on first use and cached after that.
                if (_instance == null)
                {
                    _instance = GUIManager.Instance.GetUI<UICtrlInfomationIndexPanel>();
                }
                return _instance;
            }
        }
        public override void Awake()
        {
            base.Awake();
            AddListener("OnUpdateInformationArticleList",OnUpdateInformationArticleList);
            AddListener("OnUpdateNewInformationArticleList", OnUpdateNewInformationArticleList);
            AddListener("OnUpdateInitConfig", OnUpdateInitConfig);
        }
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            beginPos = 0;
            _cachedView.uictrl = this;
            // The scroll view calls back into this panel for pull-down refresh and pull-up
            // load-more.
            _cachedView.ScrollView.RefreshAction = DragRefresh;
            _cachedView.ScrollView.GetMoreAction = OnAnnouncemetMoreHandler;
            OnUpdateInitConfig();
            return true;
        }

        private void OnUpdateInitConfig()
        {
            if (!_isInit)
            {
                return;
            }
            // Old buttons are destroyed first so that a config update leaves no stale ones.
            foreach (UICtrlItemInformationListButton btn in _tagBtDic.Values)
            {
                btn.Destroy();
            }
            _tagBtDic.Clear();
            Vector3 pos = Vector3.zero;
            List<NoticeConfig> list = AppConfig.Instance.AllNoticeConfig;
            
            //过滤show为0的
            List<NoticeConfig> temp = new List<NoticeConfig>();
            foreach (var v in list)
            {
                if (v.show)
                {
                    temp.Add(v);
                }
            }
            //排序
            temp.Sort((NoticeConfig o1, NoticeConfig o2) => { return o1.order.CompareTo(o2.order); });

            foreach (NoticeConfig data in temp)
            {
                UICtrlItemInformationListButton item = new UICtrlItemInformationListButton();
                item.uictrl = this;
                item.Init(_cachedView.ItemRoot, pos);
                item.Tag = data.id;
                idlist.Add(data.id);
                _tagBtDic.Add(data.id, item);
                // Buttons run left to right, each 30 units past the previous label's width; e.g.
                // widths 60 and 80 put the third button at x = 200.
                pos = new Vector3(pos.x += (item.LabelWidth + 30), 0);
            }
            if (temp.Count > 0)
            {
                // Selecting the first tag by order also starts its article request.
                OnMainTagClick(temp[0].id);
            }
            //刷新所有tag标签
            OnUpdateMoreGonggaoTitle();
        }

        //公告置顶键排列方式
        public void OnUpdateMoreGonggaoTitle()
        {
            // Lays out one drop-down cell per strip button, three per row, 255 apart across and
            // 110 down from (-255, 480); e.g. child 4 lands at (0, 370).
            for (int i = 0; i < _cachedView.ItemRoot.childCount; i++)
            {
                UICtrlItemMoreGonggaoTitle item = new UICtrlItemMoreGonggaoTitle();
                Vector3 initpos = new Vector3(-355 + 100, 460 + 20, 0);
                Vector3 pos;
                int a = i / 3;
                int b = i % 3;
                pos = initpos + Vector3.right * (b * 255) + Vector3.down * (a * 110);
                item.Init(_cachedView.MoreItem, pos);
            }
        }
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            // Same scroll position and clip offset as Open and OnMainTagClick, so the list comes
            // back at its top.
            _cachedView.ScrollView.transform.localPosition = new Vector3(0, -275, 0);
            _cachedView.ScrollView.transform.GetComponent<UIPanel>().clipOffset = new Vector2(0, 12);
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            _cachedView.ScrollView.transform.localPosition = new Vector3(0, -275, 0);
            _cachedView.ScrollView.transform.GetComponent<UIPanel>().clipOffset = new Vector2(0, 12);
            OnUpdateInitConfig();
            // Draws the cached articles at once and then requests new ones; StopRefreshLoad itself
            // only ends the loading state.
            OnUpdateInformationArticleList();
            OnRefreshHandler();
            _cachedView.ScrollView.ResetPosition();
            return true;
        }
        public override void Update()
        {
            base.Update();
            if (!_isInit)
            {
                return;
            }
            OnMoveUpdate();
        }

        public void OnMoveUpdate()
        {
            // Needs two rows, because the checks below read itemList[0] and itemList[1].
            if (itemList.Count < 2)
                return;
            // Above 0 means the top row has scrolled more than 400 units past the top edge, so it
            // moves to the bottom. E.g. scroll y 1000, beginPos 0 and row y -500 give 100, so
            // MoveDown runs.
            float dis = _cachedView.ScrollView.transform.localPosition.y - beginPos + itemList[0].UITrans.localPosition.y - 400;
            if (dis > 0)
            {
                MoveDown();
            }
            // When the second row comes within 400 of the top, the bottom row moves above the
            // first to fill the gap.
            dis = _cachedView.ScrollView.transform.localPosition.y - beginPos + itemList[1].UITrans.localPosition.y;
            if (dis < 400)
            {
                MoveUp();
            }
        }

        private void MoveUp()
        {
            if (itemsInfo.Count == 0 || !InformationManager.Instance.IsOpen || itemList.Count == 0)
                return;
            UICtrlInformationListItem Up = itemList[itemList.Count - 1];
            UICtrlInformationListItem Down = itemList[0];
            // Stops at the first article, and also when the top row's data is no longer in
            // itemsInfo, where IndexOf gives -1.
            if (itemsInfo.IndexOf(Down.Data) <= 0)
                return;
            // Rows are 190 apart, the same spacing used when they are created.
            Up.UITrans.localPosition = new Vector3(0, Down.UITrans.localPosition.y + 190);
            itemList.Remove(Up);
            itemList.Insert(0, Up);
            Up.Data = itemsInfo[itemsInfo.IndexOf(Down.Data) - 1];
            // Makes the scroll view recompute its bounds after the row has moved.
            _cachedView.ScrollView.mCalculatedBounds = false;
        }

        private void MoveDown()
        {
            if (itemsInfo.Count == 0)
                return;
            UICtrlInformationListItem Up = itemList[0];
            UICtrlInformationListItem Down = itemList[itemList.Count - 1];
            // Stops once the bottom row already shows the last article.
            if (itemsInfo.IndexOf(Down.Data) == itemsInfo.Count - 1)
            {
                return;
            }
            Up.UITrans.localPosition = new Vector3(0, Down.UITrans.localPosition.y - 190);
            itemList.Remove(Up);
            itemList.Add(Up);
            Up.Data = itemsInfo[itemsInfo.IndexOf(Down.Data) + 1];
            _cachedView.ScrollView.mCalculatedBounds = false;
        }

        public void OnMainTagClick(int tag)
        {
            _cachedView.ScrollView.transform.localPosition = new Vector3(0, -275, 0);
            _cachedView.ScrollView.transform.GetComponent<UIPanel>().clipOffset = new Vector2(0, 12);
            _cachedView.ScrollView.ResetPosition();
            // Records the tag selection as statistics event 32.
            StatisticsManager.Instance.SendStatiticsData(32, tag, 0);

            // Both the old and the new tag must be keys of _tagBtDic, which holds only the tags
            // built by OnUpdateInitConfig; any other id throws.
            if (_curTag != -1)
            {
                _tagBtDic[_curTag].IsSelect = false;
            }
            _curTag = tag;
            _tagBtDic[tag].IsSelect = true;

            OnRefreshHandler();
            OnUpdateInformationArticleList();
        }

        public void OnResetPosition()
        {
            if (!_isInit)
            {
                return;
            }
            _cachedView.ScrollView.ResetPosition();
        }

        //点击置顶标签刷新列表
        private void OnUpdateNewInformationArticleList()
        {
            if (!_isInit)
            {
                return;
            }
            OnUpdateInformationArticleList();
            // Re-enables load-more on the scroll view once a fresh list has arrived.
            _cachedView.ScrollView.isCanGetMore = true; 
        }

        private void OnUpdateInformationArticleList()
        {
            if (!_isInit)
            {
                return;
            }
            // Hidden here and shown again only when a new row is created while there are more than
            // six articles.
            _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(false);

            //公告列表
            itemsInfo = AppManager.Instance.InformationData.GetArticleItemList(_curTag, EInformationType.Announcement);
            count = itemsInfo.Count;

            // Every row is hidden first; rows not refilled below stay hidden, for instance when
            // the tag has fewer articles.
            for (int i = 0; i < itemList.Count; ++i)
            {
                itemList[i].Visible = false;
            }

            int startIndex = 0;
            // Keeps the window where it was: the start is the index of the article the top row
            // shows, the last match if ids repeat, or 0 if it is gone.
            if (itemList.Count > 0 && itemList[0].Data != null)
            {
                for (int i = 0; i < itemsInfo.Count; ++i)
                {
                    if (itemsInfo[i].Id == itemList[0].Data.Id)
                    {
                        startIndex = i;
                    }
                }
            }

            // Fills at most 15 rows from startIndex. Existing rows are rebound where they stand,
            // and extra rows are created at y = index * -190, so article 3 goes to -570.
            for (int i = 0; startIndex < itemsInfo.Count && i < 15; ++i, ++startIndex)
            {
                if (i < itemList.Count)
                {
                    UICtrlInformationListItem item = itemList[i];
                    item.Data = itemsInfo[startIndex];
                    item.Visible = true;
                }
                else
                {
                    UICtrlInformationListItem item = new UICtrlInformationListItem();
                    item = _announcementItemPool.GetItem(startIndex, _cachedView.AnnouncementRoot, new Vector3(0, startIndex * -190));
                    EArticleItem data = itemsInfo[startIndex];
                    item.Data = data;
                    itemList.Add(item);

                    if (itemsInfo.Count > 6 && (!_cachedView.ScrollView.DragToRefresh.gameObject.activeSelf))
                    {
                        _cachedView.ScrollView.DragToRefresh.gameObject.SetActive(true);
                    }
                }
            }
            UpdateHasMore();
        }

        private void UpdateHasMore()
        {
            // More can be loaded only when the store reports more for this tag and at least 15
            // articles are held; otherwise the footer shows that nothing more exists.
            if (AppManager.Instance.InformationData.GetHasMore(_curTag) && count >= 15)
            {
                _cachedView.ScrollView.CanDragToGetMore = true;
            }
            else
            {
                _cachedView.ScrollView.CanDragToGetMore = false;
                _cachedView.ScrollView.DragToRefresh.NoMoreToGet();
            }
        }

        public void OnAnnouncemetMoreHandler()
        {
            // StopGetMoreLoad runs when the request finishes and checks again whether more is
            // available.
            AppManager.Instance.InformationData.GetMoreArticleItemList(_curTag, EInformationType.Announcement, StopGetMoreLoad);
            _cachedView.ScrollView.DragToRefresh.DragToGetMore();
        }
        public void OnRefreshHandler()
        {
            // Same request as DragRefresh; only the footer animation differs.
            AppManager.Instance.InformationData.GetNewArticlesList(_curTag, EInformationType.Announcement, StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.NormalRefresh("_information");
        }
        public void DragRefresh()
        {
            AppManager.Instance.InformationData.GetNewArticlesList(_curTag, EInformationType.Announcement, StopRefreshLoad);
            _cachedView.ScrollView.DragToRefresh.DragToRefresh("_information");
        }
        public void StopRefreshLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvRefreshData();
        }
        public void StopGetMoreLoad()
        {
            _cachedView.ScrollView.CallBackAfterRecvGetMoreData();
            UpdateHasMore();
        }

        //打开或关闭标签列表
        public void OnMoreitemClickhandler()
        {
            if (!_isInit)
            {
                return;
            }
            _cachedView.Refresh.gameObject.SetActive(false);
            if (_cachedView.Morepanel.gameObject.activeSelf == false)
            {
                // Saves the strip position so closing can spring back to it; the strip is faded
                // out rather than deactivated.
                upScrollposition = _cachedView.ItemRoot.localPosition;
                SpringPanel.Begin(_cachedView.ItemRoot.gameObject, new Vector3(-360, -126, 0), 10000);
                _cachedView.Morepanel.gameObject.SetActive(true);
                _cachedView.ItemRoot.GetComponent<UIPanel>().alpha = 0;
                // The arrow flips 180 degrees on each toggle, so its direction follows the panel
                // state.
                _cachedView.DownSign.transform.Rotate(Vector3.right * 180);
            }
            else
            {
                SpringPanel.Begin(_cachedView.ItemRoot.gameObject, upScrollposition, 1000);
                _cachedView.Morepanel.gameObject.SetActive(false);
                _cachedView.ItemRoot.GetComponent<UIPanel>().alpha = 1;
                _cachedView.DownSign.transform.Rotate(Vector3.right * 180);
            }
            // Copies each strip button into the drop-down cell of the same index: text, id, index,
            // and the highlight colour when the strip label is red. Each strip child needs its
            // label as child 1, and MoreItem needs at least as many children.
            for (int i = 0; i < _cachedView.ItemRoot.childCount; i++)
            {
                //如果是标红的情况
                if ((_cachedView.ItemRoot.GetChild(i).GetChild(1).GetComponent<UILabel>().color) == UIConstDefine.RedLabelColor)
                {
                    _cachedView.MoreItem.GetChild(i).GetChild(0).GetComponent<UILabel>().color = UIConstDefine.NowButtonLabel;
                }
                else
                {
                    _cachedView.MoreItem.GetChild(i).GetChild(0).GetComponent<UILabel>().color = UIConstDefine.DownButtonLabel;
                }
                _cachedView.MoreItem.GetChild(i).GetChild(0).GetComponent<UILabel>().text = _cachedView.ItemRoot.GetChild(i).GetChild(1).GetComponent<UILabel>().text;
                //标签id
                _cachedView.MoreItem.GetChild(i).GetComponent<UIViewMoreGonggaoTitle>().id = _cachedView.ItemRoot.GetChild(i).GetComponent<UIViewItemInformationListButton>().id;
                _cachedView.MoreItem.GetChild(i).gameObject.SetActive(true);  
                _cachedView.MoreItem.GetChild(i).GetComponent<UIViewMoreGonggaoTitle>().moveTag = i;
            }

            //隐藏更多标签上多余的标签
            for (int i = 0; i < _cachedView.MoreItem.childCount; i++)
            {
                if (i >= _cachedView.ItemRoot.childCount)
                {
                    _cachedView.MoreItem.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        //移动滚动栏
        public void ScrollMove(int tag){
            // Counts tag labels longer than two characters, each of which adds 30 units to the end
            // offset; length is reset to 0 at the end.
            for (int i = 0; i < _cachedView.ItemRoot.childCount; i++)
            {
                if (_cachedView.ItemRoot.GetChild(i).GetChild(1).GetComponent<UILabel>().text.Length > 2)
                {
                    length++;
                }
            }
            // tag is used as a child index here; the first six tags keep the strip at its start
            // position.
            if (tag <= 5)
            {
                SpringPanel.Begin(_cachedView.ItemRoot.gameObject, new Vector3(-360, -126, 0), 10000);
            }
            if (tag > 5 && tag < _cachedView.ItemRoot.childCount - 6)
            {
                int a = 0;
                for (int i = 0; i < tag; i++)
                {
                    if (_cachedView.ItemRoot.GetChild(i).GetChild(1).GetComponent<UILabel>().text.Length > 2)
                    {
                        a += 1;
                    }
                }
                // Shifts left 105 per tag past the fourth, plus 30 per long label before it; e.g.
                // tag 8 with two long labels gives 4*105 + 60 = 480.
                int b = (tag - 4) * 105 + a * 30;
                SpringPanel.Begin(_cachedView.ItemRoot.gameObject, _cachedView.ItemRoot.localPosition + Vector3.left * b, 100);
            }
            // Near the end the strip is pinned to its last position. With fewer than 12 tags this
            // branch can also run after the first one.
            if (tag > _cachedView.ItemRoot.childCount - 7)
            {
                // E.g. 10 tags with one long label give x = -360 - 4*105 - 30 = -810.
                float x = -360 + (_cachedView.ItemRoot.childCount - 6) * -105 + length * -30;
                SpringPanel.Begin(_cachedView.ItemRoot.gameObject, new Vector3(x, -126, 0), 100);
            }
            length = 0;
        }
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public void OnReturnHandler()
        {
            UICtrlSpecialTopicPanel.Instance.dragEffect = true;
            GUIFrontUIManager.Instance.CloseUI<UICtrlInfomationIndexPanel>(false);
        }

        public override void SwipeLeftEvent()
        {
            // The close here depends on MculatePosition instead of _isOpen.
            if (GUIManager.Instance.MculatePosition())
            {
                OnReturnHandler();
            }
        }

    }
}
