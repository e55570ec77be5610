/*
 * Runs a page where the user enters text and submits it through VData.SendAddDavArticle.
 * OnTextChanged keeps the background and touch area sized to the text. Return goes to the user
 * info page when logged in, or to login otherwise.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlDavArticlePanel : UICtrlViewRelateBase<UIViewDavArticlePanel>
    {
        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }

            return true;
        }
        public override void Destroy()
        {
            base.Destroy();
        }
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            _uiTrans.parent = UserManager.Instance.UITrans;
            return true;
        }
        public void OnReturnClickHandler()
        {
            if (AppManager.Instance.UserData.IsLogin)
            {
                UserManager.Instance.ReturnUserInfoPanel();
            }
            else
            {
                UserManager.Instance.OpenLoginPanel();
            }
        }
        public void OnSubmitClickHandler()
        {
            // Empty or null input is not sent.
            if (!string.IsNullOrEmpty(_cachedView.ContentInput.value))
            {
                AppManager.Instance.VData.SendAddDavArticle(_cachedView.ContentInput.value);
            }
        }
        public override void AndroidReturnEvent()
        {

            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }
        public void OnTextChanged()
        {
            // Above a label height of 500, the background is the label height plus 60, and the
            // collider is a square of that side. The collider is centred half its height down, so
            // its top stays at the origin. For example, a label of 600 gives a background of 660
            // and a collider 660 by 660 centred at y = -330. Otherwise everything is fixed at 560.
            if (_cachedView.ContentInput.label.height > 500)
            {
                _cachedView.BgSprite.height = _cachedView.ContentInput.label.height + 60;
                _cachedView.BoxCollider.size = new Vector3(_cachedView.BgSprite.height, _cachedView.BgSprite.height, 0);
                _cachedView.BoxCollider.center = new Vector3(0, -_cachedView.BoxCollider.size.y / 2, 0);
            }
            else
            {
                _cachedView.BgSprite.height = 560;
                _cachedView.BoxCollider.size = new Vector3(560, 560, 0);
                _cachedView.BoxCollider.center = new Vector3(0, -_cachedView.BoxCollider.size.y / 2, 0);
            }
        }
    }
}
