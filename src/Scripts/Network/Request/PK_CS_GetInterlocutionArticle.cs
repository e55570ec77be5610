/*
 * Builds the galbq request from qid, num, id and one flag.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetInterlocutionArticle : BaseHttpRequest
	{
		public int num;
		public int id;
		public int qid;
		public bool iswaibu;
		public PK_CS_GetInterlocutionArticle ()
		{
			action = "galbq";
		}
		
		public override void Encode ()
		{
			AddFormDic ("qid", qid.ToString ());
			AddFormDic ("num", num.ToString ());
			AddFormDic ("id", id.ToString ());
			// iswaibu is sent under the isanswer key as "True" or "False".
			AddFormDic ("isanswer", iswaibu.ToString ());
		}
	}
}
