/*
 * Decodes a search reply covering goods, articles, users, dongtai items and posts. The "t" type,
 * one more-results flag per category and the searched text "sc" are read first. Each category's
 * array then fills its own list, and ProcessMsg passes the object to SearchData.UpdateSearchList.
 */
using System.Collections.Generic;
namespace E
{
	[HttpMessagePortal(48)]
	public class PK_SC_Search:BaseHttpResponse
	{
		public List< GoodsMarketInfo > searchgoodsList = new List< GoodsMarketInfo >();
		public List< BarPostsInfo > searchBarList = new List< BarPostsInfo >();
		public List< SearchArticleItem > searchArticleList = new List< SearchArticleItem >();
		public List< UserInfo > searchUserList = new List< UserInfo >();
        public List<EDongtaiItem> searchDongtaiList = new List< EDongtaiItem >();
		public SearchType type;
		public bool goodsMore;
		public bool barMore;
		public bool userMore;
		public bool articleMore;
        public bool dongtaiMore;
		public string searchedText;
		
		public PK_SC_Search()
		{
			
		}

		public override void DecodeJson(LitJson.JsonData res)
		{
			// type is cast from an integer to SearchType, so any number yields an enum value.
			type = (SearchType)getInt(res,"t");
            goodsMore = getBool(res,"gm");
            // The posts flag comes from "tbm" and the posts list from "tbl"; the other categories
            // use the g, a, u and dt prefixes.
            barMore = getBool(res,"tbm");
            userMore = getBool(res,"um");
            articleMore = getBool(res,"am");
            dongtaiMore = getBool(res,"dtm");
            searchedText = getStr(res,"sc");

			LitJson.JsonData data = getJson(res,"gl");
			for(int i = 0;i<data.Count;i++)
			{
				GoodsMarketInfo info = new GoodsMarketInfo();
				info.DecodeJson(data[i]);
				searchgoodsList.Add(info);
			}
			
			LitJson.JsonData data1 = getJson(res,"al");
			for(int i = 0;i<data1.Count;i++)
			{
                SearchArticleItem info = new SearchArticleItem();
				info.DecodeJson(data1[i]);
				searchArticleList.Add(info);
			}
			
			LitJson.JsonData data2 = getJson(res,"ul");
			for(int i = 0;i<data2.Count;i++)
			{
				UserInfo info = new UserInfo();
				info.DecodeJson(data2[i]);
				searchUserList.Add(info);
			}

            LitJson.JsonData data3 = getJson(res, "dtl");
            for (int i = 0; i < data3.Count; i++)
            {
                EDongtaiItem info = new EDongtaiItem();
                info.DecodeJson(data3[i]);
                searchDongtaiList.Add(info);
            }

			LitJson.JsonData data4 = getJson(res,"tbl");
			// Only the "tbl" array is checked for null before its loop; when getJson returns null
			// for it, searchBarList stays empty.
			if(data4!=null)
			{
				for(int i = 0;i<data4.Count;i++)
				{
					BarPostsInfo info = new BarPostsInfo();
					info.DecodeJson(data4[i]);
					searchBarList.Add(info);
				}
			}
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.SearchData.UpdateSearchList(this);
		}
	}
}
