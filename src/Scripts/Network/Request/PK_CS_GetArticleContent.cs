/*
 * Builds the si request and sends id, plus the type field under the short key t.
 */
using UnityEngine;


namespace E
{
	public class PK_CS_GetArticleContent : BaseHttpRequest
	{
		public int id;
		public int type;
		public PK_CS_GetArticleContent ()
		{
			action = "si";
		}
		
		public override void Encode ()
		{
			AddFormDic ("id", id.ToString ());
			AddFormDic ("t", type.ToString ());
		}
	}
}
