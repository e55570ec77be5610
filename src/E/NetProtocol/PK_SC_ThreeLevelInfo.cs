/*
 * Wraps one ThreeLevelInfo that is decoded from the reply's "info" object and exposed read-only,
 * then passes this wrapper to MarketData.UpdateThreeLevelInfo.
 */
using UnityEngine;

namespace E
{
    [HttpMessagePortalAttribute(26)]
    public class PK_SC_ThreeLevelInfo : BaseHttpResponse
    {
        private ThreeLevelInfo _threeLevelInfo;
        public PK_SC_ThreeLevelInfo()
        {

        }

        public ThreeLevelInfo ThreeLevelInfo
        {
            get { return _threeLevelInfo; }
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            // A new object is made on each decode, so the property never points at data from an
            // earlier reply.
            _threeLevelInfo = new ThreeLevelInfo();
            LitJson.JsonData infoJson = getJson(res, "info");
            _threeLevelInfo.DecodeJson(infoJson);
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.MarketData.UpdateThreeLevelInfo(this);
        }
    }
}
