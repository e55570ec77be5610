/*
 * Draws one row of a price-distribution chart: the count, a bar whose width is scaled against
 * UICtrlPricePointsPanel.Instance.factor, the percentage, and a star on the row whose percent
 * equals the market's maximum.
 */
using System;
using UnityEngine;

namespace E
{
	public class UICtrlItemPricePoints : UICtrlViewItemBase<UIViewItemPricePoints>
	{
		private EPricePionts _data;

		public EPricePionts Data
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
			if(_data != null)
			{
				_cachedView.countLabel.text = _data.count.ToString();
				// The bar width is percent × 230 / factor, rounded; for example, 12.5 percent with
				// a factor of 25 gives 115 pixels.
				_cachedView.sprite.width = Mathf.RoundToInt(_data.percent * 230 / UICtrlPricePointsPanel.Instance.factor);
				_cachedView.percent.text = Math.Round(_data.percent,2) + "%";
				// Only this branch adds the star; it leaves ico as it is, while the other branch
				// hides ico.
				if(_data.percent == AppManager.Instance.MarketData.MaxValueOfPricePionts)
				{
					_cachedView.priceLabel.text = "[5c5c5c]" + _data.price + "[e03e3f]★";
				}
				else
				{
					_cachedView.priceLabel.text = "[5c5c5c]" + _data.price;
					_cachedView.ico.SetActive(false);
				}
			}
			else
			{
				// An empty row shows "--" with a full-width bar of 230.
				_cachedView.priceLabel.text = "--";
				_cachedView.countLabel.text = "--";
				_cachedView.sprite.width = 230;
				_cachedView.ico.SetActive(false);
			}
		}
	}
}
