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
        /// <summary>EContentType of a comment (answering a comment) and of a goods.</summary>
        const int CommentType = 3;
        const int GoodsType = 4;

        /// <summary>The most liked comments of a content shown as 精彩评论 above its comments.</summary>
        const int HotComments = 3;

        /// <summary>
        /// Comments of a content, newest first, with its most liked ones and the user's tip state for it; id is the last comment the
        /// client has (0 = first page).
        /// </summary>
        JsonNode CommentList(Request r)
        {
            int type = r.Int("type");
            int id = r.Int("orderid");
            List<Comment> all = Data.CommentsOn(type, id);
            bool more;
            List<Comment> page = Page(all, c => c.Id, r.Int("id"), r.Int("num", 10), out more);
            JsonObject msg = Msg(31);
            msg["comments"] = Items(page, c => CommentItem(r, c));
            msg["newhotComments"] = Items(all.Where(c => Data.LikeCount(CommentType, c.Id) > 0).OrderByDescending(c => Data.LikeCount(CommentType, c.Id))
                .Take(HotComments), c => CommentItem(r, c));
            msg["hasMore"] = more ? 1 : 0;
            msg["commentCount"] = all.Count;
            msg["state"] = TipState(r, type, id);
            msg["type"] = type;
            msg["id"] = id;
            return msg;
        }

        /// <summary>Stores the comment (content type + id, user, now) and answers it as PK_SC_AddComment.</summary>
        JsonNode AddComment(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            Comment comment = new Comment
            {
                Id = Data.Comments.Select(c => c.Id).DefaultIfEmpty(0).Max() + 1,
                Type = r.Int("type"),
                ContentId = r.Int("orderid"),
                UserId = r.User.Id,
                Content = Uri.UnescapeDataString(r.Str("content")),
                MinutesAgo = MinutesAgoNow(),
            };
            Comment replied = r.Bool("answer") && comment.Type == CommentType ? Data.Comments.Find(c => c.Id == comment.ContentId) : null;
            if (replied != null)
            {
                comment.Type = replied.Type;
                comment.ContentId = replied.ContentId;
                comment.UpUserId = replied.UserId;
            }
            Data.Comments.Add(comment);
            JsonObject msg = Msg(18);
            msg["comment"] = CommentItem(r, comment);
            return msg;
        }

        /// <summary>A comment as EComment decodes it; commentNum counts the comments answering it.</summary>
        JsonObject CommentItem(Request r, Comment c)
        {
            User author = Data.UserById(c.UserId) ?? new User { Name = string.Empty };
            User up = UpUser(c);
            return new JsonObject
            {
                ["id"] = c.Id,
                ["type"] = c.Type,
                ["orderId"] = c.ContentId,
                ["content"] = c.Content,
                ["publishtime"] = Millis(c.MinutesAgo),
                ["pointNum"] = Data.LikeCount(CommentType, c.Id),
                ["ispoint"] = r.User != null && Data.LikedBy(CommentType, c.Id).Contains(r.User.Id) ? 1 : 0,
                ["upUserName"] = up?.Name ?? string.Empty,
                ["upUserId"] = up?.Id ?? 0,
                ["commentNum"] = Data.CommentsOn(CommentType, c.Id).Count,
                ["userid"] = author.Id,
                ["username"] = author.Name,
                ["image"] = author.Image,
                ["newimage"] = HeadImage(r, author),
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
