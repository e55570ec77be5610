/*
 * One comment summary decoded from JSON, with a user id, a comment id, names and text.
 */
namespace E
{
	public class EOpenComment : BaseHttpResponse
	{
		public int useId;
		public int cid;
		/// <summary>
		/// DecodeJson never sets type, so it keeps its value unless assigned elsewhere; Copy does
		/// carry it.
		/// </summary>
		public EContentType type;
		public string useName;
		public string linkName;
		public string content;
		public EOpenComment()
		{
			
		}
		
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.useId = this.getInt(res,"uid");
			this.cid = this.getInt(res,"cid");
			this.useName = this.getStr(res, "useName");
			this.linkName = this.getStr(res, "linkName");
			this.content = this.getStr(res, "content");
		}
		
		public void Copy(EOpenComment comment)
		{
			this.type = comment.type;
			this.useId = comment.useId;
			this.cid = comment.cid;
			this.useName = comment.useName;
			this.linkName = comment.linkName;
			this.content = comment.content;
		}
}
}
