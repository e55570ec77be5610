/*
 * Decodes twelve ranking lists and a dzp id from one reply: each JSON array is turned into
 * ERankInfo items and appended to its own list. ProcessMsg hands the whole object to
 * MarketData.UpdateRanking. The loops are independent and differ only in key and target list, so
 * an empty array leaves just its own list empty.
 */
using System.Collections.Generic;
namespace E
{
	[HttpMessagePortal(93)]
    public class PK_SC_RankingList : BaseHttpResponse
    {
        public int dzpid;
        /// <summary>
        /// Each of the twelve lists is created empty with the instance and only grows inside
        /// DecodeJson, so an empty ranking reaches the handler as an empty list, not null.
        /// </summary>
        public List<ERankInfo> newToplist = new List< ERankInfo >();
        public List<ERankInfo> fiveToplist = new List< ERankInfo >();
        public List<ERankInfo> newDownlist = new List< ERankInfo >();
        public List<ERankInfo> fiveDownlist = new List< ERankInfo >();
        public List<ERankInfo>  Volumelist = new List< ERankInfo >();
        public List<ERankInfo>  turnoverlist = new List< ERankInfo >();
        public List<ERankInfo>  tofayFangwenlist = new List< ERankInfo >();
        public List<ERankInfo>  weekFangwenlist = new List< ERankInfo >();
        public List<ERankInfo>  weekTaolunlist = new List< ERankInfo >();
        public List<ERankInfo>  hotTaolunlist = new List< ERankInfo >();
        public List<ERankInfo>  todayChangelist = new List< ERankInfo >();
        public List<ERankInfo>  weekChangelist = new List< ERankInfo >();

		public PK_SC_RankingList()
		{
		}

        public override void DecodeJson(LitJson.JsonData res)
        {
            // "listTopNow" fills newToplist and "listTop5" fills fiveToplist. The field names do
            // not follow the keys, so check both when adding or moving a ranking.
            LitJson.JsonData data = getJson(res,"listTopNow");
            for(int i = 0;i<data.Count;i++)
            {
                // Items are appended in array order, so position 0 holds the first element the
                // server sent; the same holds for every list below.
                ERankInfo info = new ERankInfo();
                info.DecodeJson(data[i]);
                newToplist.Add(info);
            }
            LitJson.JsonData data1 = getJson(res,"listTop5");
            for(int i = 0;i<data1.Count;i++)
            {
                ERankInfo info = new ERankInfo();
                info.DecodeJson(data1[i]);
                fiveToplist.Add(info);
            }

            // "listDownNow" fills newDownlist and "listDown5" fills fiveDownlist.
            LitJson.JsonData data2 = getJson(res,"listDownNow");
            for(int i = 0;i<data2.Count;i++)
            {
                ERankInfo info = new ERankInfo();
                info.DecodeJson(data2[i]);
                newDownlist.Add(info);
            }
            LitJson.JsonData data3 = getJson(res,"listDown5");
            for(int i = 0;i<data3.Count;i++)
            {
                ERankInfo info = new ERankInfo();
                info.DecodeJson(data3[i]);
                fiveDownlist.Add(info);
            }

            // "listDealCount" goes to Volumelist and "listDealPrice" goes to turnoverlist.
            LitJson.JsonData data4 = getJson(res,"listDealCount");
            for(int i = 0;i<data4.Count;i++)
            {
                ERankInfo info = new ERankInfo();
                info.DecodeJson(data4[i]);
                Volumelist.Add(info);
            }

            LitJson.JsonData data5 = getJson(res,"listDealPrice");
            for(int i = 0;i<data5.Count;i++)
            {
                ERankInfo info = new ERankInfo();
                info.DecodeJson(data5[i]);
                turnoverlist.Add(info);
            }

            // "listClickDay" goes to tofayFangwenlist and "listClickWeek" goes to weekFangwenlist.
            LitJson.JsonData data6 = getJson(res,"listClickDay");
            for(int i = 0;i<data6.Count;i++)
            {
                ERankInfo info = new ERankInfo();
                info.DecodeJson(data6[i]);
                tofayFangwenlist.Add(info);
            }
            LitJson.JsonData data7 = getJson(res,"listClickWeek");
            for(int i = 0;i<data7.Count;i++)
            {
                ERankInfo info = new ERankInfo();
                info.DecodeJson(data7[i]);
                weekFangwenlist.Add(info);
            }


            // "listCommentWeek" goes to weekTaolunlist and "listCommentHot" goes to hotTaolunlist.
            LitJson.JsonData data8 = getJson(res,"listCommentWeek");
            for(int i = 0;i<data8.Count;i++)
            {
                ERankInfo info = new ERankInfo();
                info.DecodeJson(data8[i]);
                weekTaolunlist.Add(info);
            }
            LitJson.JsonData data9 = getJson(res,"listCommentHot");
            for(int i = 0;i<data9.Count;i++)
            {
                ERankInfo info = new ERankInfo();
                info.DecodeJson(data9[i]);
                hotTaolunlist.Add(info);
            }


            // "listChangeRateDay" goes to todayChangelist and "listChangeRateWeek" goes to
            // weekChangelist.
            LitJson.JsonData data10 = getJson(res,"listChangeRateDay");
            for(int i = 0;i<data10.Count;i++)
            {
                ERankInfo info = new ERankInfo();
                info.DecodeJson(data10[i]);
                todayChangelist.Add(info);
            }
            LitJson.JsonData data11 = getJson(res,"listChangeRateWeek");
            for(int i = 0;i<data11.Count;i++)
            {
                ERankInfo info = new ERankInfo();
                info.DecodeJson(data11[i]);
                weekChangelist.Add(info);
            }



            // dzpid is read last, so it is assigned only after all twelve loops have run.
            dzpid = getInt(res, "dzpid");
            
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.MarketData.UpdateRanking(this);
        }
    }
}
