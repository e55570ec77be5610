/*
 * Shows the article list for the current main tag and type as pooled rows, rebuilding it whenever
 * the update event fires after initialization; the more handler only asks the data store for
 * further articles.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [UICtrlBase]
    public class UICtrlInformationListPanel : UICtrlViewRelateBase<UIViewInformationListPanel>
    {
		UIItemPool<UICtrlInformationListItem> _itemPool = new UIItemPool<UICtrlInformationListItem>();
        public UICtrlInformationListPanel()
        {
        }

        public override void Awake()
        {
            base.Awake();
            AddListener("OnUpdateInformationArticleList", OnUpdateInformationArticleList);
			SetAnimInfoHomePageChildPageNew ();
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            _cachedView.uictrl = this;
            // Fills the list now rather than waiting for the next update event.
            OnUpdateInformationArticleList();

            _uiTrans.parent = InformationManager.Instance.UITrans;
            return true;
        }

        public void OnMoreClickHandler()
        {
            // Nothing here redraws the list; new rows appear only when
            // OnUpdateInformationArticleList runs.
            AppManager.Instance.InformationData.GetMoreArticleItemList(InformationManager.Instance.CurMainTag, InformationManager.Instance.CurType);
        }

        void OnUpdateInformationArticleList()
        {
            if (!_isInit)
            {
                return;
            }

            List<EArticleItem> itemList = AppManager.Instance.InformationData.GetArticleItemList(InformationManager.Instance.CurMainTag, InformationManager.Instance.CurType);
			// Hiding every pooled row first keeps rows beyond a shorter new list from staying
			// visible.
			_itemPool.SetActive (false);
            for (int i = 0; i < itemList.Count; i++)
            {
				// Rows stack downward 58 units apart, so row 3 sits at y = -174.
				UICtrlInformationListItem itemCtrl = _itemPool.GetItem(i, _cachedView.ItemRoot, new Vector3(0f, i * (-58f)));
                itemCtrl.Data = itemList[i];
				itemCtrl.Visible = true;
            }
        }
    }
}
