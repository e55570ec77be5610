/*
 * Fills one row of a market goods list from a GoodsInfo's market data. Setting Data stores the
 * value and redraws at once through UpdateItem. The row picks a red, green or gray background from
 * the sign of the change and flashes it when the shown price changes. It fills one extra label
 * according to the GoodsInfoType of the owning UICtrlGoodsInfo, and it shows an optional tinted
 * info banner. The uictrl field must be assigned before Data is set, because UpdateItem reads
 * uictrl.GoodsInfoType.
 */
using System;

namespace E
{
	public class UICtrlItemGoodsInfo : UICtrlViewItemBase<UIViewItemGoodsInfo> 
	{
		/// <summary>
		/// Owning list controller; UpdateItem reads its GoodsInfoType and OnItemClickHandler calls
		/// it back.
		/// </summary>
		public UICtrlGoodsInfo uictrl;

		private GoodsInfo _data;

		public override bool Init(UnityEngine.Transform parent, UnityEngine.Vector3 pos)
		{
            if (!base.Init(parent, pos))
            {
                return false;
            }
			// Links the view back to this controller so the view can reach it.
			_cachedView.uictrl = this;
			return true;
		}
		
		public GoodsInfo Data
		{
			get {return _data;}
			set 
			{
				_data = value;
				UpdateItem();
			} 
		}

		public void UpdateItem()
		{
			// Positive topdown gives a red background, negative gives green, and zero gives gray.
			if (_data.Marketinfo.topdown > 0) 
			{
				_cachedView.BgSprite.spriteName = "rednumbg";
				// The label still holds the previous price here, because it is overwritten only
				// after this check. The background fades from alpha 0.5 to 1 over 2 seconds only
				// when the price actually changed.
				if (!_cachedView.RecentPriceLabel.text.Equals(_data.Marketinfo.recentprice.ToString("R"))) 
				{
					_cachedView.BgSprite.alpha = 0.5f;
					TweenAlpha.Begin (_cachedView.BgSprite.gameObject, 2f, 1f);
				}
			} else if (_data.Marketinfo.topdown < 0)
			{
				_cachedView.BgSprite.spriteName = "oldgreennumbg";
				if (!_cachedView.RecentPriceLabel.text.Equals(_data.Marketinfo.recentprice.ToString("R"))) 
				{
					_cachedView.BgSprite.alpha = 0.5f;
					TweenAlpha.Begin (_cachedView.BgSprite.gameObject, 2f, 1f);
				}
			}
			else 
			{
				_cachedView.BgSprite.spriteName = "graynumbg";
			}
			_cachedView.RecentPriceLabel.text = _data.Marketinfo.recentprice.ToString("R");
			_cachedView.DealPriceLabel.text = _data.Marketinfo.code;
			_cachedView.NameLabel.text = _data.Marketinfo.name;
			
			// Only one of these five modes writes TopdownLabel; for any other type the label keeps
			// its old text. TopDown shows TopDownRate with a percent sign, while Topdown shows
			// topdown itself rounded to 2 places.
			if(uictrl.GoodsInfoType == EGoodsInfoType.TopDown)
			{
				_cachedView.TopdownLabel.text = _data.Marketinfo.TopDownRate.ToString() + "%";
			}
			else if(uictrl.GoodsInfoType == EGoodsInfoType.Topdown)
			{
				_cachedView.TopdownLabel.text = Math.Round(_data.Marketinfo.topdown,2).ToString();
			}
			else if(uictrl.GoodsInfoType == EGoodsInfoType.ChangeRate)
			{
				_cachedView.TopdownLabel.text = _data.Marketinfo.ChangeRate.ToString() + "%";
			}
			else if(uictrl.GoodsInfoType == EGoodsInfoType.Value)
			{
				_cachedView.TopdownLabel.text = CommonTools.GetYi(_data.Marketinfo.totalprice).ToString();
			}
			else if(uictrl.GoodsInfoType == EGoodsInfoType.DealPrice)
			{
				_cachedView.TopdownLabel.text = CommonTools.GetYi(_data.Marketinfo.dealprice).ToString();
			}

			// Expects a "#RRGGBB" string, so Substring(1, 2) skips the leading character. For
			// example, "#FF8000" parses to 255, 128 and 0, which gives the colour (1, 0.502, 0).
			if(!string.IsNullOrEmpty(_data.Marketinfo.color))
			{
				string r = _data.Marketinfo.color.Substring(1, 2);
				string g = _data.Marketinfo.color.Substring(3, 2);
				string b = _data.Marketinfo.color.Substring(5, 2);
				
				int red = int.Parse(r, System.Globalization.NumberStyles.HexNumber);
				int green = int.Parse(g, System.Globalization.NumberStyles.HexNumber);
				int blue = int.Parse(b, System.Globalization.NumberStyles.HexNumber);
				_cachedView.spritebg.color = new UnityEngine.Color(red / 255.0f, green / 255.0f, blue / 255.0f);
			}
			_cachedView.spriteInfo.text = _data.Marketinfo.info;			
			
			// The banner is visible only when showtime is positive and the info text is non-empty;
			// every other case hides it.
			if (_data.Marketinfo.showtime > 0 && !string.IsNullOrEmpty(_data.Marketinfo.info)) {
				_cachedView.spritebg.gameObject.SetActive(true);
			}
			else if (_data.Marketinfo.showtime <= 0 || string.IsNullOrEmpty(_data.Marketinfo.info)) {
				_cachedView.spritebg.gameObject.SetActive(false);
			}
		}
		
		public void OnGoodsClickHandler()
		{
			MarketManager.Instance.OpenGoodsPanel(_data.Marketinfo.goodsId);
		}

		public void OnItemClickHandler()
		{
			// Notifies the shared UICtrlGoodsInfo instance through GUIManager first, and then
			// tells this row's owner to handle a type click.
			UICtrlGoodsInfo UI = GUIManager.Instance.GetUI<UICtrlGoodsInfo>();
			UI.OnClickTishiHandler();
			uictrl.GoodsInfoTypeClick();
		}
	}
}
