/*
 * Builds the disprice request and sends goodsid under the goodsId key.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetPricePionts:BaseHttpRequest
	{
		public int goodsid;
		public PK_CS_GetPricePionts ()
		{
			action = "disprice";
		}
		
		public override void Encode ()
		{
			AddFormDic ("goodsId", goodsid.ToString ());
		}
	}
}
