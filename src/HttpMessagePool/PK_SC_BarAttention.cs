/*
 * Reads barid into ui and sets aoc to true only when the state integer equals 61, then forwards
 * the message to BarPosysData.UpdateAttentionList.
 */
using LitJson;

namespace E
{
	[HttpMessagePortal(142)]
	public class PK_SC_BarAttention : BaseHttpResponse
	{
		public int ui;

		public bool aoc;

		public PK_SC_BarAttention()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this.ui = base.getInt(res, "barid");
			this.aoc = ((base.getInt(res, "state") != 61) ? false : true);
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.BarPosysData.UpdateAttentionList(this);
		}
	}
}
