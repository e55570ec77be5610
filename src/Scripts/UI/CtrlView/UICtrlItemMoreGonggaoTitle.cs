/*
 * Handles the "more" button on a section title by sending the information index panel to that
 * section.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemMoreGonggaoTitle : UICtrlViewItemBase<UIViewMoreGonggaoTitle>
    {
        public UIViewMoreGonggaoTitle uictrl;
        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }
            _cachedView.uictrl = this;
            return true;
        }

        public void OnMoreClickHandler(int id, int tag)
        {

            // Runs in this order on the index panel: the more-item handler, the switch to main tag
            // id, then the scroll to tag.
            UICtrlInfomationIndexPanel uictrl1 = GUIManager.Instance.GetUI<UICtrlInfomationIndexPanel>();
            uictrl1.OnMoreitemClickhandler();
            uictrl1.OnMainTagClick(id);
            uictrl1.ScrollMove(tag);
        }



    }
}
