/*
 * Controls one main-tag button in the information index panel. Setting Tag stores the tag on the
 * view, shows the tag's display name and sizes the background from the label. IsSelect draws the
 * underline and the red or grey title colour. A click sends a statistics event carrying the tag,
 * then hands the tag to the owning panel's OnMainTagClick.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemInformationListButton : UICtrlViewItemBase<UIViewItemInformationListButton>
    {
        /// <summary>
        /// 主tag按钮
        /// </summary>

        public UICtrlInfomationIndexPanel uictrl;
        /// <summary>
        /// Also copied to the view's id field by the Tag setter.
        /// </summary>
        private int _tag;
        private bool _isSelected = false;

        public int Tag
        {
            set
            {
                _tag = value;
                // Setting the tag also redraws the title and background through UpdateItem.
                _cachedView.id = _tag;
                UpdateItem();
            }
        }

        public int LabelWidth
        {
            get
            {
                return _cachedView.TitleLabel.width;
            }
        }

        public bool IsSelect
        {
            set
            {
                _isSelected = value;
                // The underline's height is set from the label width at the time of the call plus
                // 2. It is set even when the button is deselected and the underline is hidden.
                _cachedView.LineSprite.GetComponent<UISprite>().height = _cachedView.TitleLabel.width+2;
                _cachedView.LineSprite.SetActive(_isSelected);
                if (_isSelected)
                {
                    _cachedView.TitleLabel.color = UIConstDefine.RedLabelColor;
                }
                else
                {
                    _cachedView.TitleLabel.color = UIConstDefine.GreyLabelColor;
                }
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

        /// <summary>
        /// 主Tag点击事件
        /// </summary>
        public void OnClickHandler()
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ZXNewNotice, _tag, -1, -1, string.Empty, null);
            // uictrl must be assigned by the owner before a click, because it is dereferenced here
            // without a check.
            uictrl.OnMainTagClick(_tag);
        }

       
        /// <summary>
        /// Tag分类
        /// </summary>
        public void UpdateItem()
        {
            _cachedView.TitleLabel.text = CommonTools.GetNoticeName(_tag);
            // The white background is made twice as wide as the title label.
            _cachedView.bg_white.width = _cachedView.TitleLabel.width * 2;

        }

    }
}
