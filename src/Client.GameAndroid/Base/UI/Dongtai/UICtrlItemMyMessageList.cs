/*
 * Shows one personal-message row: image, title, time and content, with a Look action for message
 * types that link somewhere. Assigning Data runs UpdateItem, which sets the texts and then calls
 * UpdateTrans. UpdateTrans stacks the labels upward from a fixed bottom point and sizes the
 * background from Height. Plain Message rows drop the line and Look label, use a shorter base
 * height and disable the background button. IsGetComment changes Height, so it should be set
 * before Data.
 */
namespace E
{
    using UnityEngine;

    public class UICtrlItemMyMessageList : UICtrlViewItemBase<UIViewItemMyMessageList>
    {
        private EMyMessageInfo _data;
        /// <summary>
        /// Adds 60 to Height when false.
        /// </summary>
        public bool IsGetComment = false;
        public UICtrlItemMyMessageList()
        {
        }

        public EMyMessageInfo Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                UpdateItem();
            }
        }

        /// <summary>
        /// Requires Data to be set. Example: a Message row with IsGetComment false gives 200 + 60 −
        /// 120 = 140, plus the content and title heights. An empty title also sets
        /// TitleLabel.height to 0 as a side effect, so it adds nothing.
        /// </summary>
        public int Height
        {
            get
            {
                int height = 200;
                
                if (!IsGetComment) {
                    height += 60;
                }

                if (_data.type == EMyMessageType.Message)
                {
                    height -= 120;
                }

                if (_cachedView.TitleLabel.text == string.Empty)
                {
                    _cachedView.TitleLabel.height = 0;
                }
                return height + _cachedView.ContentLabel.height + _cachedView.TitleLabel.height;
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

        public void UpdateItem()
        {
            if (_data != null)
            {
                _uiTrans.gameObject.SetActive(true);

                if (_data.type == EMyMessageType.Message)
                {
                    _cachedView.LineSprite.gameObject.SetActive(false);
                    _cachedView.LookLabel.gameObject.SetActive(false);

                    // Every Message refresh subtracts 90 from the current background height.
                    // UpdateTrans then sets it again from Height.
                    _cachedView.Bg.height -= 90;
                }

                ResourceManager.Instance.RetrieveUIMaterial(_data.imgurl, _cachedView.imgTexture);
                _cachedView.TitleLabel.text = _data.title;
                _cachedView.time.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.time));
                // The time background is 20 wider than the measured time text.
                _cachedView.timeBg.width = _cachedView.time.width+20;
                _cachedView.ContentLabel.text = _data.content;

                // Runs after the texts are set so that the label heights are current.
                UpdateTrans();
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        #region 响应事件

        /// <summary>
        /// Each message type opens its own target: Notices and Goods also send statistics, the
        /// article and Q&amp;A types go to OnMymessageClick, and "other" opens its url with a
        /// scheme prefix added, but only if the url is non-empty.
        /// </summary>
        public void OnClickLookHander()
        {
            if (_data != null)
            {
                if (_data.type == EMyMessageType.Notices)
                {
                    StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MySystemNew, -1, 101, _data.parameter, string.Empty);
                    InformationManager.Instance.OpenArticle(_data.parameter);
                }
                if (_data.type == EMyMessageType.Goods) {

                    StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MySystemNew, -1, -1, -1,_data.parameter.ToString());
                    DongtaiManager.Instance.OnLinkClick(EContentType.Goods, _data.parameter);
                    StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.MySystemNew, -1, -1, -1,_data.parameter.ToString());
                }
                if (_data.type == EMyMessageType.DavArtical) {
                    DongtaiManager.Instance.OnMymessageClick(_data.type, _data.parameter);

                }
                if (_data.type == EMyMessageType.Interlocution)
                {
                    DongtaiManager.Instance.OnMymessageClick(_data.type, _data.parameter);
                }
                if (_data.type == EMyMessageType.Answer) {
                    DongtaiManager.Instance.OnMymessageClick(_data.type, _data.parameter);
                }
                if (_data.type == EMyMessageType.other)
                {
                    if (_data.url != null && _data.url != string.Empty)
                    {
                        UniWebViewManager.Instance.OpenUrl("http://"+_data.url);
                    }
                }
            }


        }
        #endregion

        private void UpdateTrans()
        {
            if (_data.type != EMyMessageType.Message)
            {
                _cachedView.LookLabel.transform.localPosition = new Vector3(-550, 60);
                Vector3 pos = _cachedView.LookLabel.transform.localPosition + Vector3.up * 32f;

                _cachedView.LineSprite.transform.localPosition = pos;
                pos += Vector3.up * 10f;

                pos += Vector3.up * _cachedView.ContentLabel.height;

                _cachedView.ContentLabel.transform.localPosition = pos;
                pos += Vector3.up * 30f;

                _cachedView.InfoLabel.transform.localPosition = pos;
                pos += Vector3.up * _cachedView.TitleLabel.height;
                _cachedView.TitleLabel.transform.localPosition = pos;

                _cachedView.Bg.height = Height+20;

                _cachedView.Line.transform.localPosition = pos + Vector3.up * 92+ Vector3.left * 143;
            }
            if (_data.type == EMyMessageType.Message)
            {
                UIButton bg = _cachedView.Bg.gameObject.GetComponent<UIButton>();
                bg.enabled = false;
                // Message rows start lower, at y 40, with no Look label or line below the content.
                Vector3 pos = new Vector3(-550, 40);

                pos += Vector3.up * _cachedView.ContentLabel.height;

                _cachedView.ContentLabel.transform.localPosition = pos;
                pos += Vector3.up * 30f;

                _cachedView.InfoLabel.transform.localPosition = pos;
                pos += Vector3.up * _cachedView.TitleLabel.height;
                _cachedView.TitleLabel.transform.localPosition = pos;
                _cachedView.Bg.height = Height+20;
                _cachedView.Line.transform.localPosition = pos + Vector3.up * 64 + Vector3.left * 143;
            }
        }
    }

}
