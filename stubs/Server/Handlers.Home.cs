// Stand-in for the app server's actions of the 行情 home: likes of any content, the swing rank, the investment reference list.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        const int LikeOn = 1;

        /// <summary>
        /// Like (type 1) or unlike (type 2) the content pt/id as the logged-in user; the count comes from the store.
        /// </summary>
        JsonNode Like(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            int pt = r.Int("pt");
            int id = r.Int("id");
            List<int> likedBy = Data.LikedBy(pt, id);
            likedBy.Remove(r.User.Id);
            if (r.Int("type") == LikeOn)
            {
                likedBy.Add(r.User.Id);
            }
            JsonObject msg = Msg(21);
            msg["value"] = likedBy.Contains(r.User.Id) ? 1 : 0;
            msg["id"] = id;
            msg["num"] = Data.LikeCount(pt, id);
            msg["pt"] = pt;
            msg["qid"] = pt == ServerData.ContentAnswer
                ? Data.Questions.Find(q => q.Answers.Any(a => a.Id == id))?.Id ?? 0
                : 0;
            return msg;
        }

        /// <summary>Goods of an exchange (0 = all) by their swing of the day, (top - bottom) / yesterday's close, largest first.</summary>
        JsonNode SwingRank(Request r)
        {
            int dzpid = r.Int("dzpid");
            JsonObject msg = Msg(63);
            msg["list"] = Items(Data.Goods
                .Where(g => g.Type == 0 && (dzpid == 0 || g.DzpId == dzpid))
                .OrderByDescending(Swing).Take(RankSize), g => new JsonObject
                {
                    ["info"] = GoodsItem(g),
                    ["topdown"] = Round2(Swing(g)),
                });
            msg["dzpid"] = dzpid;
            return msg;
        }

        static double Swing(Goods g)
        {
            return g.YdClose > 0 ? (g.Top - g.Bottom) / g.YdClose * 100 : 0;
        }

        /// <summary>投资参考, newest first; id is the last article the client has (0 = first page).</summary>
        JsonNode InvestmentReference(Request r)
        {
            bool more;
            JsonObject msg = Msg(94);
            msg["list"] = PictureArticlePage(r, Data.Investment, out more);
            msg["hasmore"] = more;
            return msg;
        }
    }
}
