/*
 * Builds a uud request that carries rt, the dzpid field under id, and goodsid under gi.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetProfitGoodsInfoOfDzp:BaseHttpRequest
	{
		public int type;
		public int dzpid;
		public int goodsid;
		public PK_CS_GetProfitGoodsInfoOfDzp ()
		{
			action = "uud";
		}
		public override void Encode ()
		{
			AddFormDic ("rt", type.ToString ( ));
			AddFormDic ("id",dzpid.ToString ( ));
			AddFormDic ("gi",goodsid.ToString ( ));
			
		}
	}
}
