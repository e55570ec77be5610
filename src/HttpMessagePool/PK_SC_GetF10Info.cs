/*
 * Decodes the whole response, not a nested key, into a new EF10Info exposed read-only, then passes
 * the message to MarketData.UpdateF10Information.
 */
using LitJson;

namespace E
{
	[HttpMessagePortal(36)]
	public class PK_SC_GetF10Info : BaseHttpResponse
	{
		private EF10Info _eF10Info;

		public EF10Info EF10Info
		{
			get
			{
				return this._eF10Info;
			}
		}

		public PK_SC_GetF10Info()
		{
		}

		public override void DecodeJson(JsonData res)
		{
			this._eF10Info = new EF10Info();
			this._eF10Info.DecodeJson(res);
		}

		public override void ProcessMsg()
		{
			AppManager.Instance.MarketData.UpdateF10Information(this);
		}
	}
}
