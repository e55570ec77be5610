/*
 * Builds the ansorrep request. qid and aid go as decimal text, then content passes through
 * WriteUTF.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_WriteAnswer:BaseHttpRequest
	{
		public string content;
		public int aid;
		public int qid;
		public PK_CS_WriteAnswer ()
		{
			action = "ansorrep";
		}
		
		public override void Encode ()
		{
			AddFormDic ("qid", qid.ToString ());
			AddFormDic ("aid", aid.ToString ());
			AddFormDic ("content", WriteUTF (content));
		}
	}
}
