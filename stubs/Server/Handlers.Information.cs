// Stand-in for the app server's information actions: an article or V article by id, the custom topic, a content's
// post item, collecting, tips (打赏) and their lists.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>EContentType values of the contents these actions take.</summary>
        const int ContentArticle = 1;
        const int ContentV = 2;
        const int ContentPost = 5;

        /// <summary>DashangState: open to a tip, already tipped by this user, not to be tipped.</summary>
        const int TipOpen = 1;
        const int TipGone = 2;
        const int TipClosed = 3;

        /// <summary>The upordown of a request for more (1), as against the newest page (2).</summary>
        const int UpOrDownMore = 1;
        /// <summary>Interlocutioncomment.Dashang: PK_SC_InterlocutionCommon of a tip that went through.</summary>
        const int CommonDashang = 5;
        /// <summary>VData.ChangeTitle: a post opens as 动态, a V article as 大盘分析.</summary>
        const int OpenTypePost = 5;

        /// <summary>What the reader, tips and collect need of a content, whatever table it is in.</summary>
        sealed class ContentInfo
        {
            public string Title;
            public string Text;
            public string Source;
            public string Topic;
            public string Image;
            public int AuthorId;
            public double MinutesAgo;
            public int Views;
            public bool NoTip;
        }

        /// <summary>An article of any list (announcement, data collection, investment reference) by id, or null.</summary>
        Article AnyArticle(int id)
        {
            return Data.Articles.Find(x => x.Id == id) ?? Data.DataCollection.Find(x => x.Id == id) ?? Data.Investment.Find(x => x.Id == id);
        }

        /// <summary>An article (announcement, data collection, investment reference or topic, type 1) or a post (type 2 or 5); null if none.</summary>
        ContentInfo FindContent(int type, int id)
        {
            if (type == ContentArticle)
            {
                Article a = AnyArticle(id);
                if (a != null)
                {
                    return new ContentInfo
                    {
                        Title = a.Title, Text = a.Description, Source = a.Source, Topic = "公告", Image = a.Image, AuthorId = a.AuthorId,
                        MinutesAgo = a.MinutesAgo, Views = a.Views, NoTip = a.NoTip,
                    };
                }
                Topic t = Data.Topics.Find(x => x.Id == id);
                if (t != null)
                {
                    return new ContentInfo
                    {
                        Title = t.Title, Text = t.Title, Source = Data.UserById(t.UserId)?.Name ?? string.Empty, Topic = "话题", Image = t.BigImage,
                        AuthorId = t.UserId, MinutesAgo = t.MinutesAgo, Views = t.Views,
                    };
                }
            }
            Post p = type == ContentV || type == ContentPost ? Data.Posts.Find(x => x.Id == id) : null;
            if (p != null)
            {
                return new ContentInfo
                {
                    Title = p.Title, Text = p.Content, Source = Data.UserById(p.UserId)?.Name ?? string.Empty, Topic = string.Empty,
                    Image = p.Pictures.FirstOrDefault() ?? string.Empty, AuthorId = p.UserId, MinutesAgo = p.MinutesAgo,
                    Views = p.Reads, NoTip = p.NoTip,
                };
            }
            return null;
        }

        /// <summary>The next page of a notice tag after articleid, appended by the client (upOrDown other than Up).</summary>
        JsonNode MoreArticles(Request r)
        {
            JsonObject msg = (JsonObject)NewArticles(r);
            msg["upOrDown"] = UpOrDownMore;
            return msg;
        }

        JsonNode ArticleById(Request r)
        {
            int id = r.Int("articleId");
            ContentInfo c = FindContent(ContentArticle, id);
            if (c == null)
            {
                return Common(ResultCode.OperateFailed);
            }
            JsonObject msg = Msg(10);
            msg["articleid"] = id;
            msg["title"] = c.Title;
            msg["source"] = c.Source;
            msg["writer"] = Data.UserById(c.AuthorId)?.Name ?? string.Empty;
            msg["pubdate"] = Stamp(Ago(c.MinutesAgo));
            msg["description"] = c.Text;
            msg["articlecontent"] = c.Text;
            msg["click"] = c.Views;
            msg["num"] = Data.CommentsOn(ContentArticle, id).Count;
            msg["topic"] = c.Topic;
            return msg;
        }

        JsonNode VArticleById(Request r)
        {
            Post p = Data.Posts.Find(x => x.Id == r.Int("id"));
            if (p == null)
            {
                return Common(ResultCode.OperateFailed);
            }
            JsonObject msg = Msg(23);
            msg["rep"] = VItem(r, p);
            return msg;
        }

        /// <summary>A post as a V article (EVItem).</summary>
        JsonObject VItem(Request r, Post p)
        {
            return new JsonObject
            {
                ["id"] = p.Id,
                ["username"] = Data.UserById(p.UserId)?.Name ?? string.Empty,
                ["content"] = p.Content,
                ["time"] = Millis(p.MinutesAgo),
                ["smallimage"] = r.Url(p.Pictures.FirstOrDefault()),
                ["num"] = Data.CommentsOn(p.Type, p.Id).Count,
                ["openType"] = p.Type == ContentPost ? OpenTypePost : p.Type,
                ["type"] = p.Type,
            };
        }

        /// <summary>The topics of a custom-topic banner, under its title.</summary>
        JsonNode CustomTopicList(Request r)
        {
            CustomTopic custom = Data.CustomTopics.Find(c => c.Id == r.Int("aid"));
            if (custom == null)
            {
                return new JsonArray();
            }
            JsonObject msg = Msg(133);
            msg["list"] = Items(custom.Topics.Select(id => Data.Topics.Find(t => t.Id == id)).Where(t => t != null), t => TopicItem(r, t));
            msg["title"] = custom.Title;
            return msg;
        }

        /// <summary>A content as a post item (EDongtaiItem), with its tip state and tippers' heads; a comment with what it answers.</summary>
        JsonNode OneDongtai(Request r)
        {
            int type = r.Int("t");
            int id = r.Int("i");
            Comment comment = type == CommentType ? Data.Comments.Find(x => x.Id == id) : null;
            if (comment != null)
            {
                JsonObject reply = Msg(41);
                reply["dt"] = CommentPostItem(r, comment);
                reply["dt"]["send"] = TipState(r, type, id);
                return reply;
            }
            ContentInfo c = FindContent(type, id);
            if (c == null)
            {
                return new JsonArray();
            }
            // an article or topic is listed as a post of its own type
            Post post = type == ContentArticle ? null : Data.Posts.Find(p => p.Id == id);
            JsonObject item = PostItem(r, post ?? new Post
            {
                Id = id, UserId = c.AuthorId, Type = type, Title = c.Title, Content = c.Text, MinutesAgo = c.MinutesAgo, Reads = c.Views,
                LikedBy = Data.LikedBy(type, id),
            });
            List<Tip> tips = TipsOn(type, id).ToList();
            item["send"] = TipState(r, type, id);
            item["people"] = tips.Select(t => t.UserId).Distinct().Count();
            item["hb"] = tips.Sum(t => t.Coins);
            JsonObject msg = Msg(41);
            msg["dt"] = item;
            // the newest six, oldest first: the app puts each one it hasn't got at the head of its list
            msg["list"] = Items(tips.Take(6).Reverse(), t => TipItem(r, t));
            return msg;
        }

        JsonNode CollectArticle(Request r)
        {
            if (!r.Form.ContainsKey("articleId"))
            {
                return Unserved(r);
            }
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            int id = r.Int("articleId");
            r.User.CollectedArticles.Remove(id);
            if (r.Int("collect") == 1 && FindContent(ContentArticle, id) != null)
            {
                r.User.CollectedArticles.Insert(0, id);
            }
            return CollectedArticles(r, r.User);
        }

        JsonNode CollectV(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            int id = r.Int("davArticalId");
            r.User.CollectedPosts.Remove(id);
            if (r.Int("type") == 1 && Data.Posts.Exists(p => p.Id == id))
            {
                r.User.CollectedPosts.Insert(0, id);
            }
            return CollectedPosts(r, r.User);
        }

        /// <summary>The user's collected articles, newest collected first (PK_SC_UserCollectedArticlesList).</summary>
        JsonObject CollectedArticles(Request r, User u)
        {
            JsonObject msg = Msg(17);
            msg["articles"] = Items(u.CollectedArticles.Select(CollectedArticle).Where(a => a != null), a => ArticleItem(r, a, a.Notice));
            return msg;
        }

        /// <summary>A collected id as an article row: an article of any list or a topic.</summary>
        Article CollectedArticle(int id)
        {
            Article a = AnyArticle(id);
            Topic t = a == null ? Data.Topics.Find(x => x.Id == id) : null;
            return t == null ? a : new Article
            {
                Id = t.Id, Title = t.Title, Source = Data.UserById(t.UserId)?.Name ?? string.Empty, Description = t.Title,
                MinutesAgo = t.MinutesAgo, Views = t.Views, Image = t.SmallImage, AuthorId = t.UserId,
            };
        }

        JsonObject CollectedPosts(Request r, User u)
        {
            JsonObject msg = Msg(34);
            msg["list"] = Items(u.CollectedPosts.Select(id => Data.Posts.Find(p => p.Id == id)).Where(p => p != null), p => VItem(r, p));
            return msg;
        }

        IEnumerable<Tip> TipsOn(int type, int id)
        {
            return Data.Tips.Where(t => t.Type == type && t.ContentId == id).OrderBy(t => t.MinutesAgo).ThenByDescending(t => t.Id);
        }

        int TipState(Request r, int type, int id)
        {
            ContentInfo c = FindContent(type, id);
            if (c == null || c.NoTip)
            {
                return TipClosed;
            }
            return r.User != null && Data.Tips.Exists(t => t.Type == type && t.ContentId == id && t.UserId == r.User.Id) ? TipGone : TipOpen;
        }

        /// <summary>A tipper (EDashangInfo): oid is the tip, id the user.</summary>
        JsonObject TipItem(Request r, Tip t)
        {
            User u = Data.UserById(t.UserId) ?? new User { Name = string.Empty };
            return new JsonObject
            {
                ["oid"] = t.Id,
                ["image"] = HeadImage(r, u),
                ["username"] = u.Name,
                ["time"] = Millis(t.MinutesAgo),
                ["hb"] = t.Coins,
                ["id"] = u.Id,
                ["force"] = u.Force,
                ["old"] = u.RegisterDays,
            };
        }

        /// <summary>The content a tip goes to, as the tip panel shows it (EorderDaShangInfo).</summary>
        JsonNode TipInfo(Request r)
        {
            int type = r.Int("type");
            int id = r.Int("id");
            ContentInfo c = FindContent(type, id);
            if (c == null)
            {
                return new JsonArray();
            }
            User author = Data.UserById(c.AuthorId) ?? new User { Name = string.Empty };
            JsonObject msg = Msg(129);
            msg["info"] = new JsonObject
            {
                ["image"] = HeadImage(r, author),
                ["username"] = author.Name,
                ["time"] = Stamp(Ago(c.MinutesAgo)),
                ["title"] = type == ContentArticle ? c.Title : string.Empty,
                ["content"] = c.Text,
                ["type"] = type,
                ["id"] = id,
            };
            return msg;
        }

        /// <summary>A tip: the coins go from the user to the content's author, once per user and content.</summary>
        JsonNode SendTip(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            int type = r.Int("type");
            int id = r.Int("id");
            int coins = r.Int("num");
            int state = TipState(r, type, id);
            if (state != TipOpen || coins <= 0)
            {
                return CoinMessage(r.User, CoinNone, 0, state == TipGone ? "已打赏过，不能重复打赏" : "该内容不能被打赏");
            }
            if (r.User.Coins < coins)
            {
                return Common(ResultCode.CoinNotEnough);
            }
            ContentInfo c = FindContent(type, id);
            User author = Data.UserById(c.AuthorId);
            ChangeCoins(r.User, -coins, "打赏", c.Title);
            if (author != null)
            {
                ChangeCoins(author, coins, "收到打赏", c.Title);
            }
            Data.Tips.Add(new Tip
            {
                Id = Data.Tips.Select(t => t.Id).DefaultIfEmpty(0).Max() + 1, Type = type, ContentId = id, UserId = r.User.Id, Coins = coins,
                MinutesAgo = MinutesAgoNow(),
            });
            return new JsonArray { CoinMessage(r.User, CommonDashang, coins, "打赏成功"), MyCoin(r) };
        }

        /// <summary>The tippers of a content, newest first; id is the last tip the client has (0 = first page).</summary>
        JsonNode TipperList(Request r)
        {
            int type = r.Int("type");
            int id = r.Int("aid");
            bool more;
            List<Tip> page = Page(TipsOn(type, id), t => t.Id, r.Int("id"), r.Int("num", 15), out more);
            JsonObject msg = Msg(125);
            msg["id"] = id;
            msg["type"] = type;
            msg["list"] = Items(page, t => TipItem(r, t));
            msg["hasmore"] = more;
            return msg;
        }
    }
}
