/*
 * Builds the getAllGoodsMarketInfoByDzp request. Dzpid is write-only, and an unset value is sent
 * as 0.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetAllGoodsByDzp:BaseHttpRequest
	{
		private int _dzpid;
		public PK_CS_GetAllGoodsByDzp ()
		{
			action = "getAllGoodsMarketInfoByDzp";
			
		}
		
		public int Dzpid {
			set {
				_dzpid = value;
			}

		}
		
		public override void Encode ()
		{
			AddFormDic ("dzpid", _dzpid.ToString ());
		}
	}
}
