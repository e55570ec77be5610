/*
 * Models one answer under a question. DecodeJson fills it from a JSON object, mapping server keys
 * onto differently named fields. Copy mirrors every field DecodeJson sets, so a cached instance
 * can be refreshed in place.
 */
namespace E
{
	public class EAnswerInfo : BaseHttpResponse
	{
		public int qid;
		public int aid;
		
		public int userid;
		public string username;
		public bool v;
		public string dvimage;
		public int userimage;
		public bool ispoint;
		public int pointnum;
		public bool isanswer;
		public string toname;
		public long timeInfo;
		public string content;
		public bool isAccept;
		public bool huifumyself;
		public EContentType type;
		/// <summary>
		/// Starts at 1, but DecodeJson always overwrites it with the dl value.
		/// </summary>
		public int dl = 1;
		public string newImage;
        public bool ar;
        public int CommentNum;
        public int power;

        public int registerduration;
        public int realname;
		
		
		public EAnswerInfo()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.qid  = this.getInt(res, "qid");
			// The answer's own id arrives under the id key, while qid links the answer to its
			// question.
			this.aid  = this.getInt(res, "id");

			this.userid  = this.getInt(res, "uid");
			this.username  = this.getStr(res, "username");
			// v reads isdav and dvimage reads url, so the JSON keys differ from the field names.
			this.v  = this.getBool(res, "isdav");
			this.dvimage  = this.getStr(res, "url");
			this.userimage  = this.getInt(res, "image");
			this.ispoint  = this.getBool(res, "point");
			this.pointnum  = this.getInt(res, "pointnum");
			this.isanswer  = this.getBool(res, "isanswer");
			this.toname  = this.getStr(res, "toname");
			this.timeInfo  = this.getLong(res, "time");
			this.content  = this.getStr(res, "content");
			// isAccept comes from the adopt key and is separate from isanswer, which fills the
			// isanswer field.
			this.isAccept  = this.getBool(res, "adopt");
			this.huifumyself  = this.getBool(res, "myself");
			this.type  = (EContentType)this.getInt(res, "type");
			this.dl  = this.getInt(res, "dl");
			// Indexed directly rather than through getStr, so the newimage key must be present
			// with a non-null value or ToString fails.
			this.newImage  = res["newimage"].ToString();
            this.ar = this.getBool(res, "ar");
            this.CommentNum = getInt(res, "comnum");
            this.power = this.getInt(res, "force");

            // registerduration and realname read the old and renzheng keys as integers.
            this.registerduration = this.getInt(res, "old");
            this.realname = this.getInt(res, "renzheng");

		}
		
		/// <summary>
		/// Overwrites this instance with every field of the argument; string references are shared,
		/// which is harmless because strings are immutable.
		/// </summary>
		public void Copy(EAnswerInfo interlocution)
		{
			this.qid = interlocution.qid;
			this.aid = interlocution.aid;
			
			this.userid = interlocution.userid;
			this.username = interlocution.username;
			this.v = interlocution.v;
			this.dvimage = interlocution.dvimage;
			this.userimage = interlocution.userimage;
			this.ispoint = interlocution.ispoint;
			this.pointnum = interlocution.pointnum;
			this.isanswer = interlocution.isanswer;
			this.toname = interlocution.toname;
			this.content = interlocution.content;
			this.timeInfo = interlocution.timeInfo;
			this.isAccept = interlocution.isAccept;
			this.huifumyself = interlocution.huifumyself;
			this.type = interlocution.type;
			this.dl = interlocution.dl;
			this.newImage = interlocution.newImage;
            this.ar = interlocution.ar;
            this.CommentNum = interlocution.CommentNum;
            this.power = interlocution.power;
            this.registerduration = interlocution.registerduration;
            this.realname = interlocution.realname;
		}
	}
}
