/**
 * 大家都在打赏的数据结构
 * 
 * */

namespace E
{
	/// <summary>
	/// One tipping record: the record id comes from oid, the tipping user's id from id, and the
	/// amount from hb.
	/// </summary>
	public class EDashangInfo : BaseHttpResponse
	{
		public int id;
		public int userId;
		public string image;
		public string username;
		public long time;
		public int num;

        public int power;
        public int registerduration;

		public EDashangInfo()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.id  = this.getInt(res, "oid");
			this.image  = this.getStr(res, "image");
			this.username  = this.getStr(res, "username");
			this.time  = this.getLong(res, "time");
			this.num  = this.getInt(res, "hb");
			this.userId  = this.getInt(res, "id");
            // power and registerduration are read from the force and old keys.
            this.power = this.getInt(res, "force");
            this.registerduration = this.getInt(res, "old");
			
		}
		
		/// <summary>
		/// Copies every field that DecodeJson fills, so a cached record can be updated in place.
		/// </summary>
		public void Copy(EDashangInfo info)
		{
			this.id = info.id;
			this.image = info.image;
			this.username = info.username;
			this.time = info.time;
			this.num = info.num;
            this.userId = info.userId;

            this.power = info.power;
            this.registerduration = info.registerduration;
		}
	}
}
