/*
 * Builds a uud request that carries a full deal record under short keys, with rt sent first as in
 * the other uud requests.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetProfitInfo:BaseHttpRequest
	{
		public int id;
		public int profitrequestType;
		public int goodsId;
		public float price;
		public int count;
		public string time;
		public int dealtype;
		public bool ishare;
		
		public PK_CS_GetProfitInfo ()
		{
			action = "uud";
		}
		
		public override void Encode ()
		{
			AddFormDic ("rt", profitrequestType.ToString ( ));
			AddFormDic ("gi", goodsId.ToString ( ));
			// float.ToString uses the current culture, so the decimal separator follows the device
			// settings.
			AddFormDic ("p",price.ToString ( ));
			AddFormDic ("c",count.ToString ( ));
			// time passes through WriteUTF. ishare is sent as "True" or "False".
			AddFormDic ("ti",WriteUTF (time));
			AddFormDic ("dt",dealtype.ToString ( ));
			AddFormDic ("id",id.ToString ( ));
			AddFormDic ("is",ishare.ToString ( ));
		}
	}
}
