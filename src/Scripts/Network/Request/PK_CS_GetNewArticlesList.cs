/*
 * Builds the getNewArticlesByDzp request from four integer fields, each sent under its own name.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetNewArticlesList : BaseHttpRequest
	{
		public int dzpid;
		public int articleclassify;
		public int count;
		public int articleid;
		public PK_CS_GetNewArticlesList ()
		{
			action = "getNewArticlesByDzp";
		}
		
		public override void Encode ()
		{
			AddFormDic ("dzpid", dzpid.ToString ());
			AddFormDic ("articleclassify", articleclassify.ToString ());
			AddFormDic ("count", count.ToString ());
			AddFormDic ("articleid", articleid.ToString ());
			// The w key is always sent with the literal text true, whatever the other fields hold.
			AddFormDic ("w", "true");
		}
		
	}
}
