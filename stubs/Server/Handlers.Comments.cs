// Stand-in for the app server's comment actions: a logged-in user's comment is stored against the content it was sent for;
// the comment list of a content.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>EContentType.Comment: the content type of a comment answering a comment.</summary>
        const int CommentType = 3;

        /// <summary>Comments of a content, newest first, with the user's tip state for it; id is the last comment the client has (0 = first page).</summary>
        JsonNode CommentList(Request r)
        {
            int type = r.Int("type");
            int id = r.Int("orderid");
            List<Comment> all = Data.CommentsOn(type, id);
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

        /// <summary>A comment as EComment decodes it; commentNum counts the comments answering it.</summary>
        JsonObject CommentItem(Request r, Comment c)
        {
            User author = Data.UserById(c.UserId) ?? new User { Name = string.Empty };
            return new JsonObject
            {
                ["id"] = c.Id,
                ["type"] = c.Type,
                ["orderId"] = c.OrderId,
                ["content"] = c.Content,
                ["publishtime"] = Millis(c.MinutesAgo),
                ["pointNum"] = 0,
                ["ispoint"] = 0,
                ["commentNum"] = Data.CommentsOn(CommentType, c.Id).Count,
                ["userid"] = author.Id,
                ["username"] = author.Name,
                ["image"] = author.Image,
                ["newimage"] = r.Url(author.Avatar),
                ["adr"] = author.Address,
                ["isdav"] = author.Dl > 0,
                ["davimage"] = string.Empty,
                ["dl"] = author.Dl,
                ["ar"] = author.Ar,
                ["force"] = author.Force,
                ["old"] = author.RegisterDays,
                ["renzheng"] = author.Renzheng,
            };
        }
    }
}
