/*
 * Drives a ranking panel: Init builds five swing-rate rows and a row of tab buttons, with tag 0
 * for "all" followed by one button per rank-enabled config sorted by its order field. Open selects
 * tag 0 through OnMainTagClick, which marks that tab selected, resets each section's header label,
 * redraws every section from whatever MarketData already holds for the tab, then asks MarketData
 * for fresh ranks. The listeners registered in Awake refill a section's pool of Count rows
 * whenever their event fires, using the key string from the event together with the shared
 * _curTag. Each "more" button opens one shared popup and stores its section key in sendtype, which
 * OnMoreLabel1 and OnMoreLabel2 then read to request the matching alternate ranking.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace E
{
    [UICtrlBase]
    public class UICtrlRankPanel : UICtrlViewRelateBase<UIViewRankPanel>
    {
        /// <summary>
        /// Number of rows every section shows; each update fills exactly this many rows and blanks
        /// the ones past the end of its list.
        /// </summary>
        private const int Count = 5;

        /// <summary>
        /// Added to 50 to give the horizontal step between tab buttons: with 60 the step is 110, so
        /// buttons sit at x = -20, 90, 200 and so on.
        /// </summary>
        public int Distance = 60; //按钮间的距离
        /// <summary>
        /// Section key stored by the "more" buttons and compared by OnMoreLabel1/OnMoreLabel2;
        /// while it is still null, neither handler sends a request.
        /// </summary>
        private string sendtype;
        private static UICtrlRankPanel _instance;
        /// <summary>
        /// Last tag passed to OnMainTagClick, used only to decide whether statistics and tweens
        /// run; since it starts at 0, the first Open with tag 0 skips both.
        /// </summary>
        public int id;
        /// <summary>
        /// Each flag records whether its sign transform currently carries the extra +90 degree
        /// rotation, so the next toggle knows which way to turn.
        /// </summary>
        private bool isSwingSignZero = false;
        private bool isChangeSignZero = false;
        private bool isFiveMinSignZero = false;
        private bool isStrikeSignZero = false;
        private bool isDownSignZero = false; 
        private bool isFangwenSignZero = false;
        private bool isTaolunSignZero = false;
        /// <summary>
        /// One pool per section; only the swing pool is filled in Init, while the others create
        /// rows on first use from the template passed to GetItem.
        /// </summary>
        private UIItemPool<UICtrlItemRankDzpName> _swingRankPool = new UIItemPool<UICtrlItemRankDzpName>();
        private UIItemPool<UICtrlItemRankDzpName> _changeRankPool = new UIItemPool<UICtrlItemRankDzpName>();
        private UIItemPool<UICtrlItemRankDzpName> _upRankPool = new UIItemPool<UICtrlItemRankDzpName>();
        private UIItemPool<UICtrlItemRankDzpName> _strikeRankPool = new UIItemPool<UICtrlItemRankDzpName>();
        private UIItemPool<UICtrlItemRankDzpName> _downRankPool = new UIItemPool<UICtrlItemRankDzpName>();
        private UIItemPool<UICtrlItemRankDzpName> _taolunRankPool = new UIItemPool<UICtrlItemRankDzpName>();
        private UIItemPool<UICtrlItemRankDzpName> _fangwenRankPool = new UIItemPool<UICtrlItemRankDzpName>();
        /// <summary>
        /// -1 means no tab has been selected yet, which tells OnMainTagClick there is no previous
        /// button to deselect.
        /// </summary>
        private int _curTag = -1;
        /// <summary>
        /// Maps a tab tag to its button: 0 for "all", dzpId for the rest; Dictionary.Add throws if
        /// two rank configs share a dzpId.
        /// </summary>
        private Dictionary<int, UICtrlItemRankListButton> _tagBtDic = new Dictionary<int, UICtrlItemRankListButton>();

        public static UICtrlRankPanel Instance
        {
            get
            {
                // Resolves lazily through GUIManager and caches the result; if that returns null
                // the cache stays null and the lookup is retried on the next access.
                UICtrlRankPanel ins = _instance == null ? GUIManager.Instance.GetUI<UICtrlRankPanel>() : _instance;
                _instance = ins;
                return ins;
            }
        }

        /// <summary>
        /// Registers the update listeners once; the swing listener takes no argument because its
        /// handler reads SwingRateList directly and does not select by key.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            AddListener<string>("FiveMinTopDown", OnTopUpdate);
            AddListener<string>("OnChangerateRankIngUpdate", OnChangerateRankIngUpdate);
            AddListener<string>("OnStrikeRateRankIngUpdate", OnStrikeRateRankIngUpdate);
            AddListener<string>("OnTaolunRankIngUpdate", OnTaolunRankIngUpdate);
            AddListener<string>("OnFangwenRankIngUpdate", OnFangwenRankIngUpdate);
            AddListener<string>("OnDownRankIngUpdate", OnDownRankIngUpdate);
            AddListener("OnSwingRateRankIngUpdate", OnSwingRateRankIngUpdate);

            SetAnimInfoHomePageChildPageNew();
        }

        /// <summary>
        /// Places the panel under the market UI root, prefills the swing rows and lays out the tab
        /// buttons left to right.
        /// </summary>
        public override bool Init()
        {
            if (!base.Init())
                return false;

            _uiTrans.parent = MarketManager.Instance.UITrans;
            _cachedView.uictrl = this;

            // The swing rows must exist before any swing update, because OnSwingRateRankIngUpdate
            // calls GetItem(i) without a template; row i sits at y = -90 * i, so row 4 is at -360.
            for (int i = 0; i < Count; i++)
            {
                UICtrlItemRankDzpName itemRankInfo = _swingRankPool.GetItem(i, _cachedView.swingRankItem, new Vector3(0, i * -90));
                itemRankInfo.UITrans.gameObject.SetActive(true);
            }

            Vector3 nameVec = new Vector3(-20, 0);

            // Only configs with rank set get a tab, ordered by ascending order value; configs
            // without it are never shown as tabs.
            List<DzpConfig> dzpBList = AppConfig.Instance.AllDzpConfigs;
            List<DzpConfig> temp = new List<DzpConfig>();
            foreach (DzpConfig cfg in dzpBList)
            {
                if (cfg.rank == true)
                    temp.Add(cfg);
            }
            temp.Sort((DzpConfig o1, DzpConfig o2) =>
            {
                return o1.order.CompareTo(o2.order);
            });

            // The "all" tab always comes first, at x = -20, with tag 0.
            UICtrlItemRankListButton btAllChoise = new UICtrlItemRankListButton();
            btAllChoise.uictrl = this;
            btAllChoise.Init(_cachedView.TitleRoot, nameVec);
            btAllChoise.Tag = 0;
            _tagBtDic.Add(0, btAllChoise);

            // The += moves nameVec.x forward by 50 + Distance before the new vector is built, so
            // the next button starts one step to the right.
            nameVec = new Vector3(nameVec.x += 50 + Distance, 0);

            // Each tag is dzpId, the same id later passed to MarketData as the tab filter.
            foreach (DzpConfig dzpCfg in temp)
            {
                UICtrlItemRankListButton bt = new UICtrlItemRankListButton();
                bt.uictrl = this;
                bt.Init(_cachedView.TitleRoot, nameVec);
                bt.Tag = dzpCfg.dzpId;
                _tagBtDic.Add(dzpCfg.dzpId, bt);

                nameVec = new Vector3(nameVec.x += 50 + Distance, 0);
            }
            return true;
        }

        /// <summary>
        /// Each successful open starts on the "all" tab, scrolls back to the top and replays the
        /// entry tweens of any hidden sections.
        /// </summary>
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;

            // Also resets the header labels and sends the rank requests for tag 0.
            OnMainTagClick(0);
            _cachedView.trans.GetComponent<UIScrollView>().ResetPosition();
            TweenPlayReverse();
            return true;
        }

        /// <summary>
        /// Fills the rising-rank section from MarketData using the key string carried by the event
        /// and the current tab.
        /// </summary>
        private void OnTopUpdate(string top)
        {
            // Returns without doing anything until _isInit is set, so events that fire before Init
            // leave the pools untouched.
            if (!_isInit)
                return;

            List<ERankInfo> topRankList = AppManager.Instance.MarketData.GetRankList(top, _curTag);

            // Every pooled row is hidden first, then the first Count rows are fetched again and
            // given data.
            _upRankPool.SetActive(false);
            for (int i = 0; i < Count || i < Count; i++)
            {
                UICtrlItemRankDzpName itemRankInfo = _upRankPool.GetItem(i, _cachedView.upRankItem, new Vector3(0, i * -90));
                // The config name is shown on the rows only on the "all" tab (tag 0).
                if (_curTag == 0)
                    itemRankInfo.isShowDzpName = true;
                else
                    itemRankInfo.isShowDzpName = false;
                // Rows past the end of the list get null; for example, with three entries rows 3
                // and 4 are set to null.
                if (i < topRankList.Count)
                {
                    ERankInfo info = topRankList[i];
                    itemRankInfo.FiveMinTopDown = info;
                }
                else
                    itemRankInfo.FiveMinTopDown = null;
            }
        }

        /// <summary>
        /// Same pattern as OnTopUpdate for the turnover section: hide the pool, then give rows 0..4
        /// the list entries, or null past the end of the list.
        /// </summary>
        private void OnChangerateRankIngUpdate(string change)
        {
            if (!_isInit)
                return;

            List<ERankInfo> changeRankList = AppManager.Instance.MarketData.GetRankList(change, _curTag);

            _changeRankPool.SetActive(false);
            for (int i = 0; i < Count || i < Count; i++)
            {
                UICtrlItemRankDzpName itemRankInfo = _changeRankPool.GetItem(i, _cachedView.changeRankItem, new Vector3(0, i * -90));
                if (_curTag == 0)
                    itemRankInfo.isShowDzpName = true;
                else
                    itemRankInfo.isShowDzpName = false;
                if (i < changeRankList.Count)
                {
                    ERankInfo info = changeRankList[i];
                    itemRankInfo.ChangeRateData = info;
                }
                else
                    itemRankInfo.ChangeRateData = null;
            }
        }

        /// <summary>
        /// Swing data comes from SwingRateList(_curTag) and not from GetRankList, so no key string
        /// is involved.
        /// </summary>
        private void OnSwingRateRankIngUpdate()
        {
            if (!_isInit)
                return;

            List<SwingRateInfo> swingRankList = AppManager.Instance.MarketData.SwingRateList(_curTag);

            _swingRankPool.SetActive(false);
            for (int i = 0; i < Count; i++)
            {
                // Reuses the rows built in Init; no template is passed, so they must already
                // exist.
                UICtrlItemRankDzpName itemRankInfo = _swingRankPool.GetItem(i);
                if (_curTag == 0)
                    itemRankInfo.isShowDzpName = true;
                else
                    itemRankInfo.isShowDzpName = false;
                // Shows the row again after the pool-wide SetActive(false) above.
                itemRankInfo.UITrans.gameObject.SetActive(true);
                if (i < swingRankList.Count)
                {
                    SwingRateInfo info = swingRankList[i];
                    itemRankInfo.SwingRate = info;
                }
                else
                    itemRankInfo.SwingRate = null;
            }
        }

        /// <summary>
        /// Fills the deal section; each filled row also learns which of the two deal measures the
        /// header currently shows.
        /// </summary>
        private void OnStrikeRateRankIngUpdate(string chengjiao)
        {
            if (!_isInit)
                return;

            List<ERankInfo> strikeRankList = AppManager.Instance.MarketData.GetRankList(chengjiao, _curTag);

            _strikeRankPool.SetActive(false);
            for (int i = 0; i < Count; i++)
            {
                UICtrlItemRankDzpName itemRankInfo = _strikeRankPool.GetItem(i, _cachedView.strikeRankItem, new Vector3(0, i * -90));
                if (_curTag == 0)
                    itemRankInfo.isShowDzpName = true;
                else
                    itemRankInfo.isShowDzpName = false;
                if (i < strikeRankList.Count)
                {
                    ERankInfo info = strikeRankList[i];
                    // isStrike is true only while the header reads "成交量", which OnMoreLabel1 sets;
                    // ResetSendType sets "成交额", so right after a tab click it is false.
                    if (_cachedView.strikeLabel.text == "成交量")
                        itemRankInfo.isStrike = true;
                    else
                        itemRankInfo.isStrike = false;
                    itemRankInfo.StrikeRate = info;
                }
                else
                    itemRankInfo.StrikeRate = null;
            }
        }

        /// <summary>
        /// Discussion section, using the same hide-then-refill pattern with null for missing
        /// entries.
        /// </summary>
        private void OnTaolunRankIngUpdate(string taolun)
        {
            if (!_isInit)
                return;

            List<ERankInfo> taolunRankList = AppManager.Instance.MarketData.GetRankList(taolun, _curTag);

            _taolunRankPool.SetActive(false);
            for (int i = 0; i < Count; i++)
            {
                UICtrlItemRankDzpName itemRankInfo = _taolunRankPool.GetItem(i, _cachedView.taolunRankItem, new Vector3(0, i * -90));
                if (_curTag == 0)
                    itemRankInfo.isShowDzpName = true;
                else
                    itemRankInfo.isShowDzpName = false;
                if (i < taolunRankList.Count)
                {
                    ERankInfo info = taolunRankList[i];
                    itemRankInfo.TaolunWeekRank = info;
                }
                else
                    itemRankInfo.TaolunWeekRank = null;
            }
        }

        /// <summary>
        /// Visit section, refilled the same way from the list selected by the event key and
        /// _curTag.
        /// </summary>
        private void OnFangwenRankIngUpdate(string fangwen)
        {
            if (!_isInit)
                return;

            List<ERankInfo> fangwenRankList = AppManager.Instance.MarketData.GetRankList(fangwen, _curTag);

            _fangwenRankPool.SetActive(false);
            for (int i = 0; i < Count; i++)
            {
                UICtrlItemRankDzpName itemRankInfo = _fangwenRankPool.GetItem(i, _cachedView.fangwenRankItem, new Vector3(0, i * -90));
                if (_curTag == 0)
                    itemRankInfo.isShowDzpName = true;
                else
                    itemRankInfo.isShowDzpName = false;
                if (i < fangwenRankList.Count)
                {
                    ERankInfo info = fangwenRankList[i];
                    itemRankInfo.FangwenTodayRank = info;
                }
                else
                    itemRankInfo.FangwenTodayRank = null;
            }
        }

        /// <summary>
        /// Falling-rank section, refilled the same way; rows without data get DownRank = null.
        /// </summary>
        private void OnDownRankIngUpdate(string downrank)
        {
            if (!_isInit)
                return;

            List<ERankInfo> downRankList = AppManager.Instance.MarketData.GetRankList(downrank, _curTag);

            _downRankPool.SetActive(false);
            for (int i = 0; i < Count; i++)
            {
                UICtrlItemRankDzpName itemRankInfo = _downRankPool.GetItem(i, _cachedView.downRankItem, new Vector3(0, i * -90));
                if (_curTag == 0)
                    itemRankInfo.isShowDzpName = true;
                else
                    itemRankInfo.isShowDzpName = false;
                if (i < downRankList.Count)
                {
                    ERankInfo info = downRankList[i];

                    itemRankInfo.DownRank = info;
                }
                else
                    itemRankInfo.DownRank = null;
            }
        }

        /// <summary>
        /// Closes the panel through the front UI manager; SwipeLeftEvent and AndroidReturnEvent
        /// also end up here.
        /// </summary>
        public void OnReturnButtonClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI<UICtrlRankPanel>();
        }

        /// <summary>
        /// Switches to a tab: moves the selection highlight, redraws sections from cached data,
        /// then requests new ranks for that tab.
        /// </summary>
        public void OnMainTagClick(int tag)
        {
            // Statistics and tween replay happen only when the tag differs from the last one
            // clicked; clicking the current tab again only refreshes.
            if (id != tag)
            {
                StatisticsManager.Instance.SendStatiticsData(14, tag);
                TweenPlayReverse();
            }

             id = tag;
            // Deselects the previous button, skipped on the very first call while _curTag is -1.
            if (_curTag != -1)
                _tagBtDic[_curTag].IsSelect = false;
            _curTag = tag;
            // Indexing throws KeyNotFoundException for a tag that has no button in _tagBtDic.
            _tagBtDic[tag].IsSelect = true;
            // Runs before the requests, so sections first show the data MarketData already holds
            // for the new tag.
            ResetSendType();
            // The combined code list matches the default headers set in ResetSendType: 0, 2, 6, 8
            // and 10 are the codes OnMoreLabel1 sends and 5 is the code OnMoreLabel2 sends for
            // "成交额".
            AppManager.Instance.MarketData.SendRankList(tag, "0_2_5_6_8_10");
            AppManager.Instance.MarketData.SendSwingRateRank(tag);
        }

        /// <summary>
        /// Puts every section header back to its default choice and redraws each section with the
        /// key string that matches that choice.
        /// </summary>
        public void ResetSendType()
        {
            _cachedView.topLabel.text = "实时";
            _cachedView.downLabel.text = "实时";
            _cachedView.strikeLabel.text = "成交额";
            _cachedView.fangwenLabel.text = "今日";
            _cachedView.taolunLabel.text = "一周内";
            _cachedView.changeLabel.text = "今日";

            OnTopUpdate("实时涨幅排行");
            OnDownRankIngUpdate("实时跌幅排行");
            OnStrikeRateRankIngUpdate("成交量排行");
            OnFangwenRankIngUpdate("今日访问排行");
            OnTaolunRankIngUpdate("周讨论排行");
            OnChangerateRankIngUpdate("今日换手率排行");
            OnSwingRateRankIngUpdate();
        }

        /// <summary>
        /// For each of the seven section tweens whose object is inactive, activates it, enables the
        /// tween and plays it in reverse; tweens that are already active are left as they are.
        /// </summary>
        public void TweenPlayReverse()
        {
            if (!_cachedView.swingTween.gameObject.activeSelf)
            {
                _cachedView.swingTween.gameObject.SetActive(true);
                _cachedView.swingTween.enabled = true;
                _cachedView.swingTween.PlayReverse();
            }

            if (!_cachedView.changeTween.gameObject.activeSelf)
            {
                _cachedView.changeTween.gameObject.SetActive(true);
                _cachedView.changeTween.enabled = true;
                _cachedView.changeTween.PlayReverse();
            }

            if (!_cachedView.upTween.gameObject.activeSelf)
            {
                _cachedView.upTween.gameObject.SetActive(true);
                _cachedView.upTween.enabled = true;
                _cachedView.upTween.PlayReverse();
            }

            if (!_cachedView.strickTween.gameObject.activeSelf)
            {
                _cachedView.strickTween.gameObject.SetActive(true);
                _cachedView.strickTween.enabled = true;
                _cachedView.strickTween.PlayReverse();
            }

            if (!_cachedView.fangwenTween.gameObject.activeSelf)
            {
                _cachedView.fangwenTween.gameObject.SetActive(true);
                _cachedView.fangwenTween.enabled = true;
                _cachedView.fangwenTween.PlayReverse();
            }

            if (!_cachedView.downTween.gameObject.activeSelf)
            {
                _cachedView.downTween.gameObject.SetActive(true);
                _cachedView.downTween.enabled = true;
                _cachedView.downTween.PlayReverse();
            }

            if (!_cachedView.taolunTween.gameObject.activeSelf)
            {
                _cachedView.taolunTween.gameObject.SetActive(true);
                _cachedView.taolunTween.enabled = true;
                _cachedView.taolunTween.PlayReverse();
            }
        }

        /// <summary>
        /// Turns the swing sign +90 on the first click and -90 on the next, so two clicks restore
        /// it; unlike the other toggles it shows or hides no line.
        /// </summary>
        public void OnChangeSwingSign()
        {
            if (isSwingSignZero == false)
            {
                isSwingSignZero = true;
                _cachedView.swingSign.Rotate(new Vector3(0, 0, 90));
            }
            else
            {
                isSwingSignZero = false;
                _cachedView.swingSign.Rotate(new Vector3(0, 0, -90)); 
            }
        }

        /// <summary>
        /// Toggles the turnover line's visibility and turns its sign by +90 or -90, tracked by
        /// isChangeSignZero.
        /// </summary>
        public void OnChangeSign()
        {
            _cachedView.changeLine.gameObject.SetActive(!_cachedView.changeLine.gameObject.activeSelf);
            if (isChangeSignZero == false)
            {
                isChangeSignZero = true;
                _cachedView.changeSign.Rotate(new Vector3(0, 0, 90));
            }
            else
            {
                isChangeSignZero = false;
                _cachedView.changeSign.Rotate(new Vector3(0, 0, -90));
            }
        }

        /// <summary>
        /// Same toggle for the rising section: line visibility flips and the sign turns +90 or back
        /// -90.
        /// </summary>
        public void OnChangeFiveMinSign()
        {
            _cachedView.upLine.gameObject.SetActive(!_cachedView.upLine.gameObject.activeSelf);
            if (isFiveMinSignZero == false)
            {
                isFiveMinSignZero = true;
                _cachedView.fiveMinSign.Rotate(new Vector3(0, 0, 90));
            }
            else
            {
                isFiveMinSignZero = false;
                _cachedView.fiveMinSign.Rotate(new Vector3(0, 0, -90));
            }
        }

        /// <summary>
        /// Same toggle for the deal section's line and sign.
        /// </summary>
        public void OnChangeStrikeSign()
        {
            _cachedView.strikeLine.gameObject.SetActive(!_cachedView.strikeLine.gameObject.activeSelf);
            if (isStrikeSignZero == false)
            {
                isStrikeSignZero = true;
                _cachedView.strikeSign.Rotate(new Vector3(0, 0, 90));
            }
            else
            {
                isStrikeSignZero = false;
                _cachedView.strikeSign.Rotate(new Vector3(0, 0, -90));
            }
        }

        /// <summary>
        /// Same toggle for the falling section's line and sign.
        /// </summary>
        public void OnChangedownSign()
        {
            _cachedView.downLine.gameObject.SetActive(!_cachedView.downLine.gameObject.activeSelf);
            if (isDownSignZero == false)
            {
                isDownSignZero = true;
                _cachedView.downSign.Rotate(new Vector3(0, 0, 90));
            }
            else
            {
                isDownSignZero = false;
                _cachedView.downSign.Rotate(new Vector3(0, 0, -90));
            }
        }

        /// <summary>
        /// Same toggle for the visit section's line and sign.
        /// </summary>
        public void OnChangefangwenSign()
        {
            _cachedView.fangwenLine.gameObject.SetActive(!_cachedView.fangwenLine.gameObject.activeSelf);
            if (isFangwenSignZero == false)
            {
                isFangwenSignZero = true;
                _cachedView.fangwenSign.Rotate(new Vector3(0, 0, 90));
            }
            else
            {
                isFangwenSignZero = false;
                _cachedView.fangwenSign.Rotate(new Vector3(0, 0, -90));
            }
        }

        /// <summary>
        /// Same toggle for the discussion section's line and sign.
        /// </summary>
        public void OnChangetaolunSign()
        {
            _cachedView.taolunLine.gameObject.SetActive(!_cachedView.taolunLine.gameObject.activeSelf);
            if (isTaolunSignZero == false)
            {
                isTaolunSignZero = true;
                _cachedView.taolunSign.Rotate(new Vector3(0, 0, 90));
            }
            else
            {
                isTaolunSignZero = false;
                _cachedView.taolunSign.Rotate(new Vector3(0, 0, -90));
            }
        }

        /// <summary>
        /// Opens the shared popup over this section's anchor, labels its two choices, and records
        /// the section key so the choice handlers know what to request.
        /// </summary>
        public void OnTopMoreButton()
        { 
            _cachedView.shelter.gameObject.SetActive(true);
            _cachedView.hide.gameObject.SetActive(true);
            _cachedView.morelabel1.text = "实时";
            _cachedView.morelabel2.text = "五分钟";
            _cachedView.hide.position = _cachedView.topShelter.position;
            sendtype = "涨幅排行";
        }

        /// <summary>
        /// Popup for the falling section; it reuses the same two time-span labels as the rising
        /// section.
        /// </summary>
        public void OnDownMoreButton()
        {
            _cachedView.shelter.gameObject.SetActive(true);
            _cachedView.hide.gameObject.SetActive(true);
            _cachedView.morelabel1.text = "实时";
            _cachedView.morelabel2.text = "五分钟";
            _cachedView.hide.position = _cachedView.downShelter.position;
            sendtype = "跌幅排行";
        }

        /// <summary>
        /// Popup for the deal section; the first choice is volume and the second is amount,
        /// matching the strike header texts.
        /// </summary>
        public void OnStrikeMoreButton()
        { 
            _cachedView.shelter.gameObject.SetActive(true);
            _cachedView.hide.gameObject.SetActive(true);
            _cachedView.morelabel1.text = "成交量";
            _cachedView.morelabel2.text = "成交额";
            _cachedView.hide.position = _cachedView.strikeShelter.position;
            sendtype = "成交排行";
        }

        /// <summary>
        /// Popup for the visit section, offering today or within a week.
        /// </summary>
        public void OnFangwenMoreButton()
        { 
            _cachedView.shelter.gameObject.SetActive(true);
            _cachedView.hide.gameObject.SetActive(true);
            _cachedView.morelabel1.text = "今日";
            _cachedView.morelabel2.text = "一周内";
            _cachedView.hide.position = _cachedView.fangwenShelter.position;
            sendtype = "访问排行";
        }

        /// <summary>
        /// Popup for the discussion section, offering within a week or hottest.
        /// </summary>
        public void OnTaolunMoreButton()
        { 
            _cachedView.shelter.gameObject.SetActive(true);
            _cachedView.hide.gameObject.SetActive(true);
            _cachedView.morelabel1.text = "一周内";
            _cachedView.morelabel2.text = "最热";
            _cachedView.hide.position = _cachedView.taolunShelter.position;
            sendtype = "讨论排行";
        }

        /// <summary>
        /// Popup for the turnover section; the sendtype key here is "换手率", not a "…排行" key.
        /// </summary>
        public void OnChangeMoreButton()
        { 
            _cachedView.shelter.gameObject.SetActive(true);
            _cachedView.hide.gameObject.SetActive(true);
            _cachedView.morelabel1.text = "今日";
            _cachedView.morelabel2.text = "一周内";
            _cachedView.hide.position = _cachedView.changeShelter.position;
            sendtype = "换手率";
        }

        /// <summary>
        /// Closes the popup, then for the recorded section sets its header to the first choice,
        /// requests that single ranking and logs a statistic; first choices always use the even
        /// codes 0 to 10.
        /// </summary>
        public void OnMoreLabel1()
        {
            _cachedView.shelter.gameObject.SetActive(false);
            _cachedView.hide.gameObject.SetActive(false);
            // An unmatched or null sendtype only closes the popup.
            if (sendtype == "涨幅排行")
            {
                _cachedView.topLabel.text = "实时";
                // Example: the rising popup's first choice sends "0_", the code included in the
                // default combined request.
                AppManager.Instance.MarketData.SendRankList(_curTag, "0_");
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.RankUpRealTime);
            }
            else if (sendtype == "跌幅排行")
            {
                _cachedView.downLabel.text = "实时";
                AppManager.Instance.MarketData.SendRankList(_curTag, "2_");
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.RankDownRealTime);
            }
            else if (sendtype == "成交排行")
            {
                _cachedView.strikeLabel.text = "成交量";
                AppManager.Instance.MarketData.SendRankList(_curTag, "4_");
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.RankDealCount);
            }
            else if (sendtype == "访问排行")
            {
                _cachedView.fangwenLabel.text = "今日";
                AppManager.Instance.MarketData.SendRankList(_curTag, "6_");
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.RankAccessNow);
            }
            else if (sendtype == "讨论排行")
            {
                _cachedView.taolunLabel.text = "一周内";
                AppManager.Instance.MarketData.SendRankList(_curTag, "8_");
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.RankDebateWeek);
            }
            else if (sendtype == "换手率")
            {
                _cachedView.changeLabel.text = "今日";
                AppManager.Instance.MarketData.SendRankList(_curTag, "10_");
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.RankTurnoverNow);
            }
        }

        /// <summary>
        /// Same as OnMoreLabel1 for the second choice, using the odd codes 1 to 11; for example,
        /// the rising popup sends "1_" and shows "五分钟".
        /// </summary>
        public void OnMoreLabel2()
        {
            _cachedView.shelter.gameObject.SetActive(false);
            _cachedView.hide.gameObject.SetActive(false);
            if (sendtype == "涨幅排行")
            {
                _cachedView.topLabel.text = "五分钟";
                AppManager.Instance.MarketData.SendRankList(_curTag, "1_");
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.RankUpFive);
            }
            else if (sendtype == "跌幅排行")
            {
                _cachedView.downLabel.text = "五分钟";
                AppManager.Instance.MarketData.SendRankList(_curTag, "3_");
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.RankDownFive);
            }
            else if (sendtype == "成交排行")
            {
                // Choosing amount here sets the header to "成交额", which later makes
                // OnStrikeRateRankIngUpdate set isStrike to false.
                _cachedView.strikeLabel.text = "成交额";
                AppManager.Instance.MarketData.SendRankList(_curTag, "5_");
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.RankDealMoney);
            }
            else if (sendtype == "访问排行")
            {
                _cachedView.fangwenLabel.text = "一周内";
                AppManager.Instance.MarketData.SendRankList(_curTag, "7_");
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.RankAccessWeek);
            }
            else if (sendtype == "讨论排行")
            {
                _cachedView.taolunLabel.text = "最热";
                AppManager.Instance.MarketData.SendRankList(_curTag, "9_");
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.RankDebateHot);
            }
            else if (sendtype == "换手率")
            {
                _cachedView.changeLabel.text = "一周内";
                AppManager.Instance.MarketData.SendRankList(_curTag, "11_");
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.RankTurnoverWeek);
            }
        }

        /// <summary>
        /// Jumps the scroll view to a fixed place for three tags; position and clip offset change
        /// together, and y plus clip y stays near -212 (1831 - 2043, 812 - 1023, 1320 - 1532).
        /// </summary>
        public void ResetScrollViewPos(int tag)
        {
            switch (tag)
            {
                case (int)TopRankTag.RED:
                    _cachedView.trans.localPosition = new Vector3(-360, 1831);
                    _cachedView.panelOffet.clipOffset = new Vector2(0, -2043);
                    break;
                case (int)TopRankTag.LIMITRED:
                    _cachedView.trans.localPosition = new Vector3(-360, 812);
                    _cachedView.panelOffet.clipOffset = new Vector2(0, -1023);
                    break;
                case (int)TopRankTag.LIMITGULE:
                    _cachedView.trans.localPosition = new Vector3(-360, 1320);
                    _cachedView.panelOffet.clipOffset = new Vector2(0, -1532);
                    break;
                // Any other tag leaves the scroll view where it is.
                default:
                    break;
            }
        }

        /// <summary>
        /// Closes the popup without sending anything; sendtype keeps its last value.
        /// </summary>
        public void OnCancleShelter()
        {
            _cachedView.shelter.gameObject.SetActive(false);
            _cachedView.hide.gameObject.SetActive(false);
        }

        /// <summary>
        /// The Android back key takes the same path as a left swipe.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            // A swipe whose last hit was a tab button is ignored, so swiping across the tab row
            // does not close the panel.
            if (UICamera.lastHit.collider != null && UICamera.lastHit.collider.gameObject.name == "UICtrlItemRankListButton")
                return;
            // Closes only while the panel is open.
            if (_isOpen)
            {
                OnReturnButtonClickHandler();
            }
        }
    }
}
