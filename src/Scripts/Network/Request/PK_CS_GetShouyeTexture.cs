/*
 * Builds the gia request; the constructor sets only the action.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_GetShouyeTexture:BaseHttpRequest
	{
		public PK_CS_GetShouyeTexture ()
		{
			action = "gia";
		}
	}
}
