/*
 * Shows an order summary built from the goods record in the user data: goods name, quantity, and
 * delivery contact and address. The background grows with the address label's height, and
 * scrolling is enabled only when the result exceeds 1044. Confirming sends the exchange request
 * and disables the confirm collider until the next open re-enables it.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlHBGoodsInfortionPanel : UICtrlViewRelateBase<UIViewHBGoodsInfortionPanel>
    {
        #region Fields

        private EHBGoodsInfo _data;
        #endregion

        #region UICtrlBase overrides

        public override void Awake()
        {
            SetAnimInfoHomePageChildPageNew();
        }

        public override bool Init()
        {
            if (!base.Init())
                return false;
            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            _data = AppManager.Instance.UserData.HBGoods;
            UpdateAddress();
            _cachedView.surebutton.enabled = true;
            return true;
        }

        public void UpdateAddress()
        {
            if (!_isInit || !_isOpen)
                return;
            // Nothing is drawn when the user data holds no goods record.
            if (_data == null)
                return;
            _cachedView.goodsName.text = _data.title;
            _cachedView.num.text = _data.num.ToString();
            _cachedView.userName.text = _data.username;
            _cachedView.telephone.text = _data.telephone;
            _cachedView.zipcode.text = _data.zipcode;
            _cachedView.address.text = _data.address;
            // The ground is 558 plus the address height, and the background adds 150 more. An
            // address of height 400 gives a ground of 958 and a background of 1108, which turns
            // scrolling on; an address of height 300 gives 1008, which leaves it off.
            _cachedView.ground.height = 558 + _cachedView.address.height;
            _cachedView.bg.height = _cachedView.ground.height + 150;
            IsLimitScroll();
        }

        public void IsLimitScroll()
        {
            _cachedView.scrollview.enabled = _cachedView.bg.height > 1044;
        }

        public void OnClickSureHandler()
        {
            AppManager.Instance.UserData.SendExchangeGoods(_data);
            // Blocks further taps until Open enables the collider again.
            _cachedView.surebutton.enabled = false;
        }

        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this, false);
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
                OnReturnClickHandler();
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
        #endregion
    }
}
