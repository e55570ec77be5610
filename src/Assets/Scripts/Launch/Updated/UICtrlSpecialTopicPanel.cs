/*
 * Drives a panel that lists special-topic banners and shows four decoration images that can be
 * downloaded. The Instance property finds the controller through GUIManager and caches it. Awake
 * subscribes to the "UpdateSpecialTopicBanner" event, and Destroy unsubscribes from it. Open
 * rebuilds the banner list and starts the image downloads, but a rebuild does anything only while
 * the panel is both initialized and open. Each button handler clears dragEffect and then opens a
 * sub-panel through GUIFrontUIManager.
 */
using UnityEngine;
using System.Collections.Generic;


namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlSpecialTopicPanel : UICtrlViewRelateBase<UIViewSpecialTopicPanel>
    {
        //ui全局静态调用
        private static UICtrlSpecialTopicPanel _instance;
        public static UICtrlSpecialTopicPanel Instance
        {
            get
            {
                // While GUIManager returns null, the cache stays null, so every later access
                // repeats the lookup.
                var instance = _instance == null ? GUIManager.Instance.GetUI<UICtrlSpecialTopicPanel>() : _instance;
                _instance = instance;
                return instance;
            }
        }

        public override void Awake()
        {
            base.Awake();
            // Market data can refresh the banners while the panel is open; Destroy must remove
            // this same event and handler pair.
            AddListener("UpdateSpecialTopicBanner", OnUpdateSpecialTopicBanner);//专题
   
        }

        public override void Destroy()
        {
            RemoveListener("UpdateSpecialTopicBanner", OnUpdateSpecialTopicBanner);//专题
 
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            // The panel is reparented only after base Init succeeds, so a failed Init leaves it
            // where it was.
            _uiTrans.parent = InformationManager.Instance.UITrans;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // This is reset on every open because each click handler sets it to false before
            // opening another panel.
            dragEffect = true;
            OnUpdateSpecialTopicBanner();//专题
            UpdateImage();
            return true;
        }

        private UIItemPool<UICtrlItemSpecialBanner> _itemPools = new UIItemPool<UICtrlItemSpecialBanner>();
        public void OnUpdateSpecialTopicBanner()
        {
            // The event can fire before Init or while the panel is closed, and then the view is
            // left unchanged.
            if (!_isInit || !_isOpen)
            {
                return;
            }

            UnityEngine.Vector3 locaPos = Vector3.zero;
            List<EActivity> entityList = AppManager.Instance.MarketData.SpecialActivityInfo;
            // All pooled items are hidden first, so items above the current count stay hidden when
            // the list shrinks; GetItem reuses items by index.
            _itemPools.SetActive(false);
            for (int i = 0; i < entityList.Count; i++)
            {
                UICtrlItemSpecialBanner uiCtrl = _itemPools.GetItem(i, _cachedView.root, locaPos);
                uiCtrl.PosId = i;
                // Each banner sits 229 units below the previous one, so item 0 is at y 0, item 1
                // at -229 and item 2 at -458.
                locaPos += UnityEngine.Vector3.down * 229;
                uiCtrl.Data = entityList[i];
            }
        }
        #region 装饰图片下载
        public void UpdateImage()
        {
            // With no image data, the placeholder sprites keep whatever state they already have.
            if (AppManager.Instance.UpdateImage == null)
            {
                return;
            }
            //千里眼
            if (AppManager.Instance.UpdateImage.topicImage == string.Empty)
            {
                // When the URL is empty, the placeholder stays visible; otherwise it is hidden
                // only when the download callback runs, so it shows until the image arrives.
                _cachedView.topicSprite.gameObject.SetActive(true);
            }
            else
            {
                AsyncImageDownload.Instance.GetShowImage(AppManager.Instance.UpdateImage.topicImage, _cachedView.topicImage, () =>
                {
                    _cachedView.topicSprite.gameObject.SetActive(false);
                });
            }
            //V
            if (AppManager.Instance.UpdateImage.vImage == string.Empty)
            {
                // The same placeholder-or-download pattern repeats for each of the four images,
                // each with its own sprite and target.
                _cachedView.vSprite.gameObject.SetActive(true);
            }
            else
            {
                AsyncImageDownload.Instance.GetShowImage(AppManager.Instance.UpdateImage.vImage, _cachedView.vImage, () =>
                {
                    _cachedView.vSprite.gameObject.SetActive(false);
                });
            }
            //动态
            if (AppManager.Instance.UpdateImage.dataImage == string.Empty)
            {
                _cachedView.dataSprite.gameObject.SetActive(true);
            }
            else
            {
                AsyncImageDownload.Instance.GetShowImage(AppManager.Instance.UpdateImage.dataImage, _cachedView.dataImage, () =>
                {
                    _cachedView.dataSprite.gameObject.SetActive(false);
                });
            }
            //公告
            if (AppManager.Instance.UpdateImage.ggImage == string.Empty)
            {
                _cachedView.gonggaoSprite.gameObject.SetActive(true);
            }
            else
            {
                AsyncImageDownload.Instance.GetShowImage(AppManager.Instance.UpdateImage.ggImage, _cachedView.gonggaoImage, () =>
                {
                    _cachedView.gonggaoSprite.gameObject.SetActive(false);
                });
            }


        }
        #endregion
        #region ui事件响应
        /// <summary>
        /// 实时话题
        /// </summary>
        public void ClickNowTopicButton()
        {
            dragEffect = false;
            // The flag is cleared before this panel opens, and Open on this panel sets it back to
            // true.
            GUIFrontUIManager.Instance.OpenUI<UICtrlTopicInformationPanel>();
        }
        /// <summary>
        /// 行情解ls
        /// </summary>
        public void ClickTapeAnalysisButton()
        {
            dragEffect = false;
            GUIFrontUIManager.Instance.OpenUI<UICtrlMarketAnalysisPanel>();
        }

        /// <summary>
        /// 数据归集
        /// </summary>
        public void ClickSimulationCombination()
        {
            dragEffect = false;
            GUIFrontUIManager.Instance.OpenUI<UICtrlDataCollectionPanel>();
        }
        /// <summary>
        /// 最新公告
        /// </summary>
        public void ClickLatestAnnouncement()
        {
            dragEffect = false;
            GUIFrontUIManager.Instance.OpenUI<UICtrlInfomationIndexPanel>();
        }


        #endregion
        /// <summary>
        /// 返回
        /// </summary>
        public override void AndroidReturnEvent()
        {
            
            base.AndroidReturnEvent();
            // The ShareManager home-press handling runs after the base return handling.
            ShareManager.Instance.AndroidHomePress();
        }
        /// <summary>
        /// This starts true, becomes false on every button click, and is set to true again by Open.
        /// </summary>
        public bool dragEffect = true;


    }
}
