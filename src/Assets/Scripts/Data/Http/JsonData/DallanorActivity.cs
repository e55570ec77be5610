/*
 * Carries one activity entry decoded from JSON: its id, deadline text, reward text, link and image
 * addresses, and two integer display flags.
 */
namespace E
{
	public class DallanorActivity : BaseHttpResponse
	{
		public int id;
		public string Deadline;
		public string MaxReward;
		public string linkUrl;
		public string imageUrl;
        public int showsurtime;
        public int showstate;
		public DallanorActivity()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			this.id =  this.getInt(res, "id");
			this.Deadline  = this.getStr(res, "deadline");
			// The reward text comes from the statetext key, not from a key named after the field.
			this.MaxReward  = this.getStr(res, "statetext");
			this.linkUrl  = this.getStr(res, "linkurl");
			this.imageUrl=this.getStr(res,"imageUrl");
            this.showsurtime = this.getInt(res, "showsurtime");
            this.showstate = this.getInt(res, "showstate");
		}
	}
}
