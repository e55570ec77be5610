/*
 * Decodes one EActivity from the reply's "resp" object and passes it on to
 * MarketData.UpdateSmallAdvInfo.
 */
using UnityEngine;

namespace E
{
    [HttpMessagePortalAttribute(87)]
    public class PK_SC_UpdateSmallAdvInfo : BaseHttpResponse
    {
        public EActivity activity = new EActivity();
        public PK_SC_UpdateSmallAdvInfo()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            // The activity is created together with the object, so decoding fills that same
            // instance.
            activity.DecodeJson(getJson(res, "resp"));
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.MarketData.UpdateSmallAdvInfo(this);
        }
    }
}
