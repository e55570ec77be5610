/*
 * Builds the gmg request and sends t, id, num and page in that order, each 0 when unset.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetUpdateHBGoods:BaseHttpRequest
	{
		public int t;
		public int id;
		public int num;
		public int page; 
		public PK_CS_GetUpdateHBGoods ()
		{
			action = "gmg";
		}
		
		public override void Encode ()
		{
			AddFormDic ("t", t.ToString ( ));
			AddFormDic ("id", id.ToString ( ));
			AddFormDic ("num", num.ToString ( ));
			AddFormDic ("page", page.ToString ( ));
		}
	}
}
