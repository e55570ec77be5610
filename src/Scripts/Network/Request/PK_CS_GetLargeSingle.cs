/*
 * Builds the dealbig request. The id field is sent under goodsId, alongside count.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetLargeSingle:BaseHttpRequest
	{
		public int id;
		public int count;
		public PK_CS_GetLargeSingle ()
		{
			action = "dealbig";
		}
		
		public override void Encode ()
		{
			AddFormDic ("goodsId", id.ToString ());
			AddFormDic ("count", count.ToString ());
		}
	}
}
