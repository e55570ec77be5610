/*
 * A tab button in the rank panel. Tag stores a dzp id and redraws the label, showing "全部" (all)
 * for tag 0. It also reports the label's pixel length to the owning panel. IsSelect toggles the
 * underline and the red or grey colour. A click logs the tag and passes it to the panel's
 * OnMainTagClick.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemRankListButton : UICtrlViewItemBase<UIViewItemRankListButton>
    {
        /// <summary>
        /// Must be assigned before Tag is set, because UpdateItem writes uictrl.Distance and
        /// OnClickHandler calls into the panel.
        /// </summary>
        public UICtrlRankPanel uictrl;


        int _tag;
        public int Tag
        {
            set
            {
                _tag = value;
                UpdateItem();
            }
        }

        public float Width
        {
            get { return _cachedView.TitleLabel.width; }
        }

        public bool IsSelect
        {
            set          
            {
                _isSelected = value;
                
                // Underline length is character count times 30, matching the 30-point font, so a
                // two-character title gets 60.
                _cachedView.LineSprite.GetComponent<UISprite>().height = _cachedView.TitleLabel.text.Length * 30;
                _cachedView.LineSprite.SetActive(_isSelected);
                _cachedView.TitleLabel.color = _isSelected ? UIConstDefine.RedLabelColor : UIConstDefine.GreyLabelColor;
            }
        }

        bool _isSelected;

        public override bool Init(Transform parent, Vector3 pos)
        { 
            if (!base.Init(parent, pos))
            {
                return false;
            }
            _cachedView.uictrl = this;
            return true;
        }

        public void OnClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexRankButton, _tag, -1, -1, string.Empty, null);
            uictrl.OnMainTagClick(_tag);
        }

        //更新界面Item
        public void UpdateItem()
        {
            _cachedView.TitleLabel.fontSize = 30;
            _cachedView.TitleLabel.text = _tag == 0 ? "全部" : CommonTools.GetDzpName(_tag);

            // Reports the estimated label length to the panel, e.g. "全部" is two characters, giving
            // 60.
            uictrl.Distance = _cachedView.TitleLabel.text.Length * 30;
        }
    }
}
