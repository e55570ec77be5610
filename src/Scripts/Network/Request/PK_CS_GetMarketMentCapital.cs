/*
 * Builds the egetinfo request and sends goodsid under the gid key.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMarketMentCapital:BaseHttpRequest
	{
		public int goodsid;
		public PK_CS_GetMarketMentCapital ()
		{
			action = "egetinfo";
		}
		
		public override void Encode ()
		{
			AddFormDic ("gid", goodsid.ToString ());
		}
	}
}
