// Stand-in for the app server's search action (sa): goods whose name or code holds the text, a page at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        const int SearchGoods = 1;

        /// <summary>Search of type t for sc, page p of n rows (portal 48); goods only so far.</summary>
        JsonNode Search(Request r)
        {
            int type = r.Int("t");
            if (type != SearchGoods)
            {
                return Unserved(r);
            }
            string text = Uri.UnescapeDataString(r.Str("sc"));
            int num = r.Int("n", 15);
            List<Goods> found = Data.Goods
                .Where(g => g.Name.Contains(text, StringComparison.OrdinalIgnoreCase) || g.Code.Contains(text, StringComparison.OrdinalIgnoreCase))
                .OrderBy(g => g.DzpId).ThenBy(g => g.Code).ToList();
            JsonObject msg = Msg(48);
            msg["t"] = type;
            msg["sc"] = text;
            msg["gl"] = Items(found.Skip(r.Int("p") * num).Take(num), GoodsItem);
            msg["gm"] = found.Count > (r.Int("p") + 1) * num;
            msg["tbm"] = false;
            msg["um"] = false;
            msg["am"] = false;
            msg["dtm"] = false;
            msg["al"] = new JsonArray();
            msg["ul"] = new JsonArray();
            msg["dtl"] = new JsonArray();
            msg["tbl"] = new JsonArray();
            return msg;
        }
    }
}
