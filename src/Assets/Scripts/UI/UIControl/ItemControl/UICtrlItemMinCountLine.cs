/*
 * Draws one volume bar in a minute or five-minute deal graph. The bar height is Transactioncount
 * times the CountFactor of whichever graph controller is attached. Bars with no transactions are
 * hidden.
 */
using UnityEngine;

namespace E
{
	public class UICtrlItemMinCountLine :  UICtrlViewItemBase<UIViewItemMinCountLine>
	{
		public UICtrlMinDealGraph Mindealctrl;
		public UICtrlFiveMinDealGraph FiveMindealctrl;
		private MinDeal _data;
		private int _width;

		public MinDeal Data
		{
			set 
			{
				_data = value;
				UpdateItem();
			}
		}

		public int Width
		{
			set{_width = value;}
		}

		/// <summary>
		/// A positive dif is red; zero and negative values both use the green sprite.
		/// </summary>
		public void SetColor(float dif)
		{
			if(dif > 0)
			{
				_cachedView.BarSprite.spriteName = "line_red";
			}
			else  if(dif < 0)
			{
				_cachedView.BarSprite.spriteName = "line_green";
			}
			else
			{
				_cachedView.BarSprite.spriteName = "line_green";
			}
		}

		/// <summary>
		/// UpdateItem sets the width back to _width at its end, so a width set here lasts only
		/// until the next UpdateItem.
		/// </summary>
		public void SetWith(bool isMagnifier)
		{
			if (isMagnifier)
			{
				_cachedView.BarSprite.width = 5;
			}
			else
			{
				_cachedView.BarSprite.width = 2;
			}
		}

		public void UpdateItem()
		{
			// A count below 1 hides the bar but still applies the width.
			if (_data.Transactioncount < 1)
			{
				_cachedView.BarSprite.gameObject.SetActive(false);
			}
			else
			{
				_cachedView.BarSprite.gameObject.SetActive(true);
				// Mindealctrl takes priority, and FiveMindealctrl is used only when Mindealctrl is
				// null; one of the two must be set.
				if (Mindealctrl != null)
				{
					_cachedView.BarSprite.height = (int)(_data.Transactioncount * Mindealctrl.CountFactor);
				}
				else
				{
					_cachedView.BarSprite.height = (int)(_data.Transactioncount * FiveMindealctrl.CountFactor);
				}
			}
			_cachedView.BarSprite.width = _width;
		}
	}
}
