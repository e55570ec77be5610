/*
 * Builds the gud request; the id field is sent under the userid key.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetProfitGoodsInfo:BaseHttpRequest
	{
		public int id;
		public PK_CS_GetProfitGoodsInfo ()
		{
			action = "gudr";
		}
		public override void Encode ()
		{
			AddFormDic ("userid", id.ToString ( ));
		}
	}
}
