/*
 * Combines a reward or goods record with a shipping address, decoded from one JSON object and
 * refreshed by Copy. DecodeJson reads neither addressId nor IsUpdateAddress; Copy carries
 * addressId but leaves IsUpdateAddress alone.
 */
namespace E
{
	public class EHBGoodsInfo : BaseHttpResponse
	{

		public int userid;
		public int id;
		public int eid;
		public string title;
		public string content;
		public string tips;
		public float money;
		public string time;
		public string url;
		public string detailsUrl;
		public bool IsGoodsDown;
		public bool IsGoods;
		public string UnGoodsUrl;

		public int addressId;
		public string telephone;
		public string username;
		public string zipcode;
		public string address;
		public int goodsId;
		public int num;
		public long createTime;
		public bool IsDefault;
		public bool IsUpdateAddress;
		public EHBGoodsInfo()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
			// userid reads the uid key, while id and eid read their own keys.
			this.userid = this.getInt(res, "uid");
			this.id = this.getInt(res, "id");
			this.eid = this.getInt(res, "eid");
			this.title = this.getStr(res, "title");
			this.content = this.getStr(res, "content");
			this.tips = this.getStr(res, "tips");
			this.money = this.getFloat(res, "money");
			// The three link fields come from url2, url and url3 respectively, so the url field
			// here does not hold the url key.
			this.url = this.getStr(res, "url2");
			this.detailsUrl = this.getStr(res, "url");
			this.UnGoodsUrl = this.getStr(res, "url3");
			// IsGoodsDown comes from isdown, and IsGoods comes from luckdraw.
			this.IsGoodsDown = this.getBool(res, "isdown");
			this.IsGoods = this.getBool(res, "luckdraw");
			this.time = this.getStr(res, "time");
			this.username = this.getStr(res, "username");
			this.telephone = this.getStr(res, "telephone");
			this.zipcode = this.getStr(res, "zipcode");
			// The address is read from the key spelled adress.
			this.address = this.getStr(res, "adress");
			this.goodsId = this.getInt(res, "goodsid");
			this.num = this.getInt(res, "num");
			// time is kept as text, while createTime is a numeric value read as a long.
			this.createTime = this.getLong(res, "createTime");
			this.IsDefault = this.getBool(res, "isdefault");
		}
		
		public void Copy(EHBGoodsInfo info)
		{
			this.userid = info.userid;
			this.id = info.id;
			this.eid = info.eid;
			this.title = info.title;
			this.content = info.content;
			this.tips = info.tips;
			this.money = info.money;
			this.time = info.time;
			this.url = info.url;
			this.detailsUrl = info.detailsUrl;
			this.IsGoodsDown = info.IsGoodsDown;
			this.IsGoods = info.IsGoods;
			this.UnGoodsUrl = info.UnGoodsUrl;

			this.addressId = info.addressId;
			this.telephone = info.telephone;
			this.username = info.username;
			this.zipcode = info.zipcode;
			this.address = info.address;
			this.goodsId = info.goodsId;
			this.num = info.num;
			this.createTime = info.createTime;
			this.IsDefault = info.IsDefault;
		}
	}
}
