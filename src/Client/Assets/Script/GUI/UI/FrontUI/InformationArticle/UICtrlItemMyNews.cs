/*
 * Controls one row of the my-news list. Assigning Data fills the row's view at once. A click hands
 * the article's image, id and title to the message panel, opens that panel, and sends a request
 * with the article id.
 */
using UnityEngine;
using E;

namespace E
{
    public class UICtrlItemMyNews : UICtrlViewItemBase<UIViewItemMyNews>
    {
        public const int HEIGHT = 238;
        private bool isToday = false;
        private EArticleItem _data;

        public EArticleItem Data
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


        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }

            // Links the view back to this controller so the view's OnClick can reach
            // OnClickNewsOne.
            _cachedView.uictrl = this;

            return true;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                _cachedView.TimeLabel.text = _data.Pubdate;
                _cachedView.tips.Tishi = _data.Num;
                ResourceManager.Instance.RetrieveUIMaterial(_data.Image, _cachedView.image);
                
                    _cachedView.TitleLabel.text = _data.Title;
                // With Num 0 the time label sits at y -70; any other count places it at y -43.
                _cachedView.TimeLabel.transform.localPosition = _data.Num == 0? new Vector3(340, -70, 0):new Vector3(340, -43, 0);
                _cachedView.CommentLabel.text = _data.Description;
                // Truncation needs both conditions: the label must be at least 465 wide and the
                // text longer than 17 characters, so a 30-character description shows its first 17
                // characters plus "...".
                if (_cachedView.CommentLabel.width >= 465 && _data.Description.Length > 17)
                {
                    _cachedView.CommentLabel.text = _data.Description.Substring(0, 17) + "...";
                }
            }
        }

        public void OnClickNewsOne()
        {
            if (_data != null)
            {
                // The panel's fields are filled in before OpenUI is called.
                UICtrlGetMyMessagepanel.Instance.ImgUrl = _data.Image;
                UICtrlGetMyMessagepanel.Instance.NoticeId = _data.Id;
                UICtrlGetMyMessagepanel.Instance.TitleName = _data.Title;
                GUIFrontUIManager.Instance.OpenUI<UICtrlGetMyMessagepanel>();
                AppManager.Instance.UserData.SendGetStartMyMessage(_data.Id);
            }
        }
    }
}
