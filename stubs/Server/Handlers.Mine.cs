// Stand-in for the app server's actions of 我的: the memos, the system messages, the comments I received, who liked my posts,
// the tips to my content and the tips I gave.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>EMemoRequestType of um's t.</summary>
        const int MemoSeek = 0;
        const int MemoAdd = 1;
        const int MemoUpdate = 2;
        const int MemoDelete = 3;

        /// <summary>EDongtaiType lists of 我的 (gdtl's t), served with the other feeds.</summary>
        const int DongtaiMy = 7;
        const int DongtaiGetComment = 9;
        const int DongtaiTome = 10;
        const int DongtaiMeLike = 11;

        /// <summary>DashangType of getsendhbinfo's type: the tips to me (the other is the tips I gave).</summary>
        const int DashangMe = 0;

        static bool IsMineFeed(int type)
        {
            return type == DongtaiMy || type == DongtaiGetComment || type == DongtaiTome || type == DongtaiMeLike;
        }

        /// <summary>
        /// gdtl GetComment: the comments others wrote on my posts and comments, newest first, num after pointid (up: from the
        /// newest); they are seen now.
        /// </summary>
        JsonNode ReceivedComments(Request r)
        {
            bool up = r.Bool("up");
            bool more;
            IEnumerable<Comment> received = CommentsTo(r.User).OrderBy(c => c.MinutesAgo).ThenByDescending(c => c.Id);
            List<Comment> page = Page(received, c => c.Id, up ? 0 : r.Int("pointid"), r.Int("num", 10), out more);
            r.User.Seen.Comments.UnionWith(received.Select(c => c.Id));
            JsonObject msg = Msg(40);
            msg["cl"] = Items(page, c => ReceivedCommentItem(r, c));
            msg["m"] = more;
            msg["up"] = up;
            msg["t"] = DongtaiGetComment;
            msg["ui"] = r.Int("ui");
            msg["dzpid"] = r.Int("dzpid");
            return msg;
        }

        /// <summary>The comments others wrote on the user's posts and comments.</summary>
        IEnumerable<Comment> CommentsTo(User u)
        {
            return Data.Comments.Where(c => c.UserId != u.Id && CommentedUser(c) == u.Id);
        }

        /// <summary>The user whose post or comment a comment answers, 0 for other content.</summary>
        int CommentedUser(Comment c)
        {
            return c.Type == CommentType ? Data.Comments.Find(x => x.Id == c.ContentId)?.UserId ?? 0
                : Data.Posts.Find(p => p.Type == c.Type && p.Id == c.ContentId)?.UserId ?? 0;
        }

        /// <summary>A comment in the received list: a post item of type comment, linked to what it answers.</summary>
        JsonObject ReceivedCommentItem(Request r, Comment c)
        {
            JsonObject item = PostItem(r, new Post
            {
                Id = c.Id, UserId = c.UserId, Type = CommentType, Title = c.Content, Content = c.Content, MinutesAgo = c.MinutesAgo,
                Likes = c.Likes, LikedBy = Data.LikedBy(CommentType, c.Id),
            });
            item["linkId"] = c.ContentId;
            item["linkType"] = c.Type;
            item["linkName"] = c.Type == CommentType ? Data.Comments.Find(x => x.Id == c.ContentId)?.Content
                : Data.Posts.Find(p => p.Type == c.Type && p.Id == c.ContentId)?.Title;
            return item;
        }

        /// <summary>
        /// um: t Seek lists n of my memos, newest first, older than time (0: from the newest); Add writes one, Update
        /// changes memo i, Delete removes it. The reply's l holds the memos listed or the one changed.
        /// </summary>
        JsonNode Memos(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            int type = r.Int("t");
            List<Memo> mine = Data.Memos.Where(m => m.UserId == r.User.Id).OrderBy(m => m.MinutesAgo).ThenByDescending(m => m.Id).ToList();
            List<Memo> list;
            bool more = false;
            if (type == MemoSeek)
            {
                long before = r.Long("time");
                List<Memo> older = mine.Where(m => before == 0 || Millis(m.MinutesAgo) < before).ToList();
                int num = r.Int("n", 10);
                list = older.Take(num).ToList();
                more = older.Count > num;
            }
            else
            {
                Memo memo = type == MemoAdd ? new Memo
                {
                    Id = Data.Memos.Count == 0 ? 1 : Data.Memos.Max(m => m.Id) + 1,
                    UserId = r.User.Id,
                    MinutesAgo = MinutesAgoNow(),
                } : mine.Find(m => m.Id == r.Int("i"));
                if (memo == null || (type != MemoAdd && type != MemoUpdate && type != MemoDelete))
                {
                    return Common(ResultCode.OperateFailed);
                }
                if (type == MemoDelete)
                {
                    Data.Memos.Remove(memo);
                }
                else
                {
                    memo.Title = Uri.UnescapeDataString(r.Str("tit"));
                    memo.Content = Uri.UnescapeDataString(r.Str("c"));
                }
                if (type == MemoAdd)
                {
                    Data.Memos.Add(memo);
                }
                list = new List<Memo> { memo };
            }
            JsonObject msg = Msg(59);
            msg["l"] = Items(list, m => new JsonObject
            {
                ["id"] = m.Id,
                ["tit"] = m.Title,
                ["c"] = m.Content,
                ["time"] = Millis(m.MinutesAgo),
            });
            msg["t"] = type;
            msg["m"] = more;
            return msg;
        }
    
        /// <summary>The system messages of a category that the user gets, newest first.</summary>
        List<NewsMessage> MessagesOf(User user, int category)
        {
            return Data.NewsMessages.Where(m => m.Category == category && (m.UserId == 0 || m.UserId == user.Id))
                .OrderBy(m => m.MinutesAgo).ThenByDescending(m => m.Id).ToList();
        }

        /// <summary>gi: the message categories, each with its newest message and the number the user has not seen.</summary>
        JsonNode NewsCategories(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            JsonObject msg = Msg(127);
            msg["lri"] = Items(Data.NewsCategories.OrderBy(c => c.Order), c =>
            {
                List<NewsMessage> messages = MessagesOf(r.User, c.Id);
                NewsMessage newest = messages.FirstOrDefault();
                return new JsonObject
                {
                    ["id"] = c.Id,
                    ["title"] = c.Title,
                    ["image"] = r.Url(c.Image),
                    ["description"] = newest?.Content ?? string.Empty,
                    ["pubdate"] = newest == null ? string.Empty : Stamp(Ago(newest.MinutesAgo)),
                    ["num"] = messages.Count(m => !m.ReadBy.Contains(r.User.Id)),
                };
            });
            return msg;
        }

        /// <summary>
        /// gif: num messages of category type, newest first, older than message id (0: from the newest); the user has now
        /// seen them, and the 我的消息 count goes down.
        /// </summary>
        JsonNode NewsMessages(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            bool more;
            List<NewsMessage> page = Page(MessagesOf(r.User, r.Int("type")), m => m.Id, r.Int("id"), r.Int("num", 10), out more);
            foreach (NewsMessage m in page.Where(m => !m.ReadBy.Contains(r.User.Id)))
            {
                m.ReadBy.Add(r.User.Id);
            }
            JsonObject msg = Msg(58);
            msg["list"] = Items(page, m => new JsonObject
            {
                ["id"] = m.Id,
                ["type"] = m.Type,
                ["title"] = m.Title,
                ["content"] = m.Content,
                ["time"] = Millis(m.MinutesAgo),
                ["parameter"] = m.Parameter,
                // the app puts http:// before it
                ["url"] = m.Url.Length == 0 ? string.Empty : new Uri(r.Host).Authority + m.Url,
            });
            msg["hasmore"] = more;
            return msg;
        }
    
        /// <summary>
        /// wpm: the likes others gave my posts, newest first; updown 2 the newest num, 1 the num before like id. A like first seen
        /// here is dated now, and is new no more.
        /// </summary>
        JsonNode LikesToMe(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            List<Post> mine = Data.Posts.Where(p => p.UserId == r.User.Id).ToList();
            foreach (Post p in mine)
            {
                foreach (int user in NewLikers(p).ToList())
                {
                    Data.LikeRecords.Add(new LikeRecord
                    {
                        Id = Data.LikeRecords.Count == 0 ? 1 : Data.LikeRecords.Max(l => l.Id) + 1,
                        UserId = user,
                        PostId = p.Id,
                        MinutesAgo = MinutesAgoNow(),
                    });
                }
            }
            bool newest = r.Int("updown") == UpOrDownUp;
            IEnumerable<LikeRecord> likes = Data.LikeRecords
                .Where(l => mine.Exists(p => p.Id == l.PostId && p.LikedBy.Contains(l.UserId))).OrderByDescending(l => l.Id);
            bool more;
            List<LikeRecord> page = Page(likes, l => l.Id, newest ? 0 : r.Int("id"), r.Int("num", 10), out more);
            JsonObject msg = Msg(42);
            msg["points"] = Items(page, l =>
            {
                Post p = mine.Find(x => x.Id == l.PostId);
                return LikeInfoItem(r, l.Id, p.Type, p.Id, p.Title, l.UserId, l.MinutesAgo, 0);
            });
            msg["hasmore"] = more ? 1 : 0;
            return msg;
        }

        /// <summary>The users whose like of a post its writer has not seen in 赞我的: no like record of it yet.</summary>
        IEnumerable<int> NewLikers(Post p)
        {
            return p.LikedBy.Where(u => u != p.UserId && !Data.LikeRecords.Exists(l => l.PostId == p.Id && l.UserId == u));
        }

        /// <summary>The tips others gave the user's content.</summary>
        IEnumerable<Tip> TipsTo(User u)
        {
            return Data.Tips.Where(t => FindContent(t.Type, t.ContentId)?.AuthorId == u.Id);
        }

        /// <summary>
        /// getsendhbinfo: type DashangMe the tips others gave my content, with the tipper; MyDashang the tips I gave, with the
        /// content's author. Newest first; upordown 2 the newest num (and they are seen), 1 the num after tip id.
        /// </summary>
        JsonNode TipsOfMine(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            int me = r.User.Id;
            int type = r.Int("type");
            bool toMe = type == DashangMe;
            IEnumerable<Tip> tips = (toMe ? TipsTo(r.User) : Data.Tips.Where(t => t.UserId == me)).OrderBy(t => t.MinutesAgo).ThenByDescending(t => t.Id);
            bool newest = r.Int("upordown") == UpOrDownUp;
            bool more;
            List<Tip> page = Page(tips, t => t.Id, newest ? 0 : r.Int("id"), r.Int("num", 15), out more);
            if (newest && toMe)
            {
                r.User.Seen.Tips.UnionWith(tips.Select(t => t.Id));
            }
            JsonObject msg = Msg(130);
            msg["list"] = Items(page, t =>
            {
                ContentInfo c = FindContent(t.Type, t.ContentId);
                return LikeInfoItem(r, t.Id, t.Type, t.ContentId, c?.Title ?? string.Empty, toMe ? t.UserId : c?.AuthorId ?? 0, t.MinutesAgo, t.Coins);
            });
            msg["hasmore"] = more;
            msg["updown"] = r.Int("upordown");
            msg["type"] = type;
            return msg;
        }

        /// <summary>A row of the likes or tips lists (ELikeInfo): the content it is on, the other user, when, the coins.</summary>
        JsonObject LikeInfoItem(Request r, int id, int type, int orderId, string linkName, int userId, double minutesAgo, int num)
        {
            User u = Data.UserById(userId) ?? new User { Name = string.Empty };
            return new JsonObject
            {
                ["id"] = id,
                ["type"] = type,
                ["orderid"] = orderId,
                ["linkname"] = linkName,
                ["image"] = u.Image.ToString(),
                ["username"] = u.Name,
                ["time"] = Millis(minutesAgo),
                ["adr"] = u.Address,
                ["uid"] = u.Id,
                ["newimage"] = HeadImage(r, u),
                ["v"] = u.Dl > 0,
                ["dl"] = u.Dl,
                ["ar"] = u.Ar,
                ["num"] = num,
                ["force"] = u.Force,
                ["old"] = u.RegisterDays,
                ["renzheng"] = u.Renzheng,
            };
        }
    }
}
