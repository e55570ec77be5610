/*
 * Builds a uud request that sends profitrequestType as rt and goodsId as gi. Other classes reuse
 * uud with different fields.
 */
using UnityEngine;
using E;
using LitJson;

namespace E
{
	public class PK_CS_GetGoodsDealList:BaseHttpRequest
	{

		public int profitrequestType;
		public int goodsId;
		public PK_CS_GetGoodsDealList ()
		{
			action = "uud";
		}
		
		
		public override void Encode ()
		{   
			AddFormDic ("rt", profitrequestType.ToString ());
			AddFormDic ("gi", goodsId.ToString ());
		}
		
	}
}
