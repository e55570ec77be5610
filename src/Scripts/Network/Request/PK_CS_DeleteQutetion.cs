/*
 * Builds the deleques request and sends qid as the single form field.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_DeleteQutetion:BaseHttpRequest
	{
		public int qid;
		public PK_CS_DeleteQutetion ()
		{
			action = "deleques";
		}
		
		public override void Encode ()
		{
			AddFormDic ("qid", qid.ToString ());
		}
	}
}
