/*
 * Builds the getGoodsMarketInfoById request. The write-only GoodsList string is passed as the id
 * field without conversion.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetGoodsMarketInfoById: BaseHttpRequest
	{
   
		string _goodsList;

		public string GoodsList {
			set {
				_goodsList=value;
			}

		}

		public PK_CS_GetGoodsMarketInfoById ()
		{
			action = "getGoodsMarketInfoById";
		}
		
		public override void Encode ()
		{
			AddFormDic ("id", _goodsList);
		}
	}
}
