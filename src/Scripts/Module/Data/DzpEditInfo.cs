/*
 * Order and visibility setting for one dzpid. Decode parses these values from JSON strings, and it
 * is a separate method rather than an override of DecodeJson.
 */
using LitJson ;

namespace E
{
    public class DzpEditInfo : BaseHttpResponse
    {
        public int dzpid ;
        public int order ;
        public bool show ;

        public void Decode(JsonData res)
        {
            show = bool.Parse(getStr(res, "show"));
            order = int.Parse(getStr(res, "order"));
            dzpid = int.Parse(getStr(res, "dzpid"));
        }

        /// <summary>
        /// Copies order and show only, so dzpid keeps its own value.
        /// </summary>
        public void Copy(DzpEditInfo cp)
        {
            order = cp.order;
            show = cp.show;
        }
    }
}
