/*
 * Holds one conversation row along with references to a head sprite and a head texture; this class
 * defines no JSON decoding.
 */
using UnityEngine;

namespace E
{
	public class EMyTalkInfo : BaseHttpResponse
	{
		public int otherUserId;
		public string title;
		public string content;
		public bool ishide;
		public UISprite headsprite;
		public UITexture headtexture;
		public bool isStick;
		public bool isAttation;
		public int count;
		public EMyTalkInfo()
		{
		}
		
		/// <summary>
		/// Shares the UI references with the source; title and isStick are not copied.
		/// </summary>
		public void Copy(EMyTalkInfo item)
		{
			this.otherUserId = item.otherUserId;
			this.content = item.content;
			this.ishide = item.ishide;
			this.headsprite = item.headsprite;
			this.headtexture = item.headtexture;
            this.isAttation = item.isAttation;
			this.count = item.count;
		}
	}
}
