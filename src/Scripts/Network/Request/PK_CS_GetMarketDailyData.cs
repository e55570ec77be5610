/*
 * Builds the gad request. The Goodsid property feeds the short gd key and is sent as 0 if never
 * set.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMarketDailyData : BaseHttpRequest
	{
		public PK_CS_GetMarketDailyData ()
		{
			action = "gad";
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
			AddFormDic ("gd", _goodsid.ToString ());
		}

	}
}
