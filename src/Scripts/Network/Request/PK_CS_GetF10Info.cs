/*
 * Builds the ggf10a request and sends goodsid under the single-letter key a.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetF10Info : BaseHttpRequest
	{
		public int goodsid;
		public PK_CS_GetF10Info ()
		{
			action = "ggf10a";
		}
		
		public override void Encode ()
		{
			AddFormDic ("a", goodsid.ToString ());
		}
	}
}
