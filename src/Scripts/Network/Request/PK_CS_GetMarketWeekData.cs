/*
 * Builds the getWeekData request, with the same shape as the month request but its own action.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMarketWeekData : BaseHttpRequest
	{
		public PK_CS_GetMarketWeekData ()
		{
			action = "getWeekData";
		}
		
		private int _goodsid;
		
		public int Goodsid {
			get {
				return _goodsid;
			}
			
			set {
				this._goodsid = value;
			}
		}
		
		public override void Encode ()
		{
			AddFormDic ("goodsid", _goodsid.ToString ());
		}

	}
}
