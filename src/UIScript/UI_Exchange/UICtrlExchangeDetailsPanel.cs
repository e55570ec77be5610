/*
 * Shows one exchange record, read from UserData.HBGoods on open: image, title, price, count,
 * creation time and the contact and address fields. The background heights grow with the address
 * label's height, and scrolling is enabled only when the total height passes a fixed limit.
 * Closing asks UserData to clear the held goods record.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 个人兑换详情
    /// </summary>
	[UICtrlBase]
	public class UICtrlExchangeDetailsPanel : UICtrlViewRelateBase<UIViewExchangeDetailsPanel>
	{
		private EHBGoodsInfo _data;

		public UICtrlExchangeDetailsPanel(){}

		public override void Awake ()
		{
			SetAnimInfoHomePageChildPageNew ();
		}

		public override bool Init ()
		{
			if (!base.Init ()) {
				return false;
			}
			_cachedView.uictrl = this;
			return true;
		}
		
		public override bool Open (object value, bool ignoreAnim)
		{
			if (!base.Open (value, ignoreAnim)) {
				return false;
			}
			_data = AppManager.Instance.UserData.HBGoods;
			UpdateAddress ();
			return true;
		}
		
		public override bool Close (bool ignoreAnim)
		{
			if (!base.Close (ignoreAnim)) {
				return false;
			}
			// After this clear, reopening depends on HBGoods being set again, for example by a
			// history row's tap.
			AppManager.Instance.UserData.OnClearHBGoodsInfo();
			return true;
		}

		public void UpdateAddress()
		{
			if (!_isInit || !_isOpen) {
				return;
			}
			if(_data != null){
				ResourceManager.Instance.RetrieveUIMaterial(_data.detailsUrl,_cachedView.image,null,null,false);
				_cachedView.goodsName.text = _data.title;
				_cachedView.price.text = _data.money.ToString();
				_cachedView.num.text = _data.num.ToString();
				// Builds year-month-day hour:minute:second with no zero padding, so single-digit
				// parts show as one digit. getDateTime is called once for each part, on the same
				// createTime.
				_cachedView.exchangeTime.text = CommonTools.getDateTime(_data.createTime).Year.ToString() + "-" + CommonTools.getDateTime(_data.createTime).Month.ToString() + "-" + CommonTools.getDateTime(_data.createTime).Day.ToString() + " " + CommonTools.getDateTime(_data.createTime).Hour.ToString() + ":" +CommonTools.getDateTime(_data.createTime).Minute.ToString() + ":" +CommonTools.getDateTime(_data.createTime).Second.ToString();
				_cachedView.userName.text = _data.username ;
				_cachedView.telephone.text = _data.telephone ;
				_cachedView.zipcode.text = _data.zipcode;
				_cachedView.address.text = _data.address;
				// Heights add fixed margins to the address label height. For example, a 60-high
				// address gives a ground height of 522 and a bg height of 916, which is under
				// 1154, so the scroll view is disabled.
				_cachedView.ground.height = 462 + _cachedView.address.height;
				_cachedView.bg.height = _cachedView.ground.height + 394;
				IsLimitScroll();
			}
				
		}

		public void IsLimitScroll(){
			// Strictly greater, so a height of exactly 1154 keeps scrolling off.
			if(_cachedView.bg.height > 1154){
				_cachedView.scrollview.enabled = true;
			}else{
				_cachedView.scrollview.enabled = false;
			}
		}

		/// <summary>
		/// Closes this panel and opens UICtrlMyCoinPanel in its place.
		/// </summary>
		public void OnClickReturnIndexHandler ()
		{
			GUIFrontUIManager.Instance.CloseUI (this);
			GUIFrontUIManager.Instance.OpenUI<UICtrlMyCoinPanel> ();
		}
		public void OnReturnClickHandler ()
		{
				GUIFrontUIManager.Instance.CloseUI (this);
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
