/*
 * One notice category from the init config, tied to an exchange by dzpId; Decode fills each field
 * from its lowercase JSON key through the base class getters.
 */
using LitJson;

namespace E
{
    /// <summary>
    /// 资讯公告分类配置,来自初始化配置
    /// </summary>
    public class NoticeConfig : BaseHttpResponse
    {
        public int id;
        public string name = string.Empty;
        public int dzpId;
        public int order;
        public bool show;

        public void Decode(JsonData res)
        {
            id = getInt(res, "id");
            name = getStr(res, "name");
            dzpId = getInt(res, "dzpid");
            order = getInt(res, "order");
            show = getBool(res, "show");
        }
    }
}
