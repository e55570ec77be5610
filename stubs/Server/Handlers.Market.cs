// Stand-in for the app server's market actions: quotes of goods asked for by id.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>The quotes of the goods whose ids are joined by "_" in id (portal 9).</summary>
        JsonNode GoodsMarketInfoById(Request r)
        {
            JsonObject msg = Msg(9);
            msg["goods"] = Items(r.Str("id").Split('_', StringSplitOptions.RemoveEmptyEntries)
                .Select(id => Data.GoodsById(int.TryParse(id, out int goodsId) ? goodsId : 0))
                .Where(g => g != null), GoodsItem);
            return msg;
        }
    }
}
