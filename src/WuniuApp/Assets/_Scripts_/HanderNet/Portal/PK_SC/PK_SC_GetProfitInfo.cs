/*
 * Decodes a profit query whose shape depends on two codes: "r" gates all decoding, and "rt" picks
 * which list is filled and whether the "udt" index block is read. ProcessMsg passes the object to
 * ProfitData.GetProfitInfo, so that handler may see empty lists and a null profitdealindex.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(60)]
    public class PK_SC_GetProfitInfo : BaseHttpResponse
    {
        public List< ProfitDealInfo > profitDealInfo = new List< ProfitDealInfo >();
        public List< ProfitGoodsInfo > profitGoodsInfo = new List< ProfitGoodsInfo >();
        public ProfitDealIndex profitdealindex;
        public int result;
        public int type;

        public PK_SC_GetProfitInfo()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            result = getInt(res,"r");
            type = getInt(res,"rt");
            // When r is not 1 nothing else is read, so both lists stay empty and profitdealindex
            // stays null.
            if(result==1)
            {
                if(type==5)
                {
                    LitJson.JsonData data = getJson(res, "gli");
                    for(int i = 0;i<data.Count;i++)
                    {
                        ProfitGoodsInfo info = new ProfitGoodsInfo();
                        info.DecodeJson(data[i]);
                        profitGoodsInfo.Add(info);
                    }
                }
                else
                {
                    LitJson.JsonData infoData = getJson(res, "li");
                    for(int i = 0;i<infoData.Count;i++)
                    {
                        ProfitDealInfo info = new ProfitDealInfo();
                        info.DecodeJson(infoData[i]);
                        profitDealInfo.Add(info);
                    }
                }
                // Example: rt 4 fills profitDealInfo from "li" and decodes udt; rt 5 fills
                // profitGoodsInfo from "gli" and decodes udt; rt 1 fills profitDealInfo only and
                // leaves profitdealindex null.
                if(type==2||type==4||type==5)
                {
                    profitdealindex = new ProfitDealIndex();
                    // udt is read with LitJson's indexer rather than getJson, into a freshly
                    // created ProfitDealIndex.
                    profitdealindex.DecodeJson(res["udt"]);
                }
            }
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.ProfitData.GetProfitInfo(this);
        }
    }
}
