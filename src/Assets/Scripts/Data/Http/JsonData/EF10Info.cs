/*
 * Holds a goods detail filled from a JSON response: its id, a list of image URLs, intro text and a
 * name-to-value parameter table.
 */
using System.Collections.Generic;

namespace E {
	public class EF10Info : BaseHttpResponse
	{
        public int goodsid;
		public List<string> imgs = new List<string>();
		public string intro;
		public Dictionary<string, string> para = new Dictionary<string, string> ();
		public EF10Info()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
            this.goodsid = getInt(res, "goodsid");
			LitJson.JsonData tempArray = this.getJson(res, "imgs");
			for (int i = 0; i < tempArray.Count; i++) 
			{
				this.imgs.Add(tempArray[i].ToString());
			}
			this.intro = this.getStr (res, "intro");

			LitJson.JsonData jsons = this.getJson(res, "para");
			// Each para key becomes a dictionary entry. Dictionary.Add throws on an existing key,
			// so DecodeJson should run only once per instance.
			foreach (string tempKey in jsons.Keys) {
				this.para.Add(tempKey, jsons[tempKey].ToString());
			}
		}

	}

}
