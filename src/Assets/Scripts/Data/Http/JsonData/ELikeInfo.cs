/*
 * Holds one like record, decoded from JSON and refreshed by Copy. Copy carries every decoded field
 * except uid, so a refreshed record keeps its original user id.
 */
namespace E
{
	public class ELikeInfo : BaseHttpResponse
	{
		public int id;
		public EContentType type;
		public int orderId;
		public string linkName;
		public string image;
		public string username;
		public long time;
		public string adr;
		public int uid;
		public string newImage;
        public bool v;
        public int dl;
        public bool ar;
        public int num;

        public int power;
        public int registerduration;
        public int realname;
        public ELikeInfo()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.id  = this.getInt(res, "id");
			this.type  = (EContentType)this.getInt(res, "type");
			// orderId comes from the lowercase key orderid, and linkName from linkname.
			this.orderId  = this.getInt(res, "orderid");
			this.linkName  = this.getStr(res, "linkname");
			// image is held as a string here, while the answer and question types hold an integer
			// image.
			this.image  = this.getStr(res, "image");
			this.username  = this.getStr(res, "username");
			this.time  = this.getLong(res, "time");
			this.adr  = this.getStr(res, "adr");
			this.uid  = this.getInt(res, "uid");
			this.newImage  = this.getStr(res, "newimage");
            // v reads the key v here, unlike the types that read isdav.
            this.v = this.getBool(res, "v");
            this.dl = this.getInt(res, "dl");
            this.ar = this.getBool(res, "ar");
            this.num = this.getInt(res, "num");
            // power, registerduration and realname read force, old and renzheng.
            this.power = this.getInt(res, "force");

            this.registerduration = this.getInt(res, "old");
            this.realname = this.getInt(res, "renzheng");
		}
		
		public void Copy(ELikeInfo likeinfo)
		{
			this.id = likeinfo.id;
			this.type = likeinfo.type;
			this.orderId = likeinfo.orderId;
			this.linkName = likeinfo.linkName;
			this.image = likeinfo.image;
			this.username = likeinfo.username;
			this.time = likeinfo.time;
			this.adr = likeinfo.adr;
			this.newImage = likeinfo.newImage;
            this.v = likeinfo.v;
            this.dl = likeinfo.dl;
            this.ar = likeinfo.ar;
            this.num = likeinfo.num;
            this.power = likeinfo.power;

            this.registerduration = likeinfo.registerduration;
            this.realname = likeinfo.realname;
		}
	}
}
