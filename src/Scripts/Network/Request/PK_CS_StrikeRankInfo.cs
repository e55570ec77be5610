/*
 * Builds the gdp request and sends dzpid as its only form field.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_StrikeRankInfo:BaseHttpRequest
	{
		public int dzpid;
		public PK_CS_StrikeRankInfo ()
		{
			action = "gdp";
		}
		
		public override void Encode ()
		{
			AddFormDic ("dzpid", dzpid.ToString ( ));
		}
	}
}
