/*
 * Rank list header row: the Data setter fills only the main title, while SetTitle fills all three
 * title labels at once.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemRankTitle : UICtrlViewItemBase<UIViewItemRankTitle>
    {
        public string Data
        {
            set
            {
                _cachedView.TitleLabel.text = value;
            }
        }


        public void SetTitle(string title, string title1, string title2)
        {
            _cachedView.TitleLabel.text = title;
            _cachedView.TitleLabel1.text = title1;
            _cachedView.TitleLabel2.text = title2;
        }
    }
}
