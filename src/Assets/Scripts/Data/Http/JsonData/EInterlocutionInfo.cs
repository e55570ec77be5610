/*
 * Models one question with its poster, counts, reward price and an answer name and content. It is
 * decoded from JSON and refreshed in place by Copy, which carries every field DecodeJson sets.
 */
namespace E
{
	public class EInterlocutionInfo : BaseHttpResponse
	{
		public int qid;
		public string content;
		
		public string username;
		public int userid;
		
		public int answerNum;
		
		public int likeNum;
		
		public long timeInfo;
		
		public bool isFinish;
		
		public bool isAccept;
		public bool ispoint;
		public int price;
		public int aid;
		
		
		public bool v;
		public int userimage;
		public string dvimage;
		public bool myself;
		public string adr;
		public EContentType type;
		public bool hasnew;
		public int state;
		/// <summary>
		/// Starts at 1, but DecodeJson always overwrites it from dl.
		/// </summary>
		public int dl = 1;
		public string newImage;
		public int newAnswerNum;
		public bool ar;
		
		public string answerContent;
		public string answerName;
        public int CommentNum;
        public int readnum;

        public int power;

        public int registerduration;
        public int realname;
		public EInterlocutionInfo()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			// The question id arrives under the id key, while aid comes from aid.
			this.qid  = this.getInt(res, "id");
			this.content  = this.getStr(res, "content");
			this.username  = this.getStr(res, "username");
			this.userid  = this.getInt(res, "uid");
			this.answerNum  = this.getInt(res, "answernum");
		 	// likeNum reads pointnum, while ispoint reads a boolean flag from ispoint.
		 	this.likeNum  = this.getInt(res, "pointnum");
			this.timeInfo  = this.getLong(res, "time");
			// isFinish reads design and isAccept reads isanswer, so these field names do not match
			// their keys.
			this.isFinish  = this.getBool(res, "design");
			this.isAccept  = this.getBool(res, "isanswer");
			this.ispoint  = this.getBool(res, "ispoint");
			this.price  = this.getInt(res, "price");
			this.aid  = this.getInt(res, "aid");
            // readnum comes from the key readNum, with that capitalisation.
            this.readnum = this.getInt(res, "readNum");
			this.v  = this.getBool(res, "isdav");
			// dvimage reads url, and userimage is an integer read from image.
			this.dvimage  = this.getStr(res, "url");
			this.userimage  = this.getInt(res, "image");
			this.myself  = this.getBool(res, "myself");
			this.adr  = this.getStr(res, "adr");
			// type is an integer cast to EContentType, and the cast accepts any number.
			this.type  = (EContentType)this.getInt(res, "type");
			this.hasnew  = this.getBool(res, "hasnew");
			this.state  = this.getInt(res, "state");
			this.dl  = this.getInt(res, "dl");
			this.newImage  = this.getStr(res, "newimage");
			// newAnswerNum comes from reply and is separate from the answernum total held in
			// answerNum.
			this.newAnswerNum  = this.getInt(res, "reply");
			this.ar = this.getBool(res, "ar");
			
			this.answerName  = this.getStr(res, "answerName");
			this.answerContent  = this.getStr(res, "answerContent");
            this.CommentNum = getInt(res, "comnum");
            // power, registerduration and realname come from force, old and renzheng.
            this.power = this.getInt(res, "force");

            this.registerduration = this.getInt(res, "old");
            this.realname = this.getInt(res, "renzheng");
		}
		
		/// <summary>
		/// Copies every decoded field, including readnum, so a cached question can be refreshed
		/// from a new response without replacing the object.
		/// </summary>
		public void Copy(EInterlocutionInfo interlocution)
		{
			this.qid = interlocution.qid;
			this.content = interlocution.content;
			this.userid = interlocution.userid;
			this.username = interlocution.username;
			this.answerNum = interlocution.answerNum;
			this.likeNum = interlocution.likeNum;
			this.timeInfo = interlocution.timeInfo;
			this.isFinish = interlocution.isFinish;
			this.isAccept = interlocution.isAccept;
			this.ispoint = interlocution.ispoint;
			this.price = interlocution.price;
			this.aid = interlocution.aid;
			this.v = interlocution.v;
			this.userimage = interlocution.userimage;
			this.dvimage = interlocution.dvimage;
			this.myself = interlocution.myself;
			this.adr = interlocution.adr;
			this.type = interlocution.type;
			this.hasnew = interlocution.hasnew;
			this.state = interlocution.state;
			this.dl = interlocution.dl;
			this.newImage = interlocution.newImage;
			this.newAnswerNum = interlocution.newAnswerNum;
            this.ar = interlocution.ar;
            this.answerName = interlocution.answerName;
            this.answerContent = interlocution.answerContent;
            this.CommentNum = interlocution.CommentNum;
            this.power = interlocution.power;
            this.registerduration = interlocution.registerduration;
            this.realname = interlocution.realname;
            this.readnum = interlocution.readnum;
		}
	}
}
