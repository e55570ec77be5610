/*
 * Holds a full article record decoded from one JSON object: title, source, category ids and names,
 * keywords, publish date as text, and the body.
 */
namespace E
{
	public class EArticle : BaseHttpResponse
	{
		public int articleid;
		public string title;
		public string shorttitle;
		public string flag;
		public int click;
		public string source;
		public string writer;
		public int typeid;
		public string typename;

		public int typemainid;
		public string typemainname;
		public string keywords;
		public string pubdate;
		/// <summary>
		/// DecodeJson never fills this array, so it stays null unless other code sets it.
		/// </summary>
		public string[] defineattribute;
		public string description;
		public string articlecontent;
        public int num;
        /// <summary>
        /// The initial value lasts only until DecodeJson, which assigns topic from the topic key
        /// unconditionally.
        /// </summary>
        public string topic = "公告";

		public EArticle()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.articleid  = this.getInt(res, "articleid");
			this.title  = this.getStr(res, "title");
			this.shorttitle  = this.getStr(res, "shorttitle");
			this.flag  = this.getStr(res, "flag");
			this.click  = this.getInt(res, "click");
			this.source  = this.getStr(res, "source");
			this.writer  = this.getStr(res, "writer");
			this.typeid  = this.getInt(res, "typeid");
			this.typename  = this.getStr(res, "typename");
			this.typemainid  = this.getInt(res, "typemainid");
			this.typemainname  = this.getStr(res, "typemainname");
			this.keywords  = this.getStr(res, "keywords");
			// pubdate keeps the server's date string with no parsing.
			this.pubdate  = this.getStr(res, "pubdate");
			this.description  = this.getStr(res, "description");
			this.articlecontent  = this.getStr(res, "articlecontent");
			this.num = this.getInt(res, "num");
            this.topic = this.getStr(res, "topic");
		}
	}
}
