/*
 * Sets the "datachoose" action; Encode adds id and num as decimal-string form fields.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_DataCollectionAction:BaseHttpRequest
	{
		public int id;
		public int num;
		public PK_CS_DataCollectionAction ()
		{
			action = "datachoose";
		}
		
		public override void Encode ()
		{
			AddFormDic ("id", id.ToString ());
			AddFormDic ("num", num.ToString ());
		}
	}
}
