/*
 * Builds a uud request with rt, gi and the ids string, which is passed through unchanged.
 */
using UnityEngine;
using E;

namespace E
{
	public class PK_CS_GoodsDealDelete:BaseHttpRequest
	{
		public int profitrequestType;
		public int goodsId;
		public string ids;
		public PK_CS_GoodsDealDelete ()
		{
			action = "uud";
		}
		
		public override void Encode ()
		{
			AddFormDic ("rt",profitrequestType.ToString ( ));
			AddFormDic ("gi", goodsId.ToString ( ));
			AddFormDic ("ids", ids);
		}
	}
}
