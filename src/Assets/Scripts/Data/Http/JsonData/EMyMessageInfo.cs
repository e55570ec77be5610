/*
 * One user message decoded from JSON, with its integer type cast to EMyMessageType.
 */
namespace E
{
	public class EMyMessageInfo : BaseHttpResponse
	{
		public int id;
		public string content;
		public EMyMessageType type;
		public long time;
		public string title;
		public int parameter;
		public string url;
		/// <summary>
		/// DecodeJson does not set imgurl, though Copy carries it over.
		/// </summary>
		public string imgurl;
		
		public EMyMessageInfo()
		{
			
		}
		
		public override void DecodeJson(LitJson.JsonData res)
		{	
			this.id = this.getInt(res,"id");
			// The enum cast accepts any integer, so an unknown type still becomes an
			// EMyMessageType value.
			this.type = (EMyMessageType)this.getInt(res, "type");
			this.title = this.getStr(res, "title");
			this.content = this.getStr(res, "content");
			this.time = this.getLong(res, "time");
			this.parameter = this.getInt(res, "parameter");
			this.url = this.getStr(res, "url");
		}
		
		/// <summary>
		/// Copies all eight fields, sharing string references.
		/// </summary>
		public void Copy(EMyMessageInfo mymessageinfo)
		{
			this.id = mymessageinfo.id;
			this.type = mymessageinfo.type;
			this.time = mymessageinfo.time;
			this.title = mymessageinfo.title;
			this.content = mymessageinfo.content;
			this.parameter = mymessageinfo.parameter;
			this.url = mymessageinfo.url;
			this.imgurl = mymessageinfo.imgurl;
		}
	}
}
