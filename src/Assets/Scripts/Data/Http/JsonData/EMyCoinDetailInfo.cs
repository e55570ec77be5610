/*
 * One coin balance change record, decoded from JSON, with its label, text, time and amount.
 */
namespace E
{
	public class EMyCoinDetailInfo : BaseHttpResponse
	{
		public int id;
		public string title;
		public string content;
		public long time;
		public int changnum;
		
		public EMyCoinDetailInfo()
		{
			
		}
		
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.id = this.getInt(res,"id");
			// The title is read from the labe key.
			this.title = this.getStr(res, "labe");
			this.content = this.getStr(res, "content");
			this.time = this.getLong(res, "mtime");
			this.changnum = this.getInt(res, "mnum");
		}
		
		/// <summary>
		/// Leaves title unchanged while copying id, content, time and changnum.
		/// </summary>
		public void Copy(EMyCoinDetailInfo detail)
		{
			this.id = detail.id;
			this.content = detail.content;
			this.time = detail.time;
			this.changnum = detail.changnum;
		}
	}
}
