/*
 * Decodes a self-goods profit reply. When "r" equals 1 it fills profitDzpInfo from "dl",
 * profitGoodsInfo from "gl" and the pre-built profitinfo from "ai". ProcessMsg then passes
 * everything to ProfitData.GetProfitSelfGoodsInfo.
 */
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortal(61)]
    public class PK_SC_GetProfitSelfGoodsInfo : BaseHttpResponse {

        public List< ProfitDzpInfo > profitDzpInfo = new List< ProfitDzpInfo >();
        public List< ProfitGoodsInfo > profitGoodsInfo = new List< ProfitGoodsInfo >();
        /// <summary>
        /// Created at construction, so it is non-null even when r is not 1 and DecodeJson skips it.
        /// </summary>
        public ProfitInfo profitinfo = new ProfitInfo();
        public int result;

        public PK_SC_GetProfitSelfGoodsInfo()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            result = getInt(res,"r");
            if(result==1)
            {
                LitJson.JsonData infoData = getJson(res, "dl");
                for(int i = 0;i<infoData.Count;i++)
                {
                    ProfitDzpInfo info = new ProfitDzpInfo();
                    info.DecodeJson(infoData[i]);
                    profitDzpInfo.Add(info);
                }
                LitJson.JsonData infoData1 = getJson(res, "gl");
                for(int i = 0;i<infoData1.Count;i++)
                {
                    ProfitGoodsInfo info = new ProfitGoodsInfo();
                    info.DecodeJson(infoData1[i]);
                    profitGoodsInfo.Add(info);
                }
                // Unlike the two lists, "ai" is read with LitJson's indexer rather than getJson,
                // and it decodes into the existing profitinfo object.
                profitinfo.DecodeJson(res["ai"]);
            }
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.ProfitData.GetProfitSelfGoodsInfo(this);
        }
    }
}
