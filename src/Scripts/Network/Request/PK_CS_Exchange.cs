/*
 * Builds the eexgood request from an EHBGoodsInfo record. gid and info.num come from its numbers,
 * and the other info. fields are copied as given.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_Exchange:BaseHttpRequest
	{
		public EHBGoodsInfo data;
		public PK_CS_Exchange ()
		{
			action = "eexgood";
			
		}
		
		public override void Encode ()
		{
			// data must be assigned before Encode runs, or reading data.id throws.
			AddFormDic ("gid", data.id.ToString ( ));
			AddFormDic ("info.title", data.title);
			AddFormDic ("info.num", data.num.ToString());
			AddFormDic ("info.username", data.username);
			AddFormDic ("info.telephone",  data.telephone);
			AddFormDic ("info.zipcode", data.zipcode);
			AddFormDic ("info.adress",data.address);
			
		}
	}
}
