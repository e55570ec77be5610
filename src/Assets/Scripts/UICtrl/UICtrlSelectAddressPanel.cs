/*
 * An address picker that lists the user's addresses as pooled rows of varying height. Open only
 * asks UserData.GetMyAddress for data; the "UpdateItemAddress" message redraws the list from
 * UserData's AddressList goods. After a delete, the "OnUpdatedDeleteAddress" message scrolls the
 * list by DeleteHeight or resets it. Instance is set in Init, so it stays null until the panel has
 * initialised. Close hides every row.
 */
namespace E
{
    using UnityEngine;
    using System.Collections.Generic;

    /// <summary>
    /// 地址选择页面
    /// </summary>
    [UICtrlBaseAttribute]
    public class UICtrlSelectAddressPanel : UICtrlViewRelateBase<UIViewSelectAddressPanel>
    {
        /// <summary>
        /// Assigned in Init rather than looked up lazily through GUIManager.
        /// </summary>
        static UICtrlSelectAddressPanel _instance;
        UIItemPool<UICtrlItemAddressList> _addressItemPool = new UIItemPool<UICtrlItemAddressList>();

        /// <summary>
        /// How far to shift the list after a delete; set from outside through DeleteHeight.
        /// </summary>
        int _deleteHeight;
        public UICtrlSelectAddressPanel()
        {

        }
        public static UICtrlSelectAddressPanel Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// 上移高度
        /// </summary>
        public int DeleteHeight
        {
            get { return _deleteHeight; }
            set { _deleteHeight = value; }
        }
        /// <summary>
        /// 加载时，执行一次
        /// </summary>
        public override void Awake()
        {
            this.SetAnimInfoHomePageChildPageNew();
            this.AddListener("UpdateItemAddress", UpdateItemAddress);
            this.AddListener("OnUpdatedDeleteAddress", OnUpdatedDeleteAddress);
        }
        /// <summary>
        /// 加载时，执行一次
        /// </summary>
        public override bool Init()
        {
            if (!base.Init())
                return false;
            _instance = this;
            this._cachedView.uictrl = this;
            return true;
        }
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            // Only requests data; the drawing happens in UpdateItemAddress, through the listener
            // registered in Awake.
            AppManager.Instance.UserData.GetMyAddress();
            return true;
        }
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
                return false;
            // Hides the rows on close so old addresses are not shown if the panel reopens before
            // the redraw.
            _addressItemPool.SetActive(false);
            return true;
        }

        public void OnUpdatedDeleteAddress()
        {
            // The gap is how far ItemRoot sits above y -236. At y 64 the gap is 300, so a
            // DeleteHeight of 120 springs ItemRoot down to -56. At y -176 the gap is 60, which is
            // not above 120, so the scroll view is reset instead.
            float height = _cachedView.ItemRoot.localPosition.y - -236;
            if (height > _deleteHeight)
            {

                // SpringPanel animates ItemRoot toward the target instead of jumping there; the
                // last argument is the spring strength.
                SpringPanel.Begin(_cachedView.ItemRoot.gameObject, _cachedView.ItemRoot.localPosition + Vector3.down * _deleteHeight, 10);
            }
            else
            {
                _cachedView.ScrollView.ResetPosition();
            }
        }
        /// <summary>
        /// 更新地址列表
        /// </summary>
        public void UpdateItemAddress()
        {
            // Ignored unless the panel is initialised and open, so messages that arrive while it
            // is closed draw nothing.
            if (!this._isInit || !this._isOpen)
                return;
            this._addressItemPool.SetActive(false);
            List<EHBGoodsInfo> AddressList = AppManager.Instance.UserData.GetHBGoodsByType(HBGoodsType.AddressList);
            Vector3 origin = new Vector3(0f, 0f, 0f);
            // Each row is placed using the previous rows' own heights: rows 120 and 150 high go at
            // y 0 and y -120, and the next row starts at -270.
            for (int i = 0; i < AddressList.Count; ++i)
            {
                var item = this._addressItemPool.GetItem(i, this._cachedView.ItemRoot, origin);
                item.Data = AddressList[i];

                origin += Vector3.down * item.Height;
            }
        }
        public void SetDefaultSuccess()
        {
            if (!this._isInit || !this._isOpen)
                return;
            // Redraws the list under the same guard as UpdateItemAddress.
            UpdateItemAddress();
        }
        /// <summary>
        /// 新增加地址
        /// </summary>
        public void OnClickNewAddressHandler()
        {
            GUIFrontUIManager.Instance.OpenUI<UICtrlEditorAddressPanel>(null, false);
        }
        /// <summary>
        /// 退回到红包页面
        /// </summary>
        public void OnReturnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this, false);
        }
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
                this.OnReturnClickHandler();
        }
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
    }
}
