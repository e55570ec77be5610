/*
 * Builds the getDealCountInfo request. Encode sends goodsId, id and num as decimal text in that
 * order, and each defaults to 0.
 */
using UnityEngine;


namespace E
{
	public class PK_CS_DetailDataInfo : BaseHttpRequest
	{
		public int id;
		public int goodsId;
		public int num;
		public PK_CS_DetailDataInfo ()
		{
			action = "getDealCountInfo";
		}
		
		public override void Encode ()
		{
			AddFormDic ("goodsId", goodsId.ToString ());
			AddFormDic ("id", id.ToString ());
			AddFormDic ("num", num.ToString ());
		}
	}
}
