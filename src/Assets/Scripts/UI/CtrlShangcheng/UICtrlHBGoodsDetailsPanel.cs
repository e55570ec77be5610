/*
 * Shows one goods record from the user data, with a quantity picker that starts at zero on each
 * open. Every quantity change reruns the button check. The cost (quantity times price) is compared
 * with the coin count, then the off-shelf and sold-out flags are checked, in that order. Only when
 * all pass and the quantity is above zero is the button enabled and tinted red. Confirming writes
 * the whole-number quantity into the record and opens the address selection panel; a successful
 * close clears the goods info in the user data.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlHBGoodsDetailsPanel : UICtrlViewRelateBase<UIViewHBGoodsDetailsPanel>
    {
        #region Fields

        /// <summary>
        /// Button tints: grey (162, 162, 162) when exchange is blocked, red (224, 62, 63) when it
        /// is allowed.
        /// </summary>
        private static readonly Color DisabledColor = new Color(162f / 255f, 162f / 255f, 162f / 255f);
        private static readonly Color EnabledColor = new Color(224f / 255f, 62f / 255f, 63f / 255f);

        private EHBGoodsInfo _data;
        /// <summary>
        /// The chosen quantity, held as a float; the remove handler keeps it from going below zero.
        /// </summary>
        private float num;
        private float myCoin;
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
            // Reads the goods record from the user data on every open.
            _data = AppManager.Instance.UserData.HBGoods;
            num = 0f;
            // The button state is computed before the details are drawn, using the quantity just
            // reset to 0.
            OnRefreshHandler();
            OnUpdateDetails();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
                return false;
            Clear();
            return true;
        }

        public void Clear()
        {
            // Runs only after the base close succeeds, dropping the stored goods info.
            AppManager.Instance.UserData.OnClearHBGoodsInfo();
        }

        public void OnUpdateDetails()
        {
            if (!_isInit || !_isOpen)
                return;
            ResourceManager.Instance.RetrieveUIMaterial(_data.detailsUrl, _cachedView.image, null, null, false);
            _cachedView.title.text = _data.title.ToString();
            _cachedView.price1.text = _data.money.ToString();
            _cachedView.price1.transform.localPosition = new Vector3(-292f, -91f, 0f);
            _cachedView.detailsLabel.text = _data.content;
        }

        public void OnRefreshHandler()
        {
            _cachedView.num.text = num.ToString();
            // The coin count is converted to a float by formatting it as a string and parsing it
            // back.
            myCoin = float.Parse(AppManager.Instance.UserData.CoinNum.ToString());
            // For example, 3 items at 120 cost 360. With 300 coins, the first branch wins and the
            // button stays disabled whatever the other flags say.
            float cost = num * _data.money;

            bool canExchange = false;
            string buttonText = "立即兑换";
            if (cost > myCoin)
            {
                buttonText = "红币不足";
            }
            else if (_data.IsGoodsDown)
            {
                buttonText = "已下架";
            }
            else if (_data.IsGoods)
            {
                buttonText = "已兑完";
            }
            else
            {
                // Even when the goods are affordable and available, a quantity of zero keeps the
                // button off.
                canExchange = num > 0f;
            }

            // Disabling the collider stops the button from receiving clicks.
            _cachedView.button.enabled = canExchange;
            _cachedView.changSprite.color = canExchange ? EnabledColor : DisabledColor;
            _cachedView.changLabel.text = buttonText;
        }

        public void OnClickAddHandler()
        {
            if (!_isInit || !_isOpen)
                return;
            num++;
            OnRefreshHandler();
        }

        public void OnClickRemoveHandler()
        {
            if (!_isInit || !_isOpen)
                return;
            num--;
            // Clamps at zero, so repeated taps cannot make the quantity negative.
            num = num <= 0f ? 0f : num;
            OnRefreshHandler();
        }

        public void OnClickSureHandler()
        {
            // Truncates the float quantity to an int before the address panel opens.
            _data.num = (int)num;
            GUIFrontUIManager.Instance.OpenUI<UICtrlSelectAddressPanel>(null, false);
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
