/*
 * One memo decoded from JSON, with the id from id, the title from tit and the body from c.
 */
namespace E
{
	public class EMyMemoInfo : BaseHttpResponse
	{
		public int userId;
		public int memoId;
		public string title;
		public string content;
		public long time;

		public EMyMemoInfo()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.memoId  = this.getInt(res, "id");
			this.title  = this.getStr(res, "tit");
			this.content  = this.getStr(res, "c");
			this.time  = this.getLong(res, "time");
		}
		
		/// <summary>
		/// Updates only title, content and time, so memoId and userId stay as they were.
		/// </summary>
		public void Copy(EMyMemoInfo item)
		{
			this.title = item.title;
			this.content = item.content;
			this.time = item.time;
		}
	}
}
