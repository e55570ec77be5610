// D直播列表轮询
using UnityEngine;

namespace E
{
	/// <summary>
	/// One list item: the poster's name, text, time, id, thumbnail, count, open type and content
	/// type.
	/// </summary>
	public class EVItem : BaseHttpResponse
	{
		public string username;
		public string content;
		public long time;
		public int id;
		public string smallimage;
		public int num;
		public int openType;
		public EContentType type;
		public EVItem()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.username  = this.getStr(res, "username");
			this.content = this.getStr(res, "content");
			this.time = this.getLong(res, "time");
			this.id = this.getInt(res, "id");
			// smallimage is indexed directly, so the key must exist with a non-null value or
			// ToString fails.
			this.smallimage = res["smallimage"].ToString();
			this.num = this.getInt(res, "num");
			this.openType = this.getInt(res, "openType");
			this.type = (EContentType)this.getInt(res, "type");
		}
		
		/// <summary>
		/// openType is not copied, so a refreshed item keeps its own.
		/// </summary>
		public void Copy(EVItem item)
		{
			this.id = item.id;
			this.username = item.username;
			this.content = item.content;
			this.time = item.time;
			this.smallimage = item.smallimage;
			this.num = item.num;
			this.type = item.type;
		}
	}
}
