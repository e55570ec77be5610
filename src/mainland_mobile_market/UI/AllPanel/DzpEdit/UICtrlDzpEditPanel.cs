/*
 * Drives an edit panel where the user reorders, hides and shows market entries keyed by dzp id,
 * laying them out as pooled rows in a shown container (CanpinRoot) and a hidden container
 * (HideList). OnUpdateInitConfig is the central rebuild: it merges AllDzpConfigs entries flagged
 * market into list, builds or reconciles editlist, then positions and activates rows and toggles
 * their child objects. DzpInfoSort, DzpInfoHide and DzpInfoShow edit whichever list is active in
 * memory. They first clear listCanAdd and editListCanAddItem so the following rebuild keeps those
 * edits instead of reloading from config, and the rebuild sets both back to true.
 * OnIndexGoodsInfoChange then pushes market data to every row by id, and completing or going back
 * sends editlist over HTTP.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBase()]
    public class UICtrlDzpEditPanel : UICtrlViewRelateBase<UIViewDzpEditPanel>
    {
        private static UICtrlDzpEditPanel _instance;

        public UICtrlDzpEditPanel()
        {
        }

        public static UICtrlDzpEditPanel Instance
        {
            get
            {
                // Lazily resolves the panel through GUIManager and caches it; while GetUI returns
                // null, each access asks again.
                UICtrlDzpEditPanel ui = _instance == null ? (GUIManager.Instance.GetUI<UICtrlDzpEditPanel>()) : _instance;
                _instance = ui;
                return ui;
            }
        }

        /// <summary>
        /// Filled from each activity's bigphoto in OnUpdateActivityInfo, one slot per activity.
        /// </summary>
        private string[] maps = new string[0];

        public override void Awake()
        {
            base.Awake();
            AddListener("OnIndexGoodsInfoChange", OnIndexGoodsInfoChange);
            AddListener("OnUpdateActivityInfo", OnUpdateActivityInfo);
            AddListener("OnUpdateInitConfig", OnUpdateInitConfig);
            SetAnimInfoHomePageChildPageNew();
        }

        public override void Destroy()
        {
            RemoveListener("OnIndexGoodsInfoChange", OnIndexGoodsInfoChange);
        }

        /// <summary>
        /// Refreshes in a fixed order: activity info first, so UpdateTrans sees the current count,
        /// then the row layout, then the goods data for the rows just built, and finally the scroll
        /// position.
        /// </summary>
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            OnUpdateActivityInfo();
            OnUpdateInitConfig();
            OnIndexGoodsInfoChange();
            _cachedView.ScrollView.ResetPosition();
            return true;
        }

        /// <summary>
        /// Builds the rows once at init and moves the panel under the market manager's transform.
        /// </summary>
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            OnUpdateInitConfig();
            OnIndexGoodsInfoChange();
            // Reparenting happens after the rows are built, so it changes only where the whole
            // panel sits.
            _uiTrans.parent = MarketManager.Instance.UITrans;
            return true;
        }

        public override void Update()
        {
            base.Update();

            if (!_isInit || !_isOpen)
            {
                return;
            }
            // While the market UI is open, market info is requested again whenever more than 3
            // seconds have passed since the time recorded for MarketKeyIndex.
            if (GUIManager.Instance.GetUI<MarketManager>().IsOpen)
            {
                if (Time.realtimeSinceStartup - AppManager.Instance.MarketData.GetMsgTime(EMessage.MarketKeyIndex) > 3f)
                {
                    AppManager.Instance.MarketData.GetAllDzpMarketInfo();
                }
            }
        }

        private UIItemPool<UICtrlItemCangpin> _cpItemPool = new UIItemPool<UICtrlItemCangpin>();
        private UIItemPool<UICtrlItemCangpin> _cpHideItemPool = new UIItemPool<UICtrlItemCangpin>();
        /// <summary>
        /// Maps dzp id to the row shown for it, which lets OnIndexGoodsInfoChange update rows by id
        /// and keeps a second row from being made for the same id in one rebuild.
        /// </summary>
        private Dictionary<int, UICtrlItemCangpin> cpItemDic = new Dictionary<int, UICtrlItemCangpin>();
        private Dictionary<int, UICtrlItemCangpin> cpHideItemDic = new Dictionary<int, UICtrlItemCangpin>();
        /// <summary>
        /// Market-flagged configs, deduplicated by dzpId; this is the working list when no saved
        /// edit configs exist.
        /// </summary>
        List<DzpConfig> list = new List<DzpConfig>();
        /// <summary>
        /// Per-id order and show state that is sent to the server on completion; it is rebuilt from
        /// list or from saved edit configs.
        /// </summary>
        List<DzpEditInfo> editlist = new List<DzpEditInfo>();
        /// <summary>
        /// True when the last rebuild found no saved edit configs, so the edit actions operate on
        /// list instead of editlist.
        /// </summary>
        private bool dzpEditInfoNull;

        /// <summary>
        /// Once an edit action sets this, it is never cleared in this class, so every later rebuild
        /// skips the order sort and keeps list in merge or edited order.
        /// </summary>
        public bool listCanSort = false;
        public bool editListCanAddItem = true;
        public bool listCanAdd = true;

        public bool itemCanClick = true;

        /// <summary>
        /// Returns early before Init, so calls from Open or the edit actions before initialization
        /// do nothing.
        /// </summary>
        public void OnUpdateInitConfig()
        {
            if (!_isInit)
            {
                return;
            }
            // Clearing the dictionaries and deactivating every pooled item first means the rows
            // activated below are exactly the ones for this rebuild.
            cpItemDic.Clear();
            cpHideItemDic.Clear();
            _cpItemPool.SetActive(false);
            _cpHideItemPool.SetActive(false);

            List<DzpConfig> configs = AppConfig.Instance.AllDzpConfigs;
            List<DzpEditInfo> editconfigs = AppConfig.Instance.EditDzpConfigs;
            // When false (set by the edit actions), list is kept as edited instead of being
            // reloaded from configs.
            if (listCanAdd)
            {
                list.Clear();
                for (int i = 0; i < configs.Count; i++)
                {
                    // Only configs with market set are kept. A later config with an id already in
                    // list is copied onto the existing entry, so that id keeps the position of its
                    // first occurrence.
                    if (configs[i].market)
                    {
                        bool cando = true;
                        if (list.Count == 0)
                        {
                            list.Add(configs[i]);
                        }
                        else
                        {
                            for (int k = 0; k < list.Count; k++)
                            {
                                if (configs[i].dzpId == list[k].dzpId)
                                {
                                    list[k].Copy(configs[i]);
                                    cando = false;
                                    break;
                                }
                            }
                            if (cando)
                            {
                                list.Add(configs[i]);
                            }
                        }
                    }
                }
            }

            // Sorts ascending by order only until the first edit action sets listCanSort.
            if (!listCanSort)
            {
                list.Sort((DzpConfig o1, DzpConfig o2) => o1.order.CompareTo(o2.order)); //正序排列
            }

            // Reset here so the next rebuild that no edit action started reloads from configs.
            listCanAdd = true;
            // No saved edit configs: rows follow list directly and editlist is derived from it.
            if (editconfigs.Count == 0)
            {
                editlist.Clear();
                dzpEditInfoNull = true;
                Vector3 pos = Vector3.zero;
                // Hidden rows start at (-150, -50) inside HideList and shown rows at the origin of
                // CanpinRoot; each next row is 100 units lower, so the third shown row sits at y =
                // -200.
                Vector3 hidePos = new Vector3(-150, -50, 0);
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].show)
                    {
                        if (!cpItemDic.ContainsKey(list[i].dzpId))
                        {
                            UICtrlItemCangpin cpItem = _cpItemPool.GetItem(i, _cachedView.CanpinRoot, pos);
                            pos += Vector3.down * 100;
                            cpItemDic.Add(list[i].dzpId, cpItem);
                            cpItem.UITrans.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (!cpHideItemDic.ContainsKey(list[i].dzpId))
                        {
                            UICtrlItemCangpin cpItem = _cpHideItemPool.GetItem(i, _cachedView.HideList, hidePos);
                            hidePos += Vector3.down * 100;
                            cpHideItemDic.Add(list[i].dzpId, cpItem);
                            cpItem.UITrans.gameObject.SetActive(true);
                        }
                    }
                }

                // Builds editlist from list in list order with one entry per id. Because editlist
                // was cleared above, the first id always goes in directly and later duplicates are
                // skipped.
                for (int i = 0; i < list.Count; i++)
                {
                    bool cando = true;
                    DzpEditInfo info = new DzpEditInfo();
                    info.order = list[i].order;
                    info.dzpid = list[i].dzpId;
                    info.show = list[i].show;
                    if (editlist.Count == 0)
                    {
                        editlist.Add(info);
                    }
                    else
                    {
                        for (int j = 0; j < editlist.Count; j++)
                        {
                            if (info.dzpid == editlist[j].dzpid)
                            {
                                cando = false;
                                break;
                            }
                        }
                        if (cando)
                        {
                            editlist.Add(info);
                        }
                    }
                }
                // Moves the hidden container just below the shown rows: with 3 shown items it sits
                // at y = -300.
                _cachedView.HideList.localPosition = new Vector3(-208, -cpItemDic.Count * 100, 0);
            }
            else
            {
                dzpEditInfoNull = false;
                Vector3 pos = Vector3.zero;
                Vector3 hidePos = new Vector3(-150, -50, 0);

                // Saved edit configs replace editlist unless an edit action just changed it in
                // memory. Duplicate ids are copied onto the first entry, as in the list merge.
                if (editListCanAddItem)
                {
                    editlist.Clear();
                    for (int i = 0; i < editconfigs.Count; i++)
                    {
                        bool cando = true;
                        if (editlist.Count == 0)
                        {
                            editlist.Add(editconfigs[i]);
                        }
                        else
                        {
                            for (int k = 0; k < editlist.Count; k++)
                            {
                                if (editconfigs[i].dzpid == editlist[k].dzpid)
                                {
                                    editlist[k].Copy(editconfigs[i]);
                                    cando = false;
                                    break;
                                }
                            }
                            if (cando)
                            {
                                editlist.Add(editconfigs[i]);
                            }
                        }
                    }
                }

                editListCanAddItem = true;

                {
                    // Appends each list id missing from editlist, with its config order and show
                    // flag, so newly configured entries appear at the end.
                    for (int i = 0; i < list.Count; i++)
                    {
                        bool cando = true;
                        for (int j = 0; j < editlist.Count; j++)
                        {
                            if (list[i].dzpId == editlist[j].dzpid)
                            {
                                cando = false;
                                break;
                            }
                        }
                        if (cando)
                        {
                            DzpEditInfo info = new DzpEditInfo();
                            info.dzpid = list[i].dzpId;
                            info.order = list[i].order;
                            info.show = list[i].show;
                            editlist.Add(info);
                        }
                    }
                }
                {
                    // Drops editlist entries whose id is no longer in list; i-- rechecks the
                    // element that slides into slot i. Example: list ids {1,2,3} and saved {3,5}
                    // give {3,5,1,2} after the append and {3,1,2} after this pass.
                    for (int i = 0; i < editlist.Count; i++)
                    {
                        bool cando = true;
                        for (int j = 0; j < list.Count; j++)
                        {
                            if (editlist[i].dzpid == list[j].dzpId)
                            {
                                cando = false;
                                break;
                            }
                        }
                        if (cando)
                        {
                            editlist.Remove(editlist[i]);
                            i--;
                        }
                    }
                }

                // Rows follow editlist order here instead of list order, so saved or edited
                // ordering decides the layout.
                for (int i = 0; i < editlist.Count; i++)
                {
                    if (editlist[i].show)
                    {
                        if (!cpItemDic.ContainsKey(editlist[i].dzpid))
                        {
                            UICtrlItemCangpin cpItem = _cpItemPool.GetItem(i, _cachedView.CanpinRoot, pos);
                            pos += Vector3.down * 100;
                            cpItemDic.Add(editlist[i].dzpid, cpItem);
                            cpItem.UITrans.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (!cpHideItemDic.ContainsKey(editlist[i].dzpid))
                        {
                            UICtrlItemCangpin cpItem = _cpHideItemPool.GetItem(i, _cachedView.HideList, hidePos);
                            hidePos += Vector3.down * 100;
                            cpHideItemDic.Add(editlist[i].dzpid, cpItem);
                            cpItem.UITrans.gameObject.SetActive(true);
                        }
                    }
                }
                _cachedView.HideList.localPosition = new Vector3(-208, -cpItemDic.Count * 100, 0);
            }

            // Only children reactivated in this rebuild count, since every pooled item was
            // deactivated at the start.
            if (_cachedView.CanpinRoot.childCount > 0)
            {
                List<int> activeChildren = new List<int>();
                for (int i = 0; i < _cachedView.CanpinRoot.childCount; i++)
                {
                    if (_cachedView.CanpinRoot.GetChild(i).gameObject.activeSelf)
                    {
                        activeChildren.Add(i);
                    }
                }

                // On shown rows, child 1 (hide) is on and children 2 to 5 are off. Child 0 (sort)
                // is on for every row except the first active one; DzpInfoSort moves an entry to
                // the front, and that row is already there.
                for (int i = 0; i < activeChildren.Count; i++)
                {
                    //sort
                    if (i != 0)
                    {
                        _cachedView.CanpinRoot.GetChild(activeChildren[i]).GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        _cachedView.CanpinRoot.GetChild(activeChildren[0]).GetChild(0).gameObject.SetActive(false);
                    }
                    //hide
                    _cachedView.CanpinRoot.GetChild(activeChildren[i]).GetChild(1).gameObject.SetActive(true);
                    //show
                    _cachedView.CanpinRoot.GetChild(activeChildren[i]).GetChild(2).gameObject.SetActive(false);
                    //canget
                    _cachedView.CanpinRoot.GetChild(activeChildren[i]).GetChild(3).gameObject.SetActive(false);
                    //non
                    _cachedView.CanpinRoot.GetChild(activeChildren[i]).GetChild(4).gameObject.SetActive(false);
                    //line
                    _cachedView.CanpinRoot.GetChild(activeChildren[i]).GetChild(5).gameObject.SetActive(false);
                }
            }

            // The loop treats only HideList children from index 4 on as item rows and leaves the
            // first four untouched. Each such row shows only child 2 (show).
            if (_cachedView.HideList.childCount > 4)
            {
                for (int i = 4; i < _cachedView.HideList.childCount; i++)
                {
                    //sort
                    _cachedView.HideList.GetChild(i).GetChild(0).gameObject.SetActive(false);
                    //hide
                    _cachedView.HideList.GetChild(i).GetChild(1).gameObject.SetActive(false);
                    //show
                    _cachedView.HideList.GetChild(i).GetChild(2).gameObject.SetActive(true);
                    //canget
                    _cachedView.HideList.GetChild(i).GetChild(3).gameObject.SetActive(false);
                    //non
                    _cachedView.HideList.GetChild(i).GetChild(4).gameObject.SetActive(false);
                    //line
                    _cachedView.HideList.GetChild(i).GetChild(5).gameObject.SetActive(false);
                }
            }
            // Ends by repositioning for the activity count and requesting fresh market info for
            // the rebuilt rows.
            UpdateTrans();
            AppManager.Instance.MarketData.GetAllDzpMarketInfo();
        }

        private void UpdateTrans()
        {
            // With at least one activity the shown list starts lower, at y = 41 instead of y =
            // 115.
            if (AppManager.Instance.MarketData.ActivityInfo.Count > 0)
            {
                _cachedView.CanpinRoot.localPosition = new Vector3(-360, 41, 0);
            }
            else
            {
                _cachedView.CanpinRoot.localPosition = new Vector3(-360, 115, 0);
            }
        }

        public void OnUpdateActivityInfo()
        {
            if (!_isInit)
            {
                return;
            }
            // Reallocated on every call, so its length always matches the current activity count,
            // including zero.
            maps = new string[AppManager.Instance.MarketData.ActivityInfo.Count];
            for (int i = 0; i < AppManager.Instance.MarketData.ActivityInfo.Count; i++)
            {
                maps[i] = AppManager.Instance.MarketData.ActivityInfo[i].bigphoto;
            }
            UpdateTrans();
        }

        /// <summary>
        /// Moves the entry with this id to the front of the active list while keeping the order of
        /// the others, then rebuilds. The three flags make that rebuild keep this order rather than
        /// reload or re-sort.
        /// </summary>
        public void DzpInfoSort(int id)
        {
            editListCanAddItem = false;
            listCanSort = true;
            listCanAdd = false;
            // Which list to reorder depends on whether the last rebuild used saved edit configs.
            if (dzpEditInfoNull)
            {
                List<DzpConfig> listconfigs = new List<DzpConfig>();
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].dzpId == id)
                    {
                        listconfigs.Add(list[i]);
                        // Removing while iterating forward shifts the next element into index i,
                        // which the loop then passes over; this matters only if an id occurs
                        // twice, and both merges keep ids unique.
                        list.Remove(list[i]);
                    }
                }

                foreach (var item in list)
                {
                    listconfigs.Add(item);
                }
                list.Clear();
                for (int i = 0; i < listconfigs.Count; i++)
                {
                    list.Add(listconfigs[i]);
                }
                listconfigs.Clear();
            }
            else
            {
                List<DzpEditInfo> editsListInfos = new List<DzpEditInfo>();
                for (int i = 0; i < editlist.Count; i++)
                {
                    if (id == editlist[i].dzpid)
                    {
                        editsListInfos.Add(editlist[i]);
                        editlist.Remove(editlist[i]);
                    }
                }

                foreach (var item in editlist)
                {
                    editsListInfos.Add(item);
                }
                editlist.Clear();

                for (int i = 0; i < editsListInfos.Count; i++)
                {
                    editlist.Add(editsListInfos[i]);
                }
                editsListInfos.Clear();
            }

            OnUpdateInitConfig();
            OnIndexGoodsInfoChange();
        }

        /// <summary>
        /// Marks the entry hidden and moves it to the end of the active list, then rebuilds, which
        /// places it after the other hidden rows.
        /// </summary>
        public void DzpInfoHide(int id)
        {
            listCanSort = true;
            editListCanAddItem = false;
            listCanAdd = false;
            if (dzpEditInfoNull)
            {
                List<DzpConfig> listconfigs = new List<DzpConfig>();
                for (int i = 0; i < list.Count; i++)
                {
                    if (id == list[i].dzpId)
                    {
                        // DzpConfig is a class, since a field of an indexer result is assigned
                        // here. The object changed is therefore the same one added to list from
                        // AllDzpConfigs.
                        list[i].show = false;
                        listconfigs.Add(list[i]);
                        list.Remove(list[i]);
                    }
                }
                for (int i = 0; i < listconfigs.Count; i++)
                {
                    list.Add(listconfigs[i]);
                }
                listconfigs.Clear();
            }
            else
            {
                List<DzpEditInfo> editsListInfos = new List<DzpEditInfo>();
                for (int i = 0; i < editlist.Count; i++)
                {
                    if (id == editlist[i].dzpid)
                    {
                        editlist[i].show = false;
                        editsListInfos.Add(editlist[i]);
                        editlist.Remove(editlist[i]);
                    }
                }
                for (int i = 0; i < editsListInfos.Count; i++)
                {
                    editlist.Add(editsListInfos[i]);
                }
                editsListInfos.Clear();
            }
            OnUpdateInitConfig();
            OnIndexGoodsInfoChange();
        }

        /// <summary>
        /// Mirrors DzpInfoHide: sets show to true and moves the entry to the end, so it becomes the
        /// last shown row after the rebuild.
        /// </summary>
        public void DzpInfoShow(int id)
        {
            listCanSort = true;
            editListCanAddItem = false;
            listCanAdd = false;
            if (dzpEditInfoNull)
            {
                List<DzpConfig> listconfigs = new List<DzpConfig>();
                for (int i = 0; i < list.Count; i++)
                {
                    if (id == list[i].dzpId)
                    {
                        list[i].show = true;
                        listconfigs.Add(list[i]);
                        list.Remove(list[i]);
                    }
                }
                for (int i = 0; i < listconfigs.Count; i++)
                {
                    list.Add(listconfigs[i]);
                }
                listconfigs.Clear();
            }
            else
            {
                List<DzpEditInfo> editsListInfos = new List<DzpEditInfo>();
                for (int i = 0; i < editlist.Count; i++)
                {
                    if (id == editlist[i].dzpid)
                    {
                        editlist[i].show = true;
                        editsListInfos.Add(editlist[i]);
                        editlist.Remove(editlist[i]);
                    }
                }
                for (int i = 0; i < editsListInfos.Count; i++)
                {
                    editlist.Add(editsListInfos[i]);
                }
                editsListInfos.Clear();
            }
            OnUpdateInitConfig();
            OnIndexGoodsInfoChange();
        }

        /// <summary>
        /// Gives each shown and hidden row the market info for its id, or null when
        /// GetIndexGoodsInfoByDzp finds no goods info.
        /// </summary>
        private void OnIndexGoodsInfoChange()
        {
            if (!_isInit)
            {
                return;
            }

            foreach (var temp in cpItemDic.Keys)
            {
                GoodsInfo data = AppManager.Instance.MarketData.GetIndexGoodsInfoByDzp(temp);
                cpItemDic[temp].Data = data == null ? null : data.Marketinfo;
            }

            foreach (var temp in cpHideItemDic.Keys)
            {
                GoodsInfo data = AppManager.Instance.MarketData.GetIndexGoodsInfoByDzp(temp);
                cpHideItemDic[temp].Data = data == null ? null : data.Marketinfo;
            }
        }

        /// <summary>
        /// Closes the panel and sends editlist when any item row exists: childCount also counts
        /// inactive pooled children, and HideList needs more than its first four children.
        /// </summary>
        public void OnClickCompleteButton()
        {
            itemCanClick = true;
            GUIFrontUIManager.Instance.CloseUI(this, false);

            if (_cachedView.CanpinRoot.childCount > 0 || _cachedView.HideList.childCount > 4)
            {
                HttpNetworkManager.Instance.SendHangqingEditInfo(editlist);
            }
        }

        /// <summary>
        /// Sends the current editlist without closing, under the same row-count condition as
        /// completion.
        /// </summary>
        public void OnClickEditInfoChange()
        {
            if (_cachedView.CanpinRoot.childCount > 0 || _cachedView.HideList.childCount > 4)
            {
                HttpNetworkManager.Instance.SendHangqingEditInfo(editlist);
            }
        }

        /// <summary>
        /// The Android back action does the same as a left swipe.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        /// <summary>
        /// Completion runs only while the panel is open, so a back or swipe event on a closed panel
        /// sends nothing.
        /// </summary>
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnClickCompleteButton();
            }
        }
    }
}
