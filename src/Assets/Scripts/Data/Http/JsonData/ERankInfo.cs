/*
 * One ranking row for a goods item, decoded from JSON. The two rate values are stored raw and
 * rounded to two decimals only when read through their properties.
 */
using System;

namespace E
{
	public class ERankInfo : BaseHttpResponse
	{

        public int goodsId;

        public int dzpId;

        public string goodsName;

        public string dzpName;

        public double recentprice;

        private double topdown;
        public double TopDownRate
        {
            // Math.Round to two places; for example, 1.2367 becomes 1.24.
            get { return Math.Round(this.topdown, 2); }
        }

        public int dealCount;

        public double dealPrice;

        public int clickCount;

        public int comCount;

        private double changeRate;
        public double ChangeRate
        {
            get {return Math.Round(this.changeRate,2);}
        }

        public int isUp;

		public ERankInfo()
		{
		}
		public override void DecodeJson(LitJson.JsonData res)
		{
            this.goodsId = getInt(res, "goodsId");
            this.dzpId = getInt(res, "dzpId");
            this.goodsName = getStr(res, "goodsName");
            this.dzpName = getStr(res, "dzpName");
            this.recentprice = getDouble(res, "recentPrice");
            // topDown and changeRate are read as doubles into private fields, so callers see only
            // the rounded values.
            this.topdown = getDouble(res, "topDown");
            this.dealCount = getInt(res, "dealCount");
            this.dealPrice = getDouble(res, "dealPrice");
            this.clickCount = getInt(res, "clickCount");
            this.comCount = getInt(res, "comCount");
            this.changeRate = getDouble(res, "changeRate");
            this.isUp = getInt(res, "isUp");
		}
	}
}
