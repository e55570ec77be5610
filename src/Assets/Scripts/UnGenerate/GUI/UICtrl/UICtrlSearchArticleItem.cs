/*
 * One row of the article search results; assigning Data refreshes the row at once, and a null
 * value hides it. A click checks UICtrlSearchPanel's IndexSearch flag. When it is set, the click
 * opens the article through InformationManager and sends a search-notice statistic and a keyword
 * statistic carrying the user's phone number and the search text. Otherwise the click passes the
 * Id to DongtaiManager as a Dongtai link.
 */
using UnityEngine;

namespace E
{
    public class UICtrlSearchArticleItem : UICtrlViewItemBase<UIViewSearchArticleItem>
    {
        public const int HEIGHT = 119;
        private SearchArticleItem _data = null;
        public SearchArticleItem Data
        {
            set
            {
                _data = value;
                UpdateItem();
            }
            get { return _data; }
        }
        public UICtrlSearchArticleItem() { }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos)) return false;
            _cachedView.uictrl = this;
            return true;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                _cachedView.TitleLabel.text = _data.Title;
                _cachedView.TimeLabel.text = _data.Pubdate;
                _cachedView.DescriptionLabel.text = _data.Description;
                _cachedView.CommentLabel.text = _data.Num.ToString();
                // The comment icon sits 20 units left of the count label's x minus its rendered
                // width, so a longer count pushes it further left. For example, label x 300 and
                // width 40 give 240. The icon's y is kept and z becomes 0.
                _cachedView.commentSpriteTrans.localPosition = new Vector3(_cachedView.CommentLabel.transform.localPosition.x - _cachedView.CommentLabel.width - 20, _cachedView.commentSpriteTrans.localPosition.y);
                // Reactivates the row, since a null Data earlier may have hidden it.
                _uiTrans.gameObject.SetActive(true);
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        public void OnClickArticle()
        {
            if (UICtrlSearchPanel.Instance.IndexSearch)
            {
                InformationManager.Instance.OpenArticle(_data.Id);
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SearchNotice, -1, 101, _data.Id, string.Empty);
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SearchKeyWord, -1, -1, -1, AppManager.Instance.UserData.Telephoneno, UICtrlSearchPanel.Instance.SearchText);
            }
            else
            {
                DongtaiManager.Instance.OnLinkClick(EContentType.Dongtai, _data.Id);
            }
        }
    }
}
