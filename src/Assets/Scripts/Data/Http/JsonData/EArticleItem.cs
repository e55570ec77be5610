/*
 * Represents one article in a list, decoded from JSON and refreshable in place through Copy. Copy
 * carries every decoded field except url, and InvesId is neither decoded nor copied.
 */
namespace E
{
	public class EArticleItem : BaseHttpResponse
	{
		public int InvesId;
		public int Id;
		public string Title;
		public string Source;
		public string Pubdate;
		public int Dzpid;
		public string Description;
		public int Articleclassify;
        public int Num;
        public bool istoday;
        public long pubtime;
        public int pageViews;
        public string Image;
        public int uid;
        public string username;
        public string url;
		public EArticleItem()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.Id  = this.getInt(res, "id");
			this.Title  = this.getStr(res, "title");
			this.Source  = this.getStr(res, "source");
			// Pubdate keeps the server's date text, while pubtime holds the numeric timestamp.
			this.Pubdate  = this.getStr(res, "pubdate");
			this.Dzpid  = this.getInt(res, "dzpid");
			this.Description  = this.getStr(res, "description");
			this.Articleclassify  = this.getInt(res, "articleclassify");
            // num is read as a long and narrowed to int; in the default unchecked context, values
            // beyond the int range wrap instead of throwing.
            this.Num = (int)this.getLong(res, "num");
            this.istoday = this.getBool(res, "istoday");
            this.pubtime = this.getLong(res, "pubtime");
            this.pageViews = this.getInt(res, "pageviews");
            this.url = this.getStr(res, "url");
            this.Image = getStr(res, "image");
            this.uid = getInt(res, "uid");
            this.username = getStr(res, "username");
		}
		
		/// <summary>
		/// Leaves url and InvesId as they were, so a refreshed item keeps its own link.
		/// </summary>
		public void Copy(EArticleItem item)
		{
			this.Id = item.Id;
			this.Title = item.Title;
			this.Source = item.Source;
			this.Pubdate = item.Pubdate;
			this.Dzpid = item.Dzpid;
			this.Description = item.Description;
			this.Articleclassify = item.Articleclassify;
            this.Num = item.Num;
            this.istoday = item.istoday;
            this.pubtime = item.pubtime;
            this.pageViews = item.pageViews;
            this.Image = item.Image;
            this.uid = item.uid;
            this.username = item.username;
		}
	}
}
