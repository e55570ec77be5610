/*
 * Builds the sprit request; the id field is sent under the goodsid key.
 */
using UnityEngine;


namespace E
{
	public class PK_CS_GetStubSpriteInfo:BaseHttpRequest
	{
		public int id;
		public PK_CS_GetStubSpriteInfo ()
		{
			action = "sprit";
		}
		
		public override void Encode ()
		{
			AddFormDic ("goodsid", id.ToString ( ));
			
		}
	}
}
