/*
 * Models one feed item with its linked content, reward totals and attached image URLs, decoded
 * from a single JSON object. DecodeJson renames many server keys, folds the click count into
 * readNum, substitutes a default image and appends each URL in list to showTexture. Copy refreshes
 * a cached item from a newly decoded one.
 */
namespace E
{
	public class EDongtaiItem : BaseHttpResponse
	{
		public int id;
		public string username;
		public int user_id;
		public int linkId;
		public string linkName;
		public long linktime;
		public EContentType linkType;
		public string newContent;
		public string content;
		public long publishtime;
		public int pointNum;
		public bool ispoint;
		public int commentNum;
		public int readNum;
		/// <summary>
		/// Used only during decoding, where it is added onto readNum.
		/// </summary>
		private int click;
		public string image;
		public string newImage;
		public string adr;
		public EContentType type;
		public bool v;
		public int dl = 1;
		public int topic;
		public string Jinghua;
		public bool toptag;
		public string mainLinkName;
		public int mainLinkId;
		public EContentType mainLinkType;
		public int linkUserId;
		public string linkUserName;
		public string linkadr = string.Empty;
		public int moreLink;
		public bool upCommtent = true;
		public string ThreeLinkName = string.Empty;
		public bool showopenComment = true;
		public bool ar;
        public DashangState dashangState;
        public int dsUserNum;
        public int dsTotalNum;
        /// <summary>
        /// DecodeJson appends to this list rather than replacing it, so decoding the same instance
        /// twice leaves duplicate URLs.
        /// </summary>
        public System.Collections.Generic.List<string> showTexture = new System.Collections.Generic.List<string>();

        public int power;

        public int registerduration;
        public int realname;
		public EDongtaiItem()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.id  = this.getInt(res, "id");
			this.username   = this.getStr(res, "username");
			this.user_id   = this.getInt(res, "user_id");
			this.linkId   = this.getInt(res, "linkId");
			this.linkName= this.getStr(res, "linkName");
			this.linkType   = (EContentType)this.getInt(res, "linkType");
			this.content   = this.getStr(res, "content");
			this.type  = (EContentType)this.getInt(res, "type");
			this.newContent  = this.getStr(res, "newContent");
			this.publishtime  = this.getLong(res, "publishtime");
			this.pointNum  = this.getInt(res, "pointNum");
			this.ispoint  = this.getInt(res, "ispoint") > 0;
			this.commentNum  = this.getInt(res, "commentNum");
			this.readNum  = this.getInt(res, "readNum");
			this.click = this.getInt(res,"click");
			// The shown read count is readNum plus click; for example, readNum 10 and click 5 give
			// 15.
			this.readNum += click;
			this.newImage = this.getStr(res,"newimage");
			this.image  = this.getStr(res, "image");
			// A null or empty image falls back to the value 7.
			if(this.image == null || this.image == string.Empty)
			{
				this.image = "7";
			}
			this.adr  = this.getStr(res, "adr");
			this.v  = this.getBool(res, "v");
            this.realname = this.getInt(res, "renzheng");
			this.mainLinkName = this.getStr(res,"mainLinkName");
			this.mainLinkId = this.getInt(res,"mainLinkId");
			this.mainLinkType = (EContentType)this.getInt(res,"mainLinkType");
			this.linkUserId = this.getInt(res,"linkUserId");
			this.linkUserName = this.getStr(res,"linkUserName");
			this.dl = this.getInt(res,"dl");
			// moreLink comes from more2f, and Jinghua comes from labelName.
			this.moreLink = this.getInt(res,"more2f");
			this.Jinghua = this.getStr(res,"labelName");
			this.toptag = this.getBool(res,"istop");
			this.ThreeLinkName = this.getStr(res,"linkToName");
			this.linkadr = this.getStr(res,"linkToNameAdr");
			this.linktime = this.getLong(res,"linkToNameTime");
            this.ar = this.getBool(res, "ar");
            // An enum cast keeps any integer, so a send value outside DashangState's named members
            // still becomes a DashangState.
            this.dashangState = (DashangState)this.getInt(res,"send");
            this.dsUserNum = getInt(res, "people");
            this.dsTotalNum = getInt(res, "hb");

            // Each element of list is turned into a string with ToString and added in order.
            LitJson.JsonData jsons = this.getJson(res, "list");
            for (int j = 0; j < jsons.Count; j++)
            {
                string url = jsons[j].ToString();
                this.showTexture.Add(url);
            }
            this.power = this.getInt(res, "force");

            this.registerduration = this.getInt(res, "old");
		}
		
		/// <summary>
		/// Assigns the showTexture reference, so after copying both items share one list. user_id,
		/// the mainLink fields, linkUserId, linkUserName and toptag are not copied.
		/// </summary>
		public void Copy(EDongtaiItem comment)
		{
			this.id = comment.id;
			this.username = comment.username;
			this.linkId = comment.linkId;
			this.linkName = comment.linkName;
			this.linkType = comment.linkType;
			this.newContent = comment.newContent;
			this.content = comment.content;
			this.publishtime = comment.publishtime;
			this.pointNum = comment.pointNum;
			this.ispoint = comment.ispoint;
			this.commentNum = comment.commentNum;
			this.readNum = comment.readNum;
			this.image = comment.image;
			this.newImage = comment.newImage;
			this.adr = comment.adr;
			this.type = comment.type;
			this.v = comment.v;
			this.dl = comment.dl;
			this.Jinghua = comment.Jinghua;
			this.moreLink = comment.moreLink;
			this.ThreeLinkName = comment.ThreeLinkName;
			this.linkadr = comment.linkadr;
			this.linktime = comment.linktime;
			this.ar = comment.ar;
            this.showTexture = comment.showTexture;
            this.dashangState = comment.dashangState;
            this.dsUserNum = comment.dsUserNum;
            this.dsTotalNum = comment.dsTotalNum;
            this.power = comment.power;

            this.registerduration = comment.registerduration;
            this.realname = comment.realname;
		}
	}
}
