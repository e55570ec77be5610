/*
 * Builds and refreshes a scrolling home-page list of pooled UICtrlItemCangpin items, one per
 * market-flagged DzpConfig, with a small advertisement item placed below the last one. Open
 * subscribes to the ad message and rebuilds the list through OnUpdateInitConfig. It then fills
 * every item through OnIndexGoodsInfoChange and asks the server for ad info. Later change events
 * push new data into the items kept in cpItemDic. The item order comes from the AppConfig edit
 * list when it has entries, otherwise from each config's order field. While the panel is open and
 * AllDzpCanRefresh is set, Update asks for market data again once the last reply is more than
 * three seconds old.
 */
namespace E
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    [UICtrlBase]
    public class UICtrlNewOneMarketIndexPanel : UICtrlViewRelateBase<UIViewNewOneMarketIndexPanel>
    {
        /// <summary>
        /// Holds the bigphoto of each ActivityInfo entry, rebuilt by OnUpdateActivityInfo; it
        /// starts as an empty array, so it is never null.
        /// </summary>
        private string[] maps = new string[0];
        /// <summary>
        /// Set true in Init; while true, OnUpdateInitConfig places the small ad item under the last
        /// shown item.
        /// </summary>
        public bool openAdv;
        /// <summary>
        /// Cache filled lazily by the Instance getter.
        /// </summary>
        private static UICtrlNewOneMarketIndexPanel _instance;
        /// <summary>
        /// Maps each shown dzpId to the pooled item displaying it; OnUpdateInitConfig rebuilds it
        /// and OnIndexGoodsInfoChange reads it to push data. The ContainsKey guards before Add keep
        /// each id to one entry.
        /// </summary>
        private Dictionary<int, UICtrlItemCangpin> cpItemDic = new Dictionary<int, UICtrlItemCangpin>();
        private UIItemPool<UICtrlItemCangpin> _cpItemPool = new UIItemPool<UICtrlItemCangpin>();
        private UIItemPool<UICtrlItemSmallAdvTexture> _sAdvitemPool = new UIItemPool<UICtrlItemSmallAdvTexture>();
        private static Comparison<DzpConfig> gc;

        public UICtrlNewOneMarketIndexPanel()
        {
            
        }

        /// <summary>
        /// The ad listener is removed only after the base close succeeds, pairing with the
        /// AddListener in Open, so a refused close leaves it subscribed.
        /// </summary>
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            RemoveListener("OnUpdateIndexSmallAdvMessage", new Callback(this.OnUpdateInitConfig));
            return true;
        }

        public override void Awake()
        {
            base.Awake();
            // These stay registered after Close; each handler returns early until _isInit is set.
            AddListener("OnIndexGoodsInfoChange", new Callback(this.OnIndexGoodsInfoChange));
            AddListener("OnUpdateActivityInfo", new Callback(this.OnUpdateActivityInfo));
            AddListener("OnUpdateInitConfig", new Callback(this.OnUpdateInitConfig));
            SetAnimInfoHomePageChildPageNew();
        }

        public override void Destroy()
        {
            RemoveListener("OnIndexGoodsInfoChange", new Callback(this.OnIndexGoodsInfoChange));
        }

        public void HideAdvMovePanel()
        {
            // Springs the scroll view 110 units below its current local position, with strength 5.
            SpringPanel.Begin(_cachedView.ScrollView.gameObject, _cachedView.ScrollView.transform.localPosition + new Vector3(0f, -110f, 0f), 5f);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            _uiTrans.parent = MarketManager.Instance.UITrans;
            // Must run before the SetInt below: it compares the stored value with firstTip, and
            // that call then overwrites the stored value. Example: nothing stored (GetInt gives 0)
            // and firstTip 3, so the tip shows now; the value 3 is saved, and the next Init hides
            // the tip.
            this.IsFirstLogin();
            PlayerPrefs.SetInt("行情提示", GUIManager.Instance.firstTip);
            this.openAdv = true;
            return true;
        }

        public void IsFirstLogin()
        {
            int number = PlayerPrefs.GetInt("行情提示");
            if (number == GUIManager.Instance.firstTip)
            {
                _cachedView.TishiSprite.SetActive(false);
            }
            else
            {
                _cachedView.TishiSprite.SetActive(true);
            }
        }

        public bool isOpen()
        {
            return IsOpen;
        }

        public void OnClickEditButton()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlDzpEditPanel>(null , false);
            // Relies on OpenUI having created the edit panel, so Instance resolves to it.
            UICtrlDzpEditPanel.Instance.itemCanClick = false;
            _cachedView.TishiSprite.SetActive(false);
        }

        public void OnClickTishiHandler()
        {
            _cachedView.TishiSprite.SetActive(false);
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            AddListener("OnUpdateIndexSmallAdvMessage", new Callback(OnUpdateInitConfig));
            // Rebuilds cpItemDic first so the following data push reaches the new set of items; in
            // the reverse order the data would go to the old items.
            this.OnUpdateInitConfig();
            this.OnIndexGoodsInfoChange();
            // Enables the polling in Update; OnReturnClickHandler clears it again.
            AppManager.Instance.AllDzpCanRefresh = true;
            HttpNetworkManager.Instance.SendGetSmallAdvInfoRequest(ESmallAdvType.Index);
            _cachedView.ScrollView.ResetPosition();
            return true;
        }

        public void OnReturnClickHandler()
        {
            AppManager.Instance.AllDzpCanRefresh = false;
            GUIFrontUIManager.Instance.CloseUI<UICtrlNewOneMarketIndexPanel>(false);
        }

        public void OnReturnQuotationClickHandler()
        {
            MarketManager.Instance.ReturnQuotationPanel();
        }

        public void OnUpdateActivityInfo()
        {
            if (!_isInit)
            {
                return;
            }
            // Sized to the current activity count, so an empty ActivityInfo gives an empty array.
            maps = new string[AppManager.Instance.MarketData.ActivityInfo.Count];
            for (int index = 0; index < AppManager.Instance.MarketData.ActivityInfo.Count; index++)
            {
                maps[index] = AppManager.Instance.MarketData.ActivityInfo[index].bigphoto;
            }
            this.UpdateTrans();
        }

        public void OnIndexGoodsInfoChange()
        {
            if (!_isInit)
            {
                return;
            }
            // Only ids that already have an item get data; an id with no goods info gets null
            // Data.
            foreach (int dzpId in cpItemDic.Keys)
            {
                GoodsInfo goodsInfo = AppManager.Instance.MarketData.GetIndexGoodsInfoByDzp(dzpId);
                cpItemDic[dzpId].Data = goodsInfo == null ? null : goodsInfo.Marketinfo;
            }
        }

        public void OnUpdateInitConfig()
        {
            if (!_isInit)
            {
                return;
            }
            // Drops the old mapping and hides every pooled item before the rebuild; only entries
            // with show set are reactivated below.
            cpItemDic.Clear();
            _cpItemPool.SetActive(false);

            List<DzpConfig> dzpConfigs = AppConfig.Instance.AllDzpConfigs;
            List<DzpEditInfo> dzpInfo = AppConfig.Instance.EditDzpConfigs;
            List<DzpConfig> reallist = new List<DzpConfig>();
            // Collects market-flagged configs, keeping the first config for each dzpId. Example:
            // ids 5, 7, 5 give 5, 7.
            for (int i = 0; i < dzpConfigs.Count; i++)
            {
                if (dzpConfigs[i].market)
                {
                    bool isAdd = true;
                    if (reallist.Count == 0)
                    {
                        reallist.Add(dzpConfigs[i]);
                    }
                    else
                    {
                        for (int j = 0; j < reallist.Count; j++)
                        {
                            if (reallist[j].dzpId == dzpConfigs[i].dzpId)
                            {
                                isAdd = false;
                                break;
                            }
                        }
                        if (isAdd)
                        {
                            reallist.Add(dzpConfigs[i]);
                        }
                    }
                }
            }
            // With no edit entries, the configs' order field decides the layout.
            if (dzpInfo.Count == 0)
            {
                Vector3 pos = Vector3.zero;
                // Ascending by order; List.Sort is not stable, so configs with equal order may
                // swap places.
                reallist.Sort((DzpConfig o1, DzpConfig o2) => o1.order.CompareTo(o2.order));
                for (int j = 0; j < reallist.Count; j++)
                {
                    if (reallist[j].show && !cpItemDic.ContainsKey(reallist[j].dzpId))
                    {
                        // The pool index is the entry's position in reallist, hidden entries
                        // included, but pos advances only for shown ones. Example: three shown
                        // entries sit at y 0, -100 and -200, which leaves pos at -300.
                        UICtrlItemCangpin item = this._cpItemPool.GetItem(j, this._cachedView.CangpinRoot, pos);
                        pos += Vector3.down * 100f;
                        this.cpItemDic.Add(reallist[j].dzpId, item);
                        item.UITrans.gameObject.SetActive(true);
                    }
                }
                if (this.openAdv)
                {
                    // Placed 60 units above the next free slot (y -240 in the example above), with
                    // the scroll view rather than CangpinRoot as its parent.
                    UICtrlItemSmallAdvTexture item2 = _sAdvitemPool.GetItem(0, _cachedView.ScrollView.transform, pos + new Vector3(0f, 60f, 0f));
                    item2.Data = AppManager.Instance.MarketData.IndexSmallAdv;
                }
            }
            else
            {
                Vector3 vector2 = Vector3.zero;
                // Copies the edit list, keeping the first entry for each dzpid.
                List<DzpEditInfo> list3 = new List<DzpEditInfo>();
                for (int num6 = 0; num6 < dzpInfo.Count; num6++)
                {
                    bool flag3 = true;
                    if (list3.Count == 0)
                    {
                        list3.Add(dzpInfo[num6]);
                    }
                    else
                    {
                        for (int num7 = 0; num7 < list3.Count; num7++)
                        {
                            if (list3[num7].dzpid == dzpInfo[num6].dzpid)
                            {
                                flag3 = false;
                                break;
                            }
                        }
                        if (flag3)
                        {
                            list3.Add(dzpInfo[num6]);
                        }
                    }
                }
                {
                    // Appends every market config that the edit list lacks, copying its order and
                    // show, after the edited entries without sorting.
                    for (int num8 = 0; num8 < reallist.Count; num8++)
                    {
                        bool flag4 = true;
                        for (int num9 = 0; num9 < list3.Count; num9++)
                        {
                            if (reallist[num8].dzpId == list3[num9].dzpid)
                            {
                                flag4 = false;
                                break;
                            }
                        }
                        if (flag4)
                        {
                            DzpEditInfo item = new DzpEditInfo();
                            item.dzpid = reallist[num8].dzpId;
                            item.order = reallist[num8].order;
                            item.show = reallist[num8].show;
                            list3.Add(item);
                        }
                    }
                }
                {
                    // Drops edit entries whose id has no market config; the decrement makes the
                    // loop re-check the element that slid into the freed index. Example: edit list
                    // [7, 9] and configs [5, 7] give [7, 9, 5] after the append, then [7, 5] here.
                    for (int num10 = 0; num10 < list3.Count; num10++)
                    {
                        bool flag6 = true;
                        for (int num11 = 0; num11 < reallist.Count; num11++)
                        {
                            if (list3[num10].dzpid == reallist[num11].dzpId)
                            {
                                flag6 = false;
                                break;
                            }
                        }
                        if (flag6)
                        {
                            list3.Remove(list3[num10]);
                            num10--;
                        }
                    }
                }
                // Layout follows the merged list order, not the order field; the spacing rules
                // match the branch above.
                for (int num7 = 0; num7 < list3.Count; num7++)
                {
                    if (list3[num7].show && !cpItemDic.ContainsKey(list3[num7].dzpid))
                    {
                        UICtrlItemCangpin item = this._cpItemPool.GetItem(num7, this._cachedView.CangpinRoot, vector2);
                        vector2 += Vector3.down * 100f;
                        this.cpItemDic.Add(list3[num7].dzpid, item);
                        item.UITrans.gameObject.SetActive(true);
                    }
                }
                if (this.openAdv)
                {
                    UICtrlItemSmallAdvTexture item3 = this._sAdvitemPool.GetItem(0, this._cachedView.ScrollView.transform, vector2 + new Vector3(0f, 60f, 0f));
                    item3.Data = AppManager.Instance.MarketData.IndexSmallAdv;
                }
            }
            // The scroll view is updated after the content changes, and then market data is
            // requested for all entries.
            UpdateTrans();
            _cachedView.ScrollView.UpdatePosition();
            AppManager.Instance.MarketData.GetAllDzpMarketInfo(null);
        }

        private void UpdateTrans()
        {
            // Places the list root at local (-360, 115, 0), whether or not there are activity
            // entries.
            if (AppManager.Instance.MarketData.ActivityInfo.Count > 0)
            {
                this._cachedView.CangpinRoot.localPosition = new Vector3(-360f, 115f, 0f);
            }
            else
            {
                this._cachedView.CangpinRoot.localPosition = new Vector3(-360f, 115f, 0f);
            }
        }

        public override void SwipeLeftEvent()
        {
            // Only an open panel reacts; the return handler stops polling and closes it.
            if (base._isOpen)
            {
                this.OnReturnClickHandler();
            }
        }

        public override void AndroidReturnEvent()
        {
            // The Android back key acts the same as a left swipe.
            SwipeLeftEvent();
        }

        public override void Update()
        {
            base.Update();
            // Polls only while this panel is initialised and open, the MarketManager UI is open,
            // and refresh is allowed.
            if (_isInit && _isOpen &&GUIManager.Instance.GetUI<MarketManager>().IsOpen && AppManager.Instance.AllDzpCanRefresh )
            {
                // Throttles requests to one per three seconds of real time since the last
                // MarketKeyIndex message. Example: with the last message at 10.0, a request goes
                // out at 13.5 but not at 12.9.
                if (Time.realtimeSinceStartup - AppManager.Instance.MarketData.GetMsgTime(EMessage.MarketKeyIndex) > 3f)
                {
                    AppManager.Instance.MarketData.GetAllDzpMarketInfo(null);
                }
            }
        }

        public static UICtrlNewOneMarketIndexPanel Instance
        {
            get
            {
                // Looks the panel up through GUIManager while the cache is null, then caches
                // whatever it finds, so a null lookup is retried on the next access.
                UICtrlNewOneMarketIndexPanel instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlNewOneMarketIndexPanel>() : _instance;
                _instance = instance;
                return instance;
            }
        }
    }
}
