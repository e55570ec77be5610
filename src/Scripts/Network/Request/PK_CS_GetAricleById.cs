/*
 * Builds the getArticleById request. The value set through the write-only ArticleId is sent as
 * articleId, or 0 if unset.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetAricleById:BaseHttpRequest
	{
		
		public  PK_CS_GetAricleById ()
		{
			action = "getArticleById";
		}
		
		 int  _articleId ;
	
		public  int ArticleId {
			set {
				_articleId=value;
			}

		}
		
		public override void Encode ()
		{
			AddFormDic ("articleId", _articleId.ToString ());
		}
	}
}
