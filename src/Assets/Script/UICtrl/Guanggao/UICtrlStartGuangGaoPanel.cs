/*
 * Shows a full-screen startup image and closes itself on a timer. On open, `IsSendFullGuanggao`
 * compares a stored PlayerPrefs string with the current `ProjectID`. On a match it loads the
 * cached image URL; otherwise it records the new ID and closes. Either of two notifications stores
 * the latest URL in the local cache and sets the display duration. It also sets `isConcent`, which
 * stops the 5-second auto-close. `Update` then counts the label down and closes once the duration
 * has run out.
 */
using UnityEngine;
using System.Text;
using E;

namespace E
{
    [UICtrlBase]
    public class UICtrlStartGuangGaoPanel : UICtrlViewRelateBase<UIViewStartGuangGaoPanel>
    {
        /// <summary>
        /// Display duration in seconds, copied from MarketData by either notification; while it is
        /// zero, `Update` returns before the countdown, so only the 5-second rule can close the
        /// panel.
        /// </summary>
        private float _guangGaoTime;
        private float timer;
        private float timerlong;
        /// <summary>
        /// Value shown on the countdown label; it starts at duration + 1, so for a 3-second
        /// duration it begins at 4 and half a second later the label shows (int)3.5 = 3.
        /// </summary>
        private float backNum;
        /// <summary>
        /// Set only by the two notifications; while false, the panel closes itself after 5 seconds
        /// open.
        /// </summary>
        private bool isConcent;
        /// <summary>
        /// Set only by `OnUpdateFullGaunggaoInfo`; `OnClick` does nothing while it is null.
        /// </summary>
        private EActivity _activity;
        
        public override void Awake()
        {
            base.Awake();
            // Both notifications set the same timing and cached URL, but only the first one
            // carries an activity for `OnClick`.
            this.AddListener<EActivity>(ENotify.OnUpdateFullGaunggaoInfo, OnUpdateFullGaunggaoInfo);
            this.AddListener(ENotify.OnUpdateFullGGInfo, OnUpdateFullGGInfo);
        }

        public override bool Init()
        {
            if(!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            return true;
        }
     
        public override bool Open(object value, bool ignoreAnim)
        {
            if(!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // Decides right away whether the panel shows the cached image or closes again.
            IsSendFullGuanggao();
            return true;
        }

        public override bool Close(bool ignoreAnim = false)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
			}
            // `Update` keeps IsShowSys false every frame while open, so it is restored here, and
            // the two requests are sent only after the panel is gone.
            GUIManager.Instance.IsShowSys = true;
            HttpNetworkManager.Instance.SendSystemNotification();
			HttpNetworkManager.Instance.GetUpdateApp();
			return true;
        }

        public override void Update()
        {
            base.Update();
            if(!_isOpen)
            {
                return;
            }
            if(_isOpen)
            {
                // Keeps the system display suppressed for as long as the panel stays open.
                GUIManager.Instance.IsShowSys = false;
            }
            timerlong += Time.deltaTime;
            // `timerlong` keeps growing after a notification arrives, but once `isConcent` is true
            // this check can no longer close the panel.
            if(timerlong >= 5f && !isConcent)
            {
                GUIFrontUIManager.Instance.CloseUI<UICtrlStartGuangGaoPanel>(false);
            }
            if(_guangGaoTime == 0)
            {
                return;
            }
            timer += Time.deltaTime;
            if(timer > 0f)
            {
                // `backNum` falls in step with `timer`, and the cast truncates toward zero for
                // display.
                backNum -= Time.deltaTime;
                _cachedView.num.text = ((int)backNum).ToString();
            }
            // Closes 0.1 s past the duration; for a duration of 3 this happens at about 3.1 s,
            // while `backNum` is near 0.9, which is why the label is forced to "0".
            if(timer  - _guangGaoTime >= 0.1f)
            {
                _cachedView.num.text = "0";
                timer = 0f;
                GUIFrontUIManager.Instance.CloseUI<UICtrlStartGuangGaoPanel>(false);
            }
        }
        public void IsSendFullGuanggao()
        {           
            // The image is shown only when the stored value already equals the current
            // `ProjectID`, so the first launch with a different stored value records the ID and
            // closes without showing anything.
            string versionnub = PlayerPrefs.GetString("开机版本号");
           
            if (versionnub == AppManager.Instance.ProjectID)
            {
                ShowImage();
            }
            else
            {
                PlayerPrefs.SetString("开机版本号", AppManager.Instance.ProjectID);
                GUIFrontUIManager.Instance.CloseUI<UICtrlStartGuangGaoPanel>(false);
            }
        }

        public void OnUpdateFullGaunggaoInfo(EActivity info)
        {                                                    
            // The URL is only saved to the cache here; it is displayed by `ShowImage` on a later
            // open, not now.
            _activity = info;
            isConcent = true;
            _guangGaoTime = AppManager.Instance.MarketData.FullGuanggaoTime;
            backNum = AppManager.Instance.MarketData.FullGuanggaoTime + 1;
            string url = AppManager.Instance.MarketData.FullGuanggaoUrl;
            if (url != null)
            {
                SaveImage(url);
            }
            else
            {
                SaveImage(string.Empty);
            }
        }

        public void OnUpdateFullGGInfo()
        {
            isConcent = true;
            _guangGaoTime = AppManager.Instance.MarketData.FullGuanggaoTime;
            backNum = AppManager.Instance.MarketData.FullGuanggaoTime + 1;
            string url = AppManager.Instance.MarketData.FullGuanggaoUrl;
            if (url != null)
            {
                SaveImage(url);
            }
            else
            {
                SaveImage(string.Empty);
            }
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        public void OnClick()
        {
            if (_activity != null)
            {
                StatisticsManager.Instance.SendStatiticsData(UILocation.Activity, _activity.id, 0);
                // Only fullscreen activities react to clicks; Article and Dav parse `param` with
                // `int.Parse`, which throws on non-numeric text, while Url passes it unchanged.
                if (_activity.type == EActivityType.Fullscreen)
                {
                    switch (_activity.smallType)
                    {
                        case ESmallAdvType.Article:
                            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.FullAdv,-1,ENewStatisticsArticleType.Blog,int.Parse(_activity.param),string.Empty);
                            InformationManager.Instance.OpenArticle(int.Parse(_activity.param));
                            break;
                        case ESmallAdvType.Url://打开传递链接
                            UniWebViewManager.Instance.OpenUrl(_activity.param);
                            break;
                        case ESmallAdvType.Dav://打开R视界
                            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.FullAdv,-1,ENewStatisticsArticleType.RSee,int.Parse(_activity.param),string.Empty);
                            InformationManager.Instance.OpenV(int.Parse(_activity.param));
                            break;
                    }
                }
            }
        }

        public void OnCloseClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this, false);
        }

        /// <summary>
        /// 保存图片地址
        /// </summary>
        public void SaveImage(string StartActivity)
        {
            // With no downloader instance nothing is written, so any URL cached earlier stays in
            // place.
            if(AsyncImageDownload.Instance == null)
            {
                return;
            }
            // A null or empty URL is stored as empty, which makes `ShowImage` close the panel on
            // the next open.
            if (!string.IsNullOrEmpty(StartActivity))
            {
                LocalCacheManager.SaveLocalInfo("FULLSCREENPIC", StartActivity, false);
            }
            else
            {
                LocalCacheManager.SaveLocalInfo("FULLSCREENPIC", string.Empty, false);
            }
        }

        /// <summary>
        /// 展示图片
        /// </summary>
        public void ShowImage()
        {
            string guanggaourl = LocalCacheManager.GetLocalInfo("FULLSCREENPIC",false);
            
            if (!string.IsNullOrEmpty(guanggaourl))
            {
                // If `GetImage` reports failure the panel closes; otherwise the image loads into
                // `StatrGuanggao`.
                bool isSuccess = AsyncImageDownload.Instance.GetImage(guanggaourl, _cachedView.StatrGuanggao);
                if (!isSuccess)
                {
                    GUIFrontUIManager.Instance.CloseUI<UICtrlStartGuangGaoPanel>(false);
                }
            }
            else
            {
                GUIFrontUIManager.Instance.CloseUI<UICtrlStartGuangGaoPanel>(false);
            }
        }
    }
}
