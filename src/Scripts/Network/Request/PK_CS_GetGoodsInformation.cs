/*
 * Builds the ggsa request and sends goodsid under the key a.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetGoodsInformation:BaseHttpRequest
	{
		public int goodsid;
		public PK_CS_GetGoodsInformation ()
		{
			action = "ggsa";
		}
		
		public override void Encode ()
		{
			AddFormDic ("a", goodsid.ToString ());
		}
	}
}
