/*
 * Fills one popular-topic row with its title, writer, reward, comment and view counts and images.
 * Assigning Data redraws the row, and a null record hides it. A click clears the article panel's
 * title, records a statistics event and opens the topic by id.
 */
using UnityEngine;
using System;

namespace E
{
    public class UICtrlItemTopicList : UICtrlViewItemBase<UIViewItemTopicList>
    {
        /// <summary>
        /// When true, UpdateItem hides the separator line. Set it before assigning Data.
        /// </summary>
        public bool IsUnLine = false;
        private int _index;
        /// <summary>
        /// Stored for the owner. No method shown here reads it.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
            }
        }
        private PopularTopicInfo _data;
        public PopularTopicInfo Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateItem();
            }
        }

        /// <summary>
        /// Releases both textures the row loads, the big image and the writer avatar.
        /// </summary>
        public void Clear()
        {
            _cachedView.Icon.mainTexture = null;
            _cachedView.btexture.mainTexture = null;
    
        }

        public float Height
        {
            get
            {
                // The row height is fixed at 330, whatever the content.
                return 330;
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
                _cachedView.line.gameObject.SetActive(!IsUnLine);
                _cachedView.time.text = _data.pubtime;
                _cachedView.reward.text = _data.reward.ToString();
                _cachedView.bName.text = _data.writer;
                // Writer names longer than 6 characters are cut to 5 characters plus "...". A name
                // of exactly 6 characters is kept whole.
                if (_data.writer.Length>6)
                {
                    _cachedView.bName.text = _data.writer.Substring(0,5)+"...";
                }
                ResourceManager.Instance.RetrieveUIMaterial(_data.writerImg, _cachedView.btexture, null, null, false);
                _cachedView.TitleLabel.text = _data.title;
                _cachedView.CommentLabel.text = _data.commentnum.ToString();
                // The placeholder image shows until bigimage loads into Icon, and the loader's
                // first callback hides it.
                _cachedView.normabelImage.SetActive(true);
                ResourceManager.Instance.RetrieveUIMaterial(_data.bigimage, _cachedView.Icon, () => {
                    _cachedView.normabelImage.SetActive(false);
                }, null, false);
                _cachedView.pageViews.text = _data.pageviews.ToString();
                // Applies the base class LimitHeight to the title label with a value of 60.
                LimitHeight(_cachedView.TitleLabel, 60);
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        public void OnClick()
        {
            // Clicks on an empty row do nothing.
            if (_data != null)
            {
                UICtrlInformationArticle.Instance.Title = string.Empty;
                StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ZXHotTopic,-1,(int)EStatisticsContentType.SpecialTopic,_data.id,string.Empty,null);
                InformationManager.Instance.OpenTopic(_data.id);
            }
        }
    }
}
