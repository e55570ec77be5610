/*
 * Shows an activity banner image in a list. Assigning Data sets the texture height from the photo
 * field, picks one of two close buttons by IsDongtai, then hides the texture and reloads it from
 * bigphoto. OnClick logs the click and routes by activity type to an article, a URL or OpenV. The
 * per-screen statistic depends on which of three screens is open. OnClickHideButon tells the open
 * index panel to drop its advert. OnCloseDongtaiButton clears IsDongtai and broadcasts the change.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 列表gg类
    /// </summary>
    public class UICtrlItemSmallAdvTexture : UICtrlViewItemBase<UIViewItemSmallAdvTexture>
    {
        EActivity _data;

        public UICtrlItemSmallAdvTexture()
        {            
            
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

        /// <summary>
        /// The photo field holds the banner height as text. Null, empty or non-numeric text gives
        /// 110, and "150" gives 150. The explicit 110 in the else branch is needed because a failed
        /// TryParse sets h to 0.
        /// </summary>
        int smallHeight
        {
            get
            {
                int h = 110;
                if (_data.photo == null || _data.photo == string.Empty)
                {
                    return 110;
                }

                var b = int.TryParse(_data.photo, out h);
                if (b)
                {
                    return h;
                }
                else
                {
                    return 110;
                }
        
            }
        }

        public EActivity Data
        {
            get { return _data; }
            set
            {
                _data = value;
                // A null assignment returns early and leaves the previous image and buttons as
                // they were.
                if (_data == null)
                {
                    return;
                }

                _cachedView.Texture.height = smallHeight;

                // Banners with IsDongtai set use close2, whose handler OnCloseDongtaiButton clears
                // that flag. Other banners use close1.
                if (!_data.IsDongtai)
                {
                    _cachedView.close1.gameObject.SetActive(true);
                    _cachedView.close2.gameObject.SetActive(false);
                }
                else {
                    _cachedView.close1.gameObject.SetActive(false);
                    _cachedView.close2.gameObject.SetActive(true);
                }

                if (_data != null)
                {
                    // The texture stays hidden until the load callback re-enables it, so it only
                    // appears once the material has been retrieved.
                    _cachedView.Texture.gameObject.SetActive(false);
                    ResourceManager.Instance.RetrieveUIMaterial(_data.bigphoto, _cachedView.Texture, () => { _cachedView.Texture.gameObject.SetActive(true); });
                }
            }
        }

        //跳转
        public void OnClick()
        {
            if (_data != null)
            {
                // This general statistic is sent for every click, even when the type matches no
                // case below.
                StatisticsManager.Instance.SendStatiticsData(15, _data.id, 0);
                // param holds an article id for Article, a URL for Url, and a numeric id for Dav.
                // The numeric ids go through int.Parse and throw if not numeric.
                switch (_data.type)
                {
                    case EActivityType.Article:
                        // The first open screen in this order decides the statistic type. Article
                        // clicks use code 101, and the Dav branch uses 100. If none of these
                        // screens is open, no per-screen statistic is sent, but the article still
                        // opens.
                        if (UICtrlSelfOption.Instance.IsOpen)
                        {
                            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SmallAdvSelf, -1, 101, int.Parse(_data.param), string.Empty, null);
                        }
                        else if (MarketManager.Instance.IsOpen)
                        {
                            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SmallAdvMarket, -1, 101, int.Parse(_data.param), string.Empty, null);
                        }
                        else if (DongtaiManager.Instance.IsOpen)
                        {
                            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SmallAdvDynamic, -1, 101, int.Parse(_data.param), string.Empty, null);
                        }

                        InformationManager.Instance.OpenArticle(int.Parse(_data.param));
                        break;
                    case EActivityType.Url:
                        UniWebViewManager.Instance.OpenUrl(_data.param); //web地址
                        break;
                    case EActivityType.Dav:
                        if (UICtrlSelfOption.Instance.IsOpen)
                        {
                            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SmallAdvSelf, -1, 100, int.Parse(_data.param), string.Empty, null);
                        }
                        else if (MarketManager.Instance.IsOpen)
                        {
                            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SmallAdvMarket, -1, 100, int.Parse(_data.param), string.Empty, null);
                        }
                        else if (DongtaiManager.Instance.IsOpen)
                        {
                            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SmallAdvDynamic, -1, 100, int.Parse(_data.param), string.Empty, null);
                        }

                        InformationManager.Instance.OpenV(int.Parse(_data.param));
                        break;
                }
            }
        }

        //点击关闭按钮
        public void OnClickHideButon()
        {
            _uiTrans.gameObject.SetActive(false);

            // If the new market index panel is not open, the Cangpin panel is assumed to host the
            // banner.
            if (UICtrlNewOneMarketIndexPanel.Instance.isOpen())
            {
                UICtrlNewOneMarketIndexPanel.Instance.openAdv = false;
                UICtrlNewOneMarketIndexPanel.Instance.HideAdvMovePanel();
            }
            else
            {
                UICtrlCangpin.Instance.openAdv = false;
                UICtrlCangpin.Instance.HideAdvMovePanel();
            }

           
        }

        public void OnCloseDongtaiButton()
        {
            if (_data == null)
            {
                return;
            }

            // The flag is cleared on the shared EActivity before the broadcast, so
            // "OnUpdateDongtaiGG" listeners receive the updated object.
            _data.IsDongtai = false;
            _uiTrans.gameObject.SetActive(false);

            Messenger<EActivity>.Broadcast("OnUpdateDongtaiGG", _data);
        }

    }
}
