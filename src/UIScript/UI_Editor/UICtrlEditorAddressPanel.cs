/*
 * Lets the user edit the contact name, telephone, postal code and address of the goods record held
 * in UserData.HBGoods. Opening fills the four inputs from that record only when its
 * IsUpdateAddress flag is set. Confirming checks each field for emptiness, copies the values back
 * into the record, clears the flag and sends them with the record's addressId. Update keeps the
 * address input's collider and the scroll view in step with the address label's width. Close
 * clears the flag and empties every input.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 编辑个人兑换详情
    /// </summary>
	[UICtrlBase]
	public class UICtrlEditorAddressPanel : UICtrlViewRelateBase<UIViewEditorAddressPanel>
	{
		private EHBGoodsInfo data;
		private float _lastSendTime = 0f;
		/// <summary>
		/// Address label width at which the wide layout was last applied; it starts at 300, below
		/// the 500 threshold, so the first wide width always triggers a layout.
		/// </summary>
		private int startWidth = 300;
		public UICtrlEditorAddressPanel(){}

		public override void Awake ()
		{
			SetAnimInfoHomePageChildPageNew ();
		}

		public override bool Init ()
		{
			if (!base.Init ()) {
				return false;
			}
			_uiTrans.parent = UserManager.Instance.UITrans;
			_cachedView.uictrl = this;
			return true;
		}
		
		public override bool Open (object value, bool ignoreAnim)
		{
			if (!base.Open (value, ignoreAnim)) {
				return false;
			}
			OnRefreshHandler ();
			return true;
		}
		
		public override bool Close (bool ignoreAnim)
		{
			if (!base.Close (ignoreAnim)) {
				return false;
			}
			Clear ();
			return true;
		}

		public override void Update ()
		{
			base.Update ();
			if (!_isInit || !_isOpen) {
				return;
			}
			// At 500 or wider, the collider grows by the excess width and the label and scroll
			// view shift left by half of it, but only when the width has changed since the last
			// pass. For example, width 560 gives a collider 580 wide and a shift of 30. Below 500,
			// the default size, center and zero offset are applied again on every frame.
			if(_cachedView.addressLabel.width >= 500){
				if(startWidth != _cachedView.addressLabel.width){
					float height = 520;
					height = height +  (_cachedView.addressLabel.width - 500);
					_cachedView.addressInput.GetComponent<BoxCollider>().size = new Vector3(height, 80, 0);
					// Integer division, so an odd excess rounds down: width 561 still shifts by
					// 30.
					int index = (_cachedView.addressLabel.width - 500)/2;

					SpringPanel.Begin(_cachedView.scrollview.gameObject, new Vector3(0,0,0) + Vector3.left*(float)index, 10);
					_cachedView.addressLabel.transform.localPosition = new Vector3(0,0,0) + Vector3.left*(float)index;
					startWidth = _cachedView.addressLabel.width;
				}
			}else{
				_cachedView.addressInput.GetComponent<BoxCollider>().size = new Vector3(520, 80, 0);
				_cachedView.addressInput.GetComponent<BoxCollider>().center = new Vector3(260, -10, 0);
				SpringPanel.Begin(_cachedView.scrollview.gameObject, new Vector3(0,0,0), 100);
				_cachedView.addressLabel.transform.localPosition = new Vector3(0,0,0);
			}

		}

		public void OnReturnClickHandler ()
		{
			GUIFrontUIManager.Instance.CloseUI (this);
		}

		public void OnClickSureHandler ()
		{
			// Rejects a confirm made within 3 real-time seconds of the time held in _lastSendTime.
			if (Time.realtimeSinceStartup - _lastSendTime < 3f) {
				UITipsManager.Instance.ShowMsg ("发送过于频繁，请稍后再试！");
				return;
			}

			// The checks run in order, so only the first empty field is reported and nothing is
			// sent.
			if(_cachedView.userNameInput.value == string.Empty || _cachedView.userNameInput.value == null ){
				UITipsManager.Instance.ShowMsg ("联系人不能为空");
			}else if(_cachedView.telephoneInput.value == string.Empty|| _cachedView.telephoneInput.value == null){
				UITipsManager.Instance.ShowMsg ("电话不能为空");
			}else if(_cachedView.zipcodeInput.value == string.Empty|| _cachedView.zipcodeInput.value == null){
				UITipsManager.Instance.ShowMsg ("邮编不能为空");
			}else if(_cachedView.addressInput.value == string.Empty|| _cachedView.addressInput.value == null){
				UITipsManager.Instance.ShowMsg ("地址不能为空");
			}else{
				// Writes the inputs into the shared record before the request, so a later details
				// view shows the edited values.
				GetGoogsInformation();
				AppManager.Instance.UserData.EditorAddressInfo (_cachedView.userNameInput.value, _cachedView.telephoneInput.value,_cachedView.zipcodeInput.value,_cachedView.addressInput.value,data.addressId);
			}
		}

		public void GetGoogsInformation(){
			if(data == null){
				return;
			}

			data.username = _cachedView.userNameInput.value;
			data.telephone = _cachedView.telephoneInput.value;
			data.zipcode = _cachedView.zipcodeInput.value;
			data.address = _cachedView.addressInput.value;

			// With the flag cleared, the next Open leaves the inputs alone unless something sets
			// the flag on the record again.
			data.IsUpdateAddress = false;
		}
		public void OnRefreshHandler ()
		{
			// Re-reads the shared record on every open. When the flag is false, the inputs keep
			// their current contents, which Clear left empty on the last Close.
			data = AppManager.Instance.UserData.HBGoods;
			if(data == null){
				return;
			}
			if(data.IsUpdateAddress == true){
				_cachedView.userNameInput.value = data.username;
				_cachedView.telephoneInput.value = data.telephone;
				_cachedView.zipcodeInput.value = data.zipcode;
				_cachedView.addressInput.value = data.address;
			}else{	

			}	
		}

		public void Clear(){
			if(data != null){
				data.IsUpdateAddress = false;
			}

			_cachedView.userNameInput.value = string.Empty;
			_cachedView.telephoneInput.value = string.Empty;
			_cachedView.zipcodeInput.value = string.Empty;
			_cachedView.addressInput.value = string.Empty;
		}
		public override void SwipeLeftEvent ()
		{
			if (_isOpen) {
				OnReturnClickHandler ();
			}
		}

		public override void AndroidReturnEvent ()
		{
			SwipeLeftEvent ();
		}
	}
}
