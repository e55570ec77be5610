/*
 * Binds one article record to a list row view, and assigning Data redraws the row straight away. A
 * null record hides the row. Clicking the row sends a statistics event whose type depends on which
 * screen is open, then asks InformationManager to open the article by its id.
 */
using UnityEngine;

namespace E
{
    public class UICtrlInformationListItem : UICtrlViewItemBase<UIViewItemInformationListItem>
    {
        public const int HEIGHT = 190;

        /// <summary>
        /// When true, UpdateItem hides the row's separator line. Set it before assigning Data,
        /// because only the Data setter applies it.
        /// </summary>
        public bool IsUnLine = false;
        private bool isToday = false;

        private EArticleItem _data;
        public EArticleItem Data
        {
            get { return _data; }
            set
            {
                // Every assignment, including null, redraws through UpdateItem, so assigning the
                // same record again refreshes the labels and image.
                _data = value; UpdateItem();
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }

            // Links the view back to this controller.
            _cachedView.uictrl = this;
            return true;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                _cachedView.line.gameObject.SetActive(!IsUnLine);
                isToday = _data.istoday;
                // Articles flagged as today show a fixed prefix plus only the time-of-day part of
                // pubtime, a 115-wide label and the new marker. Other articles show the
                // preformatted Pubdate string in a 120-wide label with the marker hidden.
                if (isToday)
                {
                    _cachedView.TimeLabel.text = "今天 " + CommonTools.getDateTime(_data.pubtime).TimeOfDay.ToString();
                    _cachedView.TimeLabel.width = 115;
                    _cachedView.tipnew.SetActive(true);
                }
                else
                {
                    _cachedView.tipnew.SetActive(false);
                    _cachedView.TimeLabel.text = _data.Pubdate;
                    _cachedView.TimeLabel.width = 120;
                }

                _cachedView.TitleLabel.text = _data.Title;
                _cachedView.bName.text = _data.Source;
                _cachedView.pageViews.text = _data.pageViews.ToString();
                _cachedView.CommentLabel.text = _data.Num.ToString();
                // Requests the article image into bTexture through ResourceManager, with no
                // completion or failure callbacks.
                ResourceManager.Instance.RetrieveUIMaterial(_data.Image, _cachedView.bTexture, null, null, false);

                _uiTrans.gameObject.SetActive(true);
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        public void OnClickArticle()
        {
            // Only the first open screen in this order chooses the statistics type. If none of the
            // three is open, no event is sent, but the article still opens below.
            if (MarketManager.Instance.IsOpen)
            {
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexNewNoticeButton, -1,(int)EStatisticsContentType.Article, _data.Id, string.Empty, null);
            }
            else if (InformationManager.Instance.IsOpen)
            {
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ZXNewNotice, -1, (int)EStatisticsContentType.Article, _data.Id, string.Empty, null);
            }else if(UICtrlMyFavorite.Instance.IsOpen)
            {
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MyCollection, -1,(int)EStatisticsContentType.Article, _data.Id, string.Empty, null);
      }
            InformationManager.Instance.OpenArticle(_data.Id);
        }
    }
}
