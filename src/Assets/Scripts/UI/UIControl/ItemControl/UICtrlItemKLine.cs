/*
 * Draws one candlestick of a K-line graph from a KDealData. A thin LineSprite spans the low to
 * high range, and a BarSprite spans open to close. Both are placed by the owning graph's MinValue
 * and Factor. Kdealctrl, Width and LineWidth must be set before Data, because the setter hands the
 * data to the view and redraws at once.
 */
using System.Linq;
using UnityEngine;

namespace E
{
	public class UICtrlItemKLine :  UICtrlViewItemBase<UIViewItemKLine>
	{
		public UICtrlKDealsGraph Kdealctrl;
		private int _width;
		private int _linewidth;
		private KDealData _data;

		public int Width
		{
			set {_width = value;}
		}
		
		public int LineWidth
		{
			set {_linewidth = value;}}

		public KDealData Data
		{
			get{ return _data;}
			set 
			{
				_data = value;
				_cachedView.Data = _data;
				// Stores the formatted date followed directly by topprice on the view.
				_cachedView.Date = CommonTools.getDateTime (_data.date).ToString () + _data.topprice;
				UpdateItem();
			}
		}

		public void UpdateItem()
		{
			_cachedView.LineSprite.width = _linewidth;
			_cachedView.BarSprite.width = _width;
			
			// The wick height is (top − low) × Factor, and its bottom sits at (low − MinValue) ×
			// Factor. For example, with low 10, top 12, MinValue 9 and Factor 20, the wick is 40
			// high starting at y 20.
			_cachedView.LineSprite.height = (int)((_data.topprice - _data.lowprice) * Kdealctrl.Factor);
			float y = (_data.lowprice - Kdealctrl.MinValue) * Kdealctrl.Factor;
			_cachedView.LineSprite.cachedTransform.localPosition = new Vector3(_cachedView.LineSprite.cachedTransform.localPosition.x, y);

			
			float dif = _data.closeprice - _data.openprice;
			int height = (int)(Mathf.Abs(dif) * Kdealctrl.Factor);
			// The body is clamped to at least 2 pixels so that an open equal to the close still
			// draws a visible bar.
			_cachedView.BarSprite.height = height < 2 ? 2 : height;

			// The body starts at the lower of open and close, measured from MinValue in the same
			// way as the wick.
			float height2 = (Mathf.Min(_data.openprice, _data.closeprice) - Kdealctrl.MinValue) * Kdealctrl.Factor;
			_cachedView.BarSprite.cachedTransform.localPosition = new Vector3(_cachedView.BarSprite.cachedTransform.localPosition.x, height2);
			
			
			// A close above the open is red, a close below it is green, and an equal close is
			// black; the wick always takes the body's colour.
			if (dif > 0)
			{
				_cachedView.BarSprite.spriteName = "redbar";
				_cachedView.LineSprite.spriteName = "redbar";
			}
			else if(dif < 0)
			{
				_cachedView.BarSprite.spriteName = "greenbar";
				_cachedView.LineSprite.spriteName = "greenbar";
			}
			else
			{
				_cachedView.BarSprite.spriteName = "line_black";
				_cachedView.LineSprite.spriteName = "line_black";
			}
		}
	}
}
