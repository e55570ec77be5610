/*
 * Draws one volume bar in a K-line deal graph. Its height is the deal amount scaled by the graph's
 * CountFactor, and its colour follows the sign of topdown. Kdealctrl and Width must be set before
 * Data, because the Data setter redraws at once.
 */
using UnityEngine;

namespace E
{
	public class UICtrlItemKCountLine :  UICtrlViewItemBase<UIViewItemKCountLine>
	{
		public UICtrlKDealsGraph Kdealctrl;
		private int _width;
		private KDealData _data;

		public int Width
		{
			set {_width = value;}
		}

		public KDealData Data
		{
			set 
			{
				_data = value;
				UpdateItem();
			}
		}

		public void UpdateItem()
		{
			_cachedView.BarSprite.width = _width;
			// The height is truncated to an int; for example, an amount of 1500 with a factor of
			// 0.02 gives 30 pixels.
			_cachedView.BarSprite.height = (int)(_data.amout * Kdealctrl.CountFactor);
			if(_data.topdown > 0.0f)
			{
				_cachedView.BarSprite.spriteName = "redbar";
			}
			else if(_data.topdown < 0.0f)
			{
				_cachedView.BarSprite.spriteName = "greenbar";
			}
			else
			{
				_cachedView.BarSprite.spriteName = "line_black";
			}
		}
	}
}
