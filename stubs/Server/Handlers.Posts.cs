// Stand-in for the app server's posts (动态) and bars (贴吧): the post feeds, the bar lists and a bar's posts, following a bar;
// what a share sheet shows of a content.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>PK_SC_BarAttention's state for a bar the user now follows; any other state: not followed.</summary>
        const int BarFollowed = 61;
        const int BarUnfollowed = 62;

        /// <summary>EDongtaiType feeds served besides New and V.</summary>
        const int DongtaiGuanZhu = 3;
        const int DongtaiDay = 4;
        const int DongtaiWeek = 5;
        const int DongtaiMonth = 6;
        const int DongtaiSelfGoods = 12;

        /// <summary>BarPosts lists of gtbl's t.</summary>
        const int BarSquare = 0;
        const int BarHot = 1;
        const int BarHome = 2;
        const int FollowBars = 3;
        const int HotBars = 4;
        const int BarPageSize = 10;

        /// <summary>Comments of a quoted thread a getmore answers.</summary>
        const int ThreadPageSize = 5;

        /// <summary>EResult of a stored post.</summary>
        const int AddDongtaiSuccess = 11;

        /// <summary>EContentType of a topic a post links.</summary>
        const int ContentTopic = 8;

        static bool FeedNeedsLogin(int type)
        {
            return type == DongtaiGuanZhu || type == DongtaiSelfGoods || IsMineFeed(type);
        }

        /// <summary>
        /// The posts of a feed (EDongtaiType) in its order, null for a feed not served: New all posts, V those of V users,
        /// User those of the user ui, GuanZhu those of the users I follow, SelfGoodComm those linking my self-select goods, My mine,
        /// Tome those that @ me ([url=my id], and the @ count is read), MeLike those I like, newest first; Day, Week, Month
        /// the posts of that time, hottest first.
        /// </summary>
        IEnumerable<Post> FeedPosts(Request r, int type)
        {
            IEnumerable<Post> newest = Data.Posts.OrderBy(p => p.MinutesAgo).ThenByDescending(p => p.Id);
            switch (type)
            {
                case DongtaiNew:
                    return newest;
                case DongtaiV:
                    return newest.Where(p => (Data.UserById(p.UserId)?.Dl ?? 0) > 0);
                case DongtaiUser:
                    return newest.Where(p => p.UserId == r.Int("ui"));
                case DongtaiGuanZhu:
                    IEnumerable<Post> followed = newest.Where(p => r.User.Follows.Contains(p.UserId));
                    r.User.Seen.Followed.UnionWith(followed.Select(p => p.Id));
                    return followed;
                case DongtaiSelfGoods:
                    return newest.Where(p => p.LinkType == GoodsType && r.User.Options.Contains(p.LinkId));
                case DongtaiMy:
                    return newest.Where(p => p.UserId == r.User.Id);
                case DongtaiTome:
                    IEnumerable<Post> toMe = newest.Where(p => Mentions(p, r.User));
                    r.User.Seen.ToMe.UnionWith(toMe.Select(p => p.Id));
                    return toMe;
                case DongtaiMeLike:
                    return newest.Where(p => p.LikedBy.Contains(r.User.Id));
                case DongtaiDay:
                case DongtaiWeek:
                case DongtaiMonth:
                    TimeSpan span = TimeSpan.FromDays(type == DongtaiDay ? 1 : type == DongtaiWeek ? 7 : 30);
                    return Hottest(Data.Posts.Where(p => p.MinutesAgo < span.TotalMinutes));
                default:
                    return null;
            }
        }

        /// <summary>Whether a post @s the user: [url=the user's id] in its title or text.</summary>
        static bool Mentions(Post p, User u)
        {
            string link = "[url=" + u.Id + "]";
            return p.Title.Contains(link) || p.Content.Contains(link);
        }

        /// <summary>Most liked and commented first.</summary>
        IEnumerable<Post> Hottest(IEnumerable<Post> posts)
        {
            return posts.OrderByDescending(p => p.Likes + p.LikedBy.Count + Data.CommentsOn(p.Type, p.Id).Count).ThenByDescending(p => p.Id);
        }

        /// <summary>
        /// gtbl, page p (from 1) of a bar list (BarPosts t): the square's newest bar posts, the hot bar posts, a bar's posts
        /// (id) with the bar, the bars I follow, the bars with the most followers.
        /// </summary>
        JsonNode BarPostList(Request r)
        {
            int type = r.Int("t");
            int page = Math.Max(1, r.Int("p"));
            JsonObject msg = Msg(135);
            IEnumerable<Post> posts = Enumerable.Empty<Post>();
            IEnumerable<Bar> bars = Enumerable.Empty<Bar>();
            IEnumerable<Post> barPosts = Data.Posts.Where(p => p.BarId != 0);
            switch (type)
            {
                case BarSquare:
                    posts = barPosts.OrderBy(p => p.MinutesAgo).ThenByDescending(p => p.Id);
                    break;
                case BarHot:
                    posts = Hottest(barPosts);
                    break;
                case BarHome:
                    Bar bar = Data.BarById(r.Int("id"));
                    if (bar == null)
                    {
                        return Common(ResultCode.OperateFailed);
                    }
                    posts = barPosts.Where(p => p.BarId == bar.Id).OrderBy(p => p.MinutesAgo).ThenByDescending(p => p.Id);
                    msg["barPostsInfo"] = BarItem(r, bar);
                    break;
                case FollowBars:
                    if (r.User == null)
                    {
                        return Common(ResultCode.Unlogin);
                    }
                    bars = Data.Bars.Where(b => b.Followers.Contains(r.User.Id)).OrderBy(b => b.Id);
                    break;
                case HotBars:
                    bars = Data.Bars.OrderByDescending(b => b.Followers.Count).ThenBy(b => b.Id);
                    break;
                default:
                    return Unserved(r);
            }
            List<Post> postList = posts.ToList();
            List<Bar> barList = bars.ToList();
            msg["list"] = Items(postList.Skip((page - 1) * BarPageSize).Take(BarPageSize), p => BarPostItem(r, p, type));
            msg["barlist"] = Items(barList.Skip((page - 1) * BarPageSize).Take(BarPageSize), b => BarItem(r, b));
            msg["hasmore"] = Math.Max(postList.Count, barList.Count) > page * BarPageSize;
            msg["type"] = type;
            msg["upordown"] = page == 1;
            return msg;
        }

        /// <summary>
        /// The link fields of an item that quotes the content type/id: its name (a goods, article, post or question), a post's or
        /// comment's writer and time; a comment also its thread: whom it answers (linkToName), the content the thread is on
        /// (mainLink), more2f when comments lie between the two.
        /// </summary>
        void AddLink(Request r, JsonObject item, int type, int id)
        {
            item["linkName"] = ContentName(type, id);
            Comment comment = type == CommentType ? Data.Comments.Find(c => c.Id == id) : null;
            Post post = Data.Posts.Find(p => p.Type == type && p.Id == id);
            User writer = Data.UserById(comment?.UserId ?? post?.UserId ?? 0);
            if (writer != null)
            {
                item["linkUserName"] = writer.Name;
                item["linkUserId"] = writer.Id;
                item["linkToNameAdr"] = writer.Address;
                item["linkToNameTime"] = Millis(comment?.MinutesAgo ?? post.MinutesAgo);
            }
            if (comment == null)
            {
                return;
            }
            Comment answered = Parent(comment);
            item["linkToName"] = answered == null ? string.Empty : Data.UserById(answered.UserId)?.Name ?? string.Empty;
            item["more2f"] = answered == null ? 0 : 1;
            Comment first = comment;
            while (Parent(first) != null)
            {
                first = Parent(first);
            }
            item["mainLinkType"] = first.Type;
            item["mainLinkId"] = first.ContentId;
            item["mainLinkName"] = ContentName(first.Type, first.ContentId);
        }

        /// <summary>The comment a comment answers, null for one on a content.</summary>
        Comment Parent(Comment c)
        {
            return c != null && c.Type == CommentType ? Data.Comments.Find(x => x.Id == c.ContentId) : null;
        }

        string ContentName(int type, int id)
        {
            switch (type)
            {
                case GoodsType:
                    return Data.GoodsById(id)?.Name ?? string.Empty;
                case CommentType:
                    return Data.Comments.Find(c => c.Id == id)?.Content ?? string.Empty;
                case ContentArticle:
                    return AnyArticle(id)?.Title ?? string.Empty;
                case ServerData.ContentInterlocution:
                    return Data.Questions.Find(q => q.Id == id)?.Content ?? string.Empty;
                case ServerData.ContentAnswer:
                    return Data.Questions.SelectMany(q => q.Answers).FirstOrDefault(a => a.Id == id)?.Content ?? string.Empty;
                case ContentTopic:
                    return Data.Topics.Find(t => t.Id == id)?.Title ?? string.Empty;
                default:
                    return Data.Posts.Find(p => p.Type == type && p.Id == id)?.Title ?? string.Empty;
            }
        }

        /// <summary>A comment as a post item (EDongtaiItem) that quotes what it answers.</summary>
        JsonObject CommentPostItem(Request r, Comment c)
        {
            return PostItem(r, new Post
            {
                Id = c.Id, UserId = c.UserId, Type = CommentType, Title = c.Content, Content = c.Content, MinutesAgo = c.MinutesAgo,
                Likes = c.Likes, LikedBy = Data.LikedBy(CommentType, c.Id), LinkType = c.Type, LinkId = c.ContentId,
            });
        }

        /// <summary>
        /// getmore: the thread above a quoted comment, the comments it answers nearest first, from the one above type/id; the
        /// client keeps it under the quoted content maintype/mainid.
        /// </summary>
        JsonNode QuotedThread(Request r)
        {
            List<Comment> thread = new List<Comment>();
            Comment c = r.Int("type") == CommentType ? Data.Comments.Find(x => x.Id == r.Int("id")) : null;
            for (c = Parent(c); c != null; c = Parent(c))
            {
                thread.Add(c);
            }
            JsonObject msg = Msg(110);
            msg["list"] = Items(thread.Take(ThreadPageSize), x => CommentPostItem(r, x));
            msg["hasmore"] = thread.Count > ThreadPageSize;
            msg["type"] = r.Int("maintype");
            msg["id"] = r.Int("mainid");
            msg["ordertype"] = r.Int("maintype");
            msg["orderid"] = r.Int("mainid");
            msg["up"] = r.Bool("up");
            msg["hot"] = r.Bool("hot");
            return msg;
        }

        /// <summary>adt: the logged-in user's post of text c, stored as the newest post.</summary>
        JsonNode AddPost(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            string text = Uri.UnescapeDataString(r.Str("c"));
            Data.Posts.Add(new Post
            {
                Id = Data.Posts.Select(p => p.Id).DefaultIfEmpty(0).Max() + 1,
                UserId = r.User.Id,
                Type = ContentPost,
                Title = text,
                Content = text,
                MinutesAgo = MinutesAgoNow(),
            });
            return Common(AddDongtaiSuccess);
        }

        /// <summary>A post in a bar list (BarDongtaiItem); type is the list's BarPosts.</summary>
        JsonObject BarPostItem(Request r, Post p, int type)
        {
            User author = Data.UserById(p.UserId) ?? new User { Name = string.Empty };
            return new JsonObject
            {
                ["linkid"] = p.Id,
                ["userid"] = author.Id,
                ["tiebaid"] = p.BarId,
                ["tiebaname"] = Data.BarById(p.BarId)?.Name ?? string.Empty,
                ["username"] = author.Name,
                ["title"] = p.Title,
                ["content"] = p.Content,
                ["type"] = type,
                ["contentType"] = p.Type,
                ["publishtime"] = Millis(p.MinutesAgo),
                ["updatetime"] = Millis(p.MinutesAgo),
                ["pointNum"] = p.Likes + p.LikedBy.Count,
                ["ispoint"] = r.User != null && p.LikedBy.Contains(r.User.Id),
                ["commentNum"] = Data.CommentsOn(p.Type, p.Id).Count,
                ["readNum"] = p.Reads,
                ["image"] = r.Url(author.Avatar),
                ["power"] = author.Force,
                ["registerduration"] = author.RegisterDays,
                ["source"] = string.Empty,
                ["v"] = author.Dl > 0,
                ["dl"] = author.Dl,
                ["ar"] = author.Ar,
                ["renzheng"] = author.Renzheng,
                ["showTexture"] = Items(p.Pictures, s => JsonValue.Create(r.Url(s))),
            };
        }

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
