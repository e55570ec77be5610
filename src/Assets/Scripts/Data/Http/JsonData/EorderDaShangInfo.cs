/*
 * One tipping order record decoded from JSON, with its time kept as text rather than as a number.
 */
namespace E
{
	public class EorderDaShangInfo : BaseHttpResponse
	{
		public int id;
		public string image;
		public string username;
		public string timeInfo;
		public string title;
		public string content;
		public EContentType type;
		public EorderDaShangInfo()
		{
		}
		
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.image = this.getStr(res,"image");
			this.username = this.getStr(res, "username");
			this.timeInfo = this.getStr(res, "time");
			this.title = this.getStr(res, "title");
			this.content = this.getStr(res, "content");
			// type is an integer cast to EContentType.
			this.type = (EContentType)this.getInt(res, "type");
			this.id = this.getInt(res,"id");
		}
		
		/// <summary>
		/// Copies everything DecodeJson reads except id, so a refreshed record keeps its own id.
		/// </summary>
		public void Copy(EorderDaShangInfo info)
		{
			this.image = info.image;
			this.username = info.username;
			this.timeInfo = info.timeInfo;
			this.title = info.title;
			this.content = info.content;
			this.type = info.type;
		}
	}
}
