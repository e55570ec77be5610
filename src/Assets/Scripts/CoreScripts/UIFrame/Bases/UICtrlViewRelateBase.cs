/*
 * Binds a controller to its typed view and handles going back to the previous screen. Init casts
 * the base view to T and reports failure when no view is present. Destroy destroys the view's
 * GameObject and clears the reference. OnReturnEvent uses the shared GUIManager return list as a
 * stack: it drops the top entry and reopens the one beneath it through DongtaiManager.
 */
using UnityEngine;

namespace E {
    public class UICtrlViewRelateBase<T> : UICtrlBase where T : UIViewBase {
        protected T _cachedView;

        public override bool Init() {
            if (!base.Init()) {
                return false;
            }
            _cachedView = (T)_uiView;
            if (_cachedView == null) {
                return false;
            }
            return true;
        }

        public override void Destroy() {
            if (_cachedView != null) {
                UnityEngine.Object.Destroy(_cachedView.gameObject);
                _cachedView = null;
            }
        }

        public virtual void OnReturnEvent() {
            var returnList = GUIManager.Instance.returnList;
            // With fewer than two entries there is nothing to go back to, so the list is emptied
            // and this UI only closes.
            if (returnList == null || returnList.Count < 2) {
                if (returnList != null) {
                    returnList.Clear();
                }
                GUIFrontUIManager.Instance.CloseUI(this, false);
                return;
            }
            // The previous entry is read before the top is removed. For example, with entries [A,
            // B, C], B is reopened and C is removed.
            EReturnCach previous = returnList[returnList.Count - 2];
            returnList.RemoveAt(returnList.Count - 1);
            GUIFrontUIManager.Instance.CloseUI(this, false);
            DongtaiManager.Instance.OnReturnTypeClick(previous.type, previous.orderid);
        }
    }
}
