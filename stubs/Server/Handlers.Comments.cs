// Stand-in for the app server's comment actions: the comment list of a content, with the user's tip state for it.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>Comments of a content, newest first; id is the last comment the client has (0 = first page).</summary>
        JsonNode CommentList(Request r)
        {
            int type = r.Int("type");
            int id = r.Int("orderid");
            List<Comment> all = Data.Comments.Where(c => c.Type == type && c.ContentId == id)
                .OrderBy(c => c.MinutesAgo).ThenByDescending(c => c.Id).ToList();
            bool more;
            List<Comment> page = Page(all, c => c.Id, r.Int("id"), r.Int("num", 10), out more);
            JsonObject msg = Msg(31);
            msg["comments"] = Items(page, c => CommentItem(r, c));
            msg["newhotComments"] = new JsonArray();
            msg["hasMore"] = more ? 1 : 0;
            msg["commentCount"] = all.Count;
            msg["state"] = TipState(r, type, id);
            msg["type"] = type;
            msg["id"] = id;
            return msg;
        }

        JsonObject CommentItem(Request r, Comment c)
        {
            User u = Data.UserById(c.UserId) ?? new User { Name = string.Empty };
            return new JsonObject
            {
                ["id"] = c.Id,
                ["orderId"] = c.ContentId,
                ["type"] = c.Type,
                ["content"] = c.Content,
                ["publishtime"] = Millis(c.MinutesAgo),
                ["pointNum"] = c.Likes,
                ["commentNum"] = 0,
                ["ispoint"] = 0,
                ["username"] = u.Name,
                ["userid"] = u.Id,
                ["image"] = u.Image,
                ["adr"] = u.Address,
                ["isdav"] = u.Dl > 0,
                ["davimage"] = string.Empty,
                ["dl"] = u.Dl,
                ["newimage"] = r.Url(u.Avatar),
                ["ar"] = u.Ar,
                ["force"] = u.Force,
                ["old"] = u.RegisterDays,
                ["renzheng"] = u.Renzheng,
            };
        }
    }
}
