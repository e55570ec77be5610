/*
 * Shows one banner image and routes taps on it. Assigning Data hides the texture and shows it
 * again only when bigphoto finishes loading, so a tile with null data stays hidden. OnClick sends
 * two statistics records with PosId and the activity id. It then uses the activity type to open an
 * article, a web page or a dav page, each taken from param.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemAdvertisementTexture : UICtrlViewItemBase<UIViewItemAdvertisementTexture>
    {
        /// <summary>
        /// Banner slot position, sent with the click statistics.
        /// </summary>
        public int PosId;
        private EActivity _data;
        public EActivity Data
        {
            get { return _data; }
            set
            {
                _data = value;
                _cachedView.Texture.gameObject.SetActive(false);
                if (_data != null)
                {
                    ResourceManager.Instance.RetrieveUIMaterial(_data.bigphoto, _cachedView.Texture, () =>
                    {
                        _cachedView.Texture.gameObject.SetActive(true);
                    });
                }
            }
        }
        #region 覆盖函数
        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
                return false;
            _cachedView.uictrl = this;
            return true;
        }
        #endregion
        public void OnClick()
        {
            if (_data != null)
            {
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexBannerButton, -1, -1, PosId);
                StatisticsManager.Instance.SendStatiticsData(15, _data.id);
                // Types other than these three get only the two statistics calls above.
                switch (_data.type)
                {
                    // int.Parse throws a FormatException when param is not an integer, so nothing
                    // opens for such an entry; the Dav case behaves the same.
                    case EActivityType.Article:
                        //文章类
                        StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexBannerButton, -1, 101, int.Parse(_data.param));
                        InformationManager.Instance.OpenArticle(int.Parse(_data.param));
                        break;
                    case EActivityType.Url:
                        //Url
                        UniWebViewManager.Instance.OpenUrl(_data.param);
                        break;
                    case EActivityType.Dav:
                        //dav号
                        StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexBannerButton, -1, 100, int.Parse(_data.param));
                        InformationManager.Instance.OpenV(int.Parse(_data.param));
                        break;
                }
                
            }
        }
    }
}
