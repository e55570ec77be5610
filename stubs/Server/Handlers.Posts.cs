// Stand-in for the app server's bars (贴吧): following a bar, the bar rows; what a share sheet shows of a content.
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>PK_SC_BarAttention's state for a bar the user now follows; any other state: not followed.</summary>
        const int BarFollowed = 61;
        const int BarUnfollowed = 62;

        /// <summary>aoc 1 follows the bar, 2 unfollows it, for the logged-in user.</summary>
        JsonNode FollowBar(Request r)
        {
            Bar bar = Data.BarById(r.Int("barid"));
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            if (bar == null)
            {
                return Common(ResultCode.OperateFailed);
            }
            bool follow = r.Int("aoc") == 1;
            bar.Followers.Remove(r.User.Id);
            if (follow)
            {
                bar.Followers.Add(r.User.Id);
            }
            JsonObject msg = Msg(142);
            msg["barid"] = bar.Id;
            msg["state"] = follow ? BarFollowed : BarUnfollowed;
            return msg;
        }

        /// <summary>A bar as the requesting user sees it (BarPostsInfo).</summary>
        JsonObject BarItem(Request r, Bar b)
        {
            return new JsonObject
            {
                ["barid"] = b.Id,
                ["barname"] = b.Name,
                ["pic"] = r.Url(b.Image),
                ["attentionNum"] = b.Followers.Count,
                ["attNum"] = b.Followers.Count,
                ["attation"] = r.User != null && b.Followers.Contains(r.User.Id),
                ["type"] = 0,
                ["totalPosts"] = Data.Posts.Count(p => p.BarId == b.Id),
            };
        }

        /// <summary>What a share sheet shows of a content (t its EContentType, id): title, text and picture; r 0 when there is none.</summary>
        JsonNode ShareContent(Request r)
        {
            Goods goods = r.Int("t") == GoodsType ? Data.GoodsById(r.Int("id")) : null;
            ContentInfo content = goods == null ? FindContent(r.Int("t"), r.Int("id")) : null;
            JsonObject msg = Msg(95);
            msg["r"] = goods == null && content == null ? 0 : 1;
            if (goods != null)
            {
                msg["content"] = goods.F10.Intro;
                msg["url"] = r.Url(goods.F10.Images.FirstOrDefault());
                msg["title"] = goods.Name;
            }
            else if (content != null)
            {
                msg["content"] = content.Text;
                msg["url"] = r.Url(content.Image);
                msg["title"] = content.Title;
            }
            return msg;
        }
    }
}
