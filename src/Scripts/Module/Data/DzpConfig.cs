/*
 * One exchange entry from the init config. Decode reads each field from its lowercase JSON key
 * through the base class getters, and Copy overwrites every field from another instance.
 */
using LitJson;

namespace E
{
    /// <summary>
    /// 交易所(大盘)配置,来自初始化配置
    /// </summary>
    public class DzpConfig : BaseHttpResponse
    {
        public int dzpId;
        public string dzpName = string.Empty;
        public int order;
        public bool show;
        public bool market;
        public bool rank;
        public bool threeLevel;
        public bool fiveLevel;

        public void Decode(JsonData res)
        {
            dzpId = getInt(res, "dzpid");
            dzpName = getStr(res, "dzpname");
            order = getInt(res, "order");
            show = getBool(res, "show");
            market = getBool(res, "market");
            rank = getBool(res, "rank");
            threeLevel = getBool(res, "threelevel");
            fiveLevel = getBool(res, "fivelevel");
        }

        /// <summary>
        /// cp must be non-null; the name string is shared, not duplicated.
        /// </summary>
        public void Copy(DzpConfig cp)
        {
            dzpId = cp.dzpId;
            dzpName = cp.dzpName;
            order = cp.order;
            show = cp.show;
            market = cp.market;
            rank = cp.rank;
            threeLevel = cp.threeLevel;
            fiveLevel = cp.fiveLevel;
        }
    }
}
