/*
 * Shows one activity banner and opens its target when clicked. Assigning Data shows a placeholder
 * sprite and loads the banner's large photo, and the loader's first callback hides the placeholder
 * again. A click turns off the special-topic panel's drag effect and sends two statistics events.
 * It then dispatches on the activity type to open an article, a video content, a web URL, a panel,
 * a custom topic or a user homepage.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemSpecialBanner : UICtrlViewItemBase<UIViewItemSpecialBanner>
    {
        int id;//位置ID
        private EActivity _data;
        /// <summary>
        /// The position is set by the owner, and OnClick sends it as the id of the banner
        /// statistics event.
        /// </summary>
        public int PosId
        {
            set
            {
                id = value;
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }
            _cachedView.uictrl = this;
            return true;
        }
        public EActivity Data
        {
            get { return _data; }
            set
            {
                _data = value;
                // The placeholder is shown again on every assignment. With null data nothing is
                // loaded, so it stays visible.
                _cachedView.sprite.gameObject.SetActive(true);
                if (_data!=null) 
                {
                    ResourceManager.Instance.RetrieveUIMaterial(_data.bigphoto, _cachedView.Texture, () => {
                        _cachedView.sprite.gameObject.SetActive(false);
                    }, null, false);

                }
            }
        }

        public void OnClick()
        {
            if (_data != null)
            {  UICtrlSpecialTopicPanel.Instance.dragEffect=false;
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexBannerButton, -1, -1, id, string.Empty, null);
                // Sends a second statistics record with type code 15 and the activity id.
                StatisticsManager.Instance.SendStatiticsData(15, _data.id,0);
               
                switch ((EActivityType)_data.type)
                {
                   
                    // Fullscreen and Image banners send only the statistics events above.
                    case EActivityType.Fullscreen:
                        break;
                    case EActivityType.Image:
                        break;
                    case EActivityType.Article:
                        // For Article, Dav and PersonalHomePage, param must hold an integer id,
                        // because int.Parse throws on any other text.
                        StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexBannerButton, -1, (int)EStatisticsContentType.Article, int.Parse(_data.param), string.Empty, null);
                        
                        InformationManager.Instance.OpenArticle(int.Parse(_data.param));
                        break;

                    case EActivityType.Url:
                        // For Url, param is passed unchanged to the web view.
                        UniWebViewManager.Instance.OpenUrl(_data.param);
                        break;

                    case EActivityType.Dav:
                        StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexBannerButton, -1, (int)EStatisticsContentType.VContent, int.Parse(_data.param), string.Empty, null);
                        InformationManager.Instance.OpenV(int.Parse(_data.param));
                        break;
                    case EActivityType.TodayTopic:
                        GUIFrontUIManager.Instance.OpenUI<UICtrlTopicInformationPanel>(null, false);
                        break;
                    case EActivityType.DaPanFenXi:
                       GUIFrontUIManager.Instance.OpenUI<UICtrlMarketAnalysisPanel>(null, false);
                        break;
                    case EActivityType.DataChoose:
                        GUIFrontUIManager.Instance.OpenUI<UICtrlDataCollectionPanel>(null, false);
                        break;
                    case EActivityType.NewGongGao:
                        GUIFrontUIManager.Instance.OpenUI<UICtrlInfomationIndexPanel>(null, false);
                        break;
                    case EActivityType.TouZiGanHuo:
                        GUIFrontUIManager.Instance.OpenUI<UICtrlInvestmentReferencePanel>(null, false);
                        break;
                    case EActivityType.CustomTopic:
                        // CustomTopic uses the activity's own id rather than param.
                        AppManager.Instance.TopicData.OpenCustomTopicPanel(_data.id);
                        break;
                    case EActivityType.PersonalHomePage:
                        UserManager.Instance.OpenOhterUserInfoPanel(int.Parse(_data.param));
                        break;
                }
            }
        }
    }
}
