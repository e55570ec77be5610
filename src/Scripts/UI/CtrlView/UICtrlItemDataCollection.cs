/*
 * Binds one article record to a row used in the investment-reference list and the data collection
 * list. Assigning Data redraws the row, and a null record hides it. The author avatar comes from
 * either a built-in icon id or a downloaded image, and the source name is shortened. A click sends
 * a statistics event chosen by the open screen, then opens the article as a reference or as a data
 * collection entry, depending on whether the investment-reference panel is open.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemDataCollection : UICtrlViewItemBase<UIViewItemDataCollection>
    {
        public const int HEIGHT = 220;
        private bool isToday = false;
        /// <summary>
        /// When true, UpdateItem hides the setbg object. Set it before assigning Data, since only
        /// UpdateItem applies it.
        /// </summary>
        public bool setBgState = false;
        private EArticleItem _data;
        public EArticleItem Data
        {
            get { return _data; }
            // Every assignment, including null, redraws through UpdateItem.
            set { _data = value; UpdateItem();}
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

        public void UpdateItem()
        {
            // The background toggle is applied even when Data is null.
            if (setBgState)
            {
                _cachedView.setbg.SetActive(false);
            }
            else
            {
                _cachedView.setbg.SetActive(true);
            }
            if (_data != null)
            {
                isToday = _data.istoday;
                // Today's articles show a fixed prefix plus the time of day of pubtime in a
                // 115-wide label. Older ones show Pubdate in a 120-wide label.
                if (isToday)
                {
                    _cachedView.TimeLabel.text = "今天 " + CommonTools.getDateTime(_data.pubtime).TimeOfDay.ToString();
                    _cachedView.TimeLabel.width = 115;
                }
                else
                {
                    _cachedView.TimeLabel.text = _data.Pubdate;
                    _cachedView.TimeLabel.width = 120;
                }
                // With no image, the network avatar is hidden and the sprite shows the icon
                // CommonTools.GetUserIcon returns for 17.
                if (_data.Image == null || _data.Image == string.Empty)
                {
                    _cachedView.userImg.gameObject.SetActive(false);
                    _cachedView.bSrpite.gameObject.SetActive(true);
                    _cachedView.bSrpite.spriteName = CommonTools.GetUserIcon(17);
                }
                else
                {
                    int id;
                    // A purely numeric Image is treated as a built-in icon id: for example "12"
                    // selects GetUserIcon(12). Any other text is downloaded into userImg. Exactly
                    // one of the two avatar objects stays visible.
                    bool isNet=!int.TryParse(_data.Image,out id);
                    if(isNet)
                    {
                      ResourceManager.Instance.RetrieveUIMaterial(_data.Image, _cachedView.userImg, null, null, false);
                    }else{
                        _cachedView.bSrpite.spriteName = CommonTools.GetUserIcon(id);
                    }
                    
                    _cachedView.userImg.gameObject.SetActive(isNet);
                    _cachedView.bSrpite.gameObject.SetActive(!isNet);
                }
                // The url field is loaded as the row's main image.
                ResourceManager.Instance.RetrieveUIMaterial(_data.url, _cachedView.image, null, null, false);
                _cachedView.TitleLabel.text = _data.Title;
                _cachedView.bName.text = _data.Source;
                // Source names longer than 6 characters are cut to their first 5 plus an ellipsis,
                // so a 7-character name becomes 5 characters and "...". A name of exactly 6
                // characters is shown whole.
                if (_data.Source.Length>6)
                {
                    _cachedView.bName.text = _data.Source.Substring(0,5)+"...";	
                }
                _cachedView.pageViews.text = _data.pageViews.ToString();
                _cachedView.CommentLabel.text = _data.Num.ToString();

                _uiTrans.gameObject.SetActive(true);
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }
      
        public void OnClickArticle()
        {
            // Clicks on an empty row do nothing.
            if (_data == null)
            {
                return;
            }
            if (MarketManager.Instance.IsOpen)
            {
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexNewNoticeButton, -1, (int)EStatisticsContentType.Article, _data.Id, string.Empty, null);
            }
            else if (InformationManager.Instance.IsOpen)
            {
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ZXNewNotice, -1, (int)EStatisticsContentType.Article, _data.Id, string.Empty, null);
            }
            else if (UICtrlMyFavorite.Instance.IsOpen)
            {
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyCollection, -1, (int)EStatisticsContentType.Article, _data.Id, string.Empty, null);
            }
            // The open state of the investment-reference panel picks which InformationManager call
            // opens the article.
            if (UICtrlInvestmentReferencePanel.Instance.IsOpen)
            {
                InformationManager.Instance.OpenReference(_data.Id);
            }
            else
            {
                InformationManager.Instance.OpenDataColotection(_data.Id);
            }
          
        }
    }
}
