/*
 * Decodes the list array into MoneyMoveFiveInfo entries and passes the message to
 * MarketData.UpdateMovementCapital.
 */
using LitJson;
using System.Collections.Generic;

namespace E
{
	[HttpMessagePortal(108)]
	public class PK_SC_GetMovementCapital : BaseHttpResponse
	{
		public List<MoneyMoveFiveInfo> infoList = new List<MoneyMoveFiveInfo>();

		public PK_SC_GetMovementCapital()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			JsonData json = base.getJson(res, "list");
			// Only list is read; entries keep response order, and an empty array leaves infoList
			// empty.
			for (int i = 0; i < json.Count; i++)
			{
				MoneyMoveFiveInfo moneyMoveFiveInfo = new MoneyMoveFiveInfo();
				moneyMoveFiveInfo.DecodeJson(json[i]);
				this.infoList.Add(moneyMoveFiveInfo);
			}
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateMovementCapital(this);
		}
	}
}
