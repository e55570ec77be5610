/*
 * Panel that lists MarketData.MyNewsList as pooled rows. It rebuilds the list on Open and whenever
 * the "UpdateMyNewsPanel" event fires; the listener is added in Awake and removed in Destroy. The
 * return button, the Android back key and a left swipe all end in OnReturnClick, which requests
 * user notice info and then closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using E;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlMyNewsListPanel : UICtrlViewRelateBase<UIViewMyNewsListPanel>
    {

        UIItemPool<UICtrlItemMyNews> _itemPools = new UIItemPool<UICtrlItemMyNews>();

        public override void Awake()
        {
            base.Awake();
            AddListener("UpdateMyNewsPanel", OnUpdateMyNewsList);
        }

        public override void Destroy()
        {
            RemoveListener("UpdateMyNewsPanel", OnUpdateMyNewsList);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // The scroll position is reset before the rows are rebuilt.
            _cachedView.scrollview.ResetPosition();
            OnUpdateMyNewsList();

            return true;
        }


        public void OnUpdateMyNewsList()
        {
            // Events that arrive before initialization are ignored.
            if (!_isInit)
            {
                return;
            }
            List<EArticleItem> articleList = AppManager.Instance.MarketData.MyNewsList;
            // Hides every pooled row before the rows for the current list are fetched by index.
            _itemPools.SetActive(false);
            Vector3 itemPos = Vector3.zero;
            for (int i = 0; i < articleList.Count; i++)
            {
                UICtrlItemMyNews item = _itemPools.GetItem(i, _cachedView.root, itemPos);
                // Rows stack downward 133 units apart: row 0 at y 0, row 1 at y -133, row 2 at y
                // -266.
                itemPos += Vector3.down * 133;
                item.Data = articleList[i];
            }
        }

        public void OnReturnClick()
        {
            HttpNetworkManager.Instance.SendGetUserNoticeInfoRequest();
            GUIFrontUIManager.Instance.CloseUI<UICtrlMyNewsListPanel>();
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            // Either flag is enough to trigger the return.
            if (_isInit || _isOpen)
            {
                OnReturnClick();
            }
        }
    }
}
