/*
 * Builds the moneyinfo request and sends num before id, both 0 when unset.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetMyCoinDetailInfo : BaseHttpRequest
	{
		public int id;
		public int num;
		public PK_CS_GetMyCoinDetailInfo ()
		{
			action = "moneyinfo";
		}
		
		public override void Encode ()
		{
			AddFormDic ("num", num.ToString ());
			AddFormDic ("id", id.ToString ());
		}
	}
}
