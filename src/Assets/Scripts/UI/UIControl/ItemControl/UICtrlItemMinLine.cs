/*
 * Draws one straight segment of a line chart with a single sprite. The sprite is placed at To,
 * stretched to the segment's length and rotated to match its direction. The colour argument picks
 * the sprite and, for blue and yellow, a depth that puts blue above yellow. From, To and Width
 * must be set before UpdateItem.
 */
using UnityEngine;

namespace E
{
	public class UICtrlItemMinLine :  UICtrlViewItemBase<UIViewItemMinLine>
	{
		private int _width;
		private Vector3 _from;
		private Vector3 _to;
		public int Width
		{
			set {_width = value;}
		}

		public Vector3 From
		{
			set {_from = value;}
		}

		public Vector3 To
		{
			set {_to = value;}
		}

		public void UpdateItem(ELineColor color)
		{

			switch (color)
			{
			case ELineColor.Blue:
				_cachedView.LineSprite.spriteName = "line_blue";
				_cachedView.LineSprite.depth = 3;
				break;
			case ELineColor.Yellow:
				_cachedView.LineSprite.spriteName = "line_yellow";
				_cachedView.LineSprite.depth = 2;
				break;
			case ELineColor.Red:
				_cachedView.LineSprite.spriteName = "line_red";
				break;
			case ELineColor.Green:
				_cachedView.LineSprite.spriteName = "line_green";
				break;
			case ELineColor.Black:
				_cachedView.LineSprite.spriteName = "line_black";
				break;
			case ELineColor.Orange:
				// Orange shares the yellow sprite but keeps the sprite's existing depth.
				_cachedView.LineSprite.spriteName = "line_yellow";
				break;
			case ELineColor.Purple:
				_cachedView.LineSprite.spriteName = "line_purple";
				break;
			default:
				break;
			}
			
			float xAxisDifference = _to.x - _from.x;
			float yAxisDifference = _to.y - _from.y;
			// Atan2 gives the segment angle in radians; 57.29578 converts it to degrees, and
			// adding 90 turns the sprite's height axis to lie along the segment.
			float angle = Mathf.Atan2(yAxisDifference, xAxisDifference) * 57.29578f + 90;
			// The length gets 1 pixel added. For example, From (0,0) to To (3,4) gives an angle of
			// 143.13 degrees and a height of 6.
			float distance = Mathf.Sqrt(Mathf.Pow(yAxisDifference, 2) + Mathf.Pow(xAxisDifference, 2)) + 1;
			if (distance < 0) {
				distance = 0;
			}
			
			_uiTrans.localPosition = _to;
			_cachedView.LineSprite.height = Mathf.RoundToInt(distance);
			_uiTrans.localEulerAngles = new Vector3(0, 0, angle);

			_cachedView.LineSprite.width = _width;
		}
	}
}
