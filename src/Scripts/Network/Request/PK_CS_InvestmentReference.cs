/*
 * Builds the investment request; rid is sent as id and count as num.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_InvestmentReference : BaseHttpRequest
	{
		public int rid;
		public int count;
		public PK_CS_InvestmentReference ()
		{
			action = "investment";
		}
		
		public override void Encode ()
		{
			AddFormDic ("id", rid.ToString ());
			AddFormDic ("num", count.ToString ());
		}
	}
}
