/*
 * Builds the getMonthData request. The Goodsid property's value is sent as goodsid, or 0 when
 * unset.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMarketMonthData : BaseHttpRequest
	{
		public PK_CS_GetMarketMonthData ()
		{
			action = "getMonthData";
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
