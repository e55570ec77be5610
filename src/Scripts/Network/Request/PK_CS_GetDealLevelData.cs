/*
 * Builds the getThreeLevelInfo request. The Goodsid property wraps a private field that Encode
 * sends under the goodsId key.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetDealLevelData:BaseHttpRequest
	{
		
		public PK_CS_GetDealLevelData ()
		{
			action = "getThreeLevelInfo";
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
			AddFormDic ("goodsId", _goodsid.ToString ());
		}
	}
}
