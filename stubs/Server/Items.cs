// Stand-in for the app server's reply builders: the JSON items (GoodsMarketInfo, EActivity, EDongtaiItem...) made from ServerData.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        static JsonObject Msg(int portal)
        {
            return new JsonObject { ["protocolId"] = portal };
        }

        static JsonObject Common(int state)
        {
            JsonObject msg = Msg(1);
            msg["state"] = state;
            return msg;
        }

        static JsonArray Items<T>(IEnumerable<T> items, Func<T, JsonNode> item)
        {
            JsonArray array = new JsonArray();
            foreach (T t in items)
            {
                array.Add(item(t));
            }
            return array;
        }

        /// <summary>
        /// Up to num items after the one whose id is cursor (cursor 0: from the first).
        /// </summary>
        static List<T> Page<T>(IEnumerable<T> ordered, Func<T, int> id, int cursor, int num, out bool more)
        {
            List<T> all = ordered.ToList();
            int start = cursor == 0 ? 0 : all.FindIndex(t => id(t) == cursor) + 1;
            if (start == 0 && cursor != 0)
            {
                start = all.Count;
            }
            more = all.Count - start > num;
            return all.Skip(start).Take(num).ToList();
        }

        static double Round2(double value)
        {
            return Math.Round(value, 2);
        }

        static int CompareVersions(string a, string b)
        {
            string[] pa = a.Split('.');
            string[] pb = b.Split('.');
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                int x, y;
                int.TryParse(i < pa.Length ? pa[i] : "0", out x);
                int.TryParse(i < pb.Length ? pb[i] : "0", out y);
                if (x != y)
                {
                    return x.CompareTo(y);
                }
            }
            return 0;
        }

        DateTime Ago(double minutes)
        {
            return Now.AddMinutes(-minutes);
        }

        long Millis(double minutesAgo)
        {
            return Millis(Ago(minutesAgo));
        }

        static long Millis(DateTime time)
        {
            return new DateTimeOffset(time).ToUnixTimeMilliseconds();
        }

        /// <summary>A time of day on the day that is days from today.</summary>
        long DayMillis(int days, int hour)
        {
            return Millis(Now.Date.AddDays(days).AddHours(hour));
        }

        static string Stamp(DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        IEnumerable<Activity> ActiveActivities(string slot)
        {
            return Data.Activities.Where(a => a.Slot == slot && a.BeginDays <= 0 && a.EndDays >= 0).OrderBy(a => a.Id);
        }

        JsonObject ActivityItem(Request r, Activity a)
        {
            return new JsonObject
            {
                ["id"] = a.Id,
                ["title"] = a.Title,
                ["photo"] = r.Url(a.Photo),
                ["type"] = a.Type,
                ["param"] = r.Url(a.Param),
                ["begin"] = DayMillis(a.BeginDays, 0),
                ["end"] = DayMillis(a.EndDays, 24) - 1,
                ["bigphoto"] = r.Url(a.BigPhoto),
                ["bigtype"] = a.SmallType,
            };
        }

        static double Rate(Goods g)
        {
            return g.YdClose > 0 ? (g.Recent - g.YdClose) / g.YdClose * 100 : 0;
        }

        static double FiveMinRate(Goods g)
        {
            return g.FiveMinPrice > 0 ? (g.Recent - g.FiveMinPrice) / g.FiveMinPrice * 100 : 0;
        }

        static double AveragePrice(Goods g)
        {
            return Round2((g.Open + g.Top + g.Bottom + g.Recent) / 4);
        }

        static double Turnover(Goods g)
        {
            return Round2(AveragePrice(g) * g.DealCount);
        }

        static double ChangeRate(Goods g, bool week)
        {
            return g.Stock > 0 ? (week ? g.DealCountWeek : g.DealCount) * 100.0 / g.Stock : 0;
        }

        JsonObject GoodsItem(Goods g)
        {
            Exchange exchange = Data.ExchangeById(g.DzpId);
            GoodsSprite sprite = g.Sprites.FirstOrDefault();
            return new JsonObject
            {
                ["goodsId"] = g.Id,
                ["dzpid"] = g.DzpId,
                ["name"] = g.Name,
                ["code"] = g.Code,
                ["ydclosingprice"] = g.YdClose,
                ["recentprice"] = g.Recent,
                ["topprice"] = g.Top,
                ["bottomprice"] = g.Bottom,
                ["openingprice"] = g.Open,
                ["dealprice"] = Turnover(g),
                ["dealcount"] = g.DealCount,
                ["topdown"] = Round2(g.Recent - g.YdClose),
                ["type"] = g.Type,
                ["totalprice"] = Round2(g.Recent * g.Stock),
                ["openOrclose"] = exchange != null && exchange.Open ? 1 : 0,
                ["publishprice"] = g.PublishPrice,
                ["nowprice"] = g.Recent,
                ["stock"] = g.Stock,
                ["sprittime"] = sprite == null ? string.Empty : SpriteTime(sprite),
                ["spritcolor"] = sprite?.Color ?? string.Empty,
                ["sprittype"] = sprite?.Info ?? string.Empty,
                ["showtime"] = sprite == null ? 0 : 1,
            };
        }

        /// <summary>Rank list number rt (0..11) of PK_CS_RankInfo, best first.</summary>
        static IEnumerable<Goods> RankOrder(int list, List<Goods> goods)
        {
            switch (list)
            {
                case 0: return goods.Where(g => Rate(g) > 0).OrderByDescending(Rate);
                case 1: return goods.Where(g => FiveMinRate(g) > 0).OrderByDescending(FiveMinRate);
                case 2: return goods.Where(g => Rate(g) < 0).OrderBy(Rate);
                case 3: return goods.Where(g => FiveMinRate(g) < 0).OrderBy(FiveMinRate);
                case 4: return goods.OrderByDescending(g => g.DealCount);
                case 5: return goods.OrderByDescending(Turnover);
                case 6: return goods.OrderByDescending(g => g.ClickDay);
                case 7: return goods.OrderByDescending(g => g.ClickWeek);
                case 8: return goods.OrderByDescending(g => g.CommentWeek);
                case 9: return goods.OrderByDescending(g => g.CommentHot);
                case 10: return goods.OrderByDescending(g => ChangeRate(g, false));
                case 11: return goods.OrderByDescending(g => ChangeRate(g, true));
                default: return Enumerable.Empty<Goods>();
            }
        }

        JsonObject RankItem(int list, Goods g)
        {
            double rate = list == 1 || list == 3 ? FiveMinRate(g) : Rate(g);
            return new JsonObject
            {
                ["goodsId"] = g.Id,
                ["dzpId"] = g.DzpId,
                ["goodsName"] = g.Name,
                ["dzpName"] = Data.ExchangeById(g.DzpId)?.Name ?? string.Empty,
                ["recentPrice"] = g.Recent,
                ["topDown"] = Round2(rate),
                ["dealCount"] = g.DealCount,
                ["dealPrice"] = Turnover(g),
                ["clickCount"] = list == 7 ? g.ClickWeek : g.ClickDay,
                ["comCount"] = list == 9 ? g.CommentHot : g.CommentWeek,
                ["changeRate"] = Round2(ChangeRate(g, list == 11)),
                ["isUp"] = Math.Sign(Round2(rate)),
            };
        }

        JsonObject NewGoodsItem(NewGoods n)
        {
            return new JsonObject
            {
                ["varieties"] = n.Name,
                ["totalnum"] = n.TotalNum,
                ["publishprice"] = n.PublishPrice,
                ["applybuydatabegin"] = n.ApplyBuyDays == null ? 0 : DayMillis(n.ApplyBuyDays[0], 9),
                ["applybuydataend"] = n.ApplyBuyDays == null ? 0 : DayMillis(n.ApplyBuyDays[1], 15),
                ["appointmentbegin"] = n.AppointmentDays == null ? 0 : DayMillis(n.AppointmentDays[0], 9),
                ["appointmentend"] = n.AppointmentDays == null ? 0 : DayMillis(n.AppointmentDays[1], 15),
                ["trusteeshipbegin"] = n.TrusteeshipDays == null ? 0 : DayMillis(n.TrusteeshipDays[0], 9),
                ["trusteeshipend"] = n.TrusteeshipDays == null ? 0 : DayMillis(n.TrusteeshipDays[1], 15),
                ["listed"] = n.ListedDays.HasValue ? DayMillis(n.ListedDays.Value, 9) : 0,
                ["successrate"] = n.SuccessRate,
                ["phonenum"] = n.Phone,
                ["dzpid"] = n.DzpId,
                ["details"] = n.ArticleId == 0 ? string.Empty : n.ArticleId.ToString(),
            };
        }

        /// <summary>p is the players' call: 1 long, 2 short, "zanwu" while nobody has bet.</summary>
        JsonObject QuizItem(Request r, Quiz q)
        {
            Exchange exchange = Data.ExchangeById(q.DzpId);
            Goods index = exchange == null ? null : Data.GoodsById(exchange.IndexGoodsId);
            string call = q.Long.Count + q.Short.Count == 0 ? "zanwu" : q.Long.Count >= q.Short.Count ? "1" : "2";
            bool bet = r.User != null && (q.Long.Contains(r.User.Id) || q.Short.Contains(r.User.Id));
            return new JsonObject
            {
                ["p"] = call,
                ["now"] = index?.Recent ?? 0,
                ["dzpid"] = q.DzpId,
                ["id"] = q.Id,
                ["dzpname"] = exchange?.Name ?? string.Empty,
                ["nowmoney"] = q.Prize,
                ["isbett"] = bet,
            };
        }

        JsonObject AreaItem(Request r, AreaActivity a)
        {
            return new JsonObject
            {
                ["id"] = a.Id,
                ["deadline"] = Stamp(Now.Date.AddDays(a.EndDays + 1).AddSeconds(-1)),
                ["statetext"] = a.Reward,
                ["linkurl"] = r.Url(a.Link),
                ["imageUrl"] = r.Url(a.Image),
                ["showsurtime"] = a.EndDays >= 0 ? 1 : 0,
                ["showstate"] = string.IsNullOrEmpty(a.Reward) ? 0 : 1,
            };
        }

        /// <summary>The head picture: the uploaded one as a URL, else the built-in number.</summary>
        static string HeadImage(Request r, User u)
        {
            return string.IsNullOrEmpty(u.Avatar) ? u.Image.ToString() : r.Url(u.Avatar);
        }

        JsonObject TopicItem(Request r, Topic t)
        {
            User author = Data.UserById(t.UserId);
            DateTime time = Ago(t.MinutesAgo);
            return new JsonObject
            {
                ["today"] = time.Date == Now.Date,
                ["time"] = Stamp(time),
                ["id"] = t.Id,
                ["bigimage"] = r.Url(t.BigImage),
                ["smallimage"] = r.Url(t.SmallImage),
                ["title"] = t.Title,
                ["order"] = t.Order,
                ["commentnum"] = Data.CommentsOn(ContentArticle, t.Id).Count,
                ["pageviews"] = t.Views,
                ["hb"] = t.Hb,
                ["username"] = author?.Name ?? string.Empty,
                // the topic row loads the writer's picture as a URL only
                ["image"] = author == null ? string.Empty : r.Url(author.Avatar),
            };
        }

        JsonObject PostItem(Request r, Post p)
        {
            User author = Data.UserById(p.UserId) ?? new User { Name = string.Empty };
            JsonObject item = new JsonObject
            {
                ["id"] = p.Id,
                ["username"] = author.Name,
                ["user_id"] = author.Id,
                ["linkId"] = p.LinkId,
                ["linkName"] = string.Empty,
                ["linkType"] = p.LinkType,
                ["content"] = p.Title,
                ["type"] = p.Type,
                ["newContent"] = p.Content,
                ["publishtime"] = Millis(p.MinutesAgo),
                ["pointNum"] = p.Likes + p.LikedBy.Count,
                ["ispoint"] = r.User != null && p.LikedBy.Contains(r.User.Id) ? 1 : 0,
                ["commentNum"] = Data.CommentsOn(p.Type, p.Id).Count,
                ["readNum"] = p.Reads,
                ["click"] = 0,
                ["newimage"] = HeadImage(r, author),
                ["image"] = author.Image.ToString(),
                ["adr"] = author.Address,
                ["v"] = author.Dl > 0,
                ["renzheng"] = author.Renzheng,
                ["mainLinkName"] = string.Empty,
                ["mainLinkId"] = 0,
                ["mainLinkType"] = 0,
                ["linkUserId"] = 0,
                ["linkUserName"] = string.Empty,
                ["dl"] = author.Dl,
                ["more2f"] = 0,
                ["labelName"] = p.Label,
                ["istop"] = p.Top,
                ["linkToName"] = string.Empty,
                ["linkToNameAdr"] = string.Empty,
                ["linkToNameTime"] = 0,
                ["ar"] = author.Ar,
                ["send"] = 0,
                ["people"] = 0,
                ["hb"] = 0,
                ["list"] = Items(p.Pictures, s => JsonValue.Create(r.Url(s))),
                ["force"] = author.Force,
                ["old"] = author.RegisterDays,
            };
            AddLink(r, item, p.LinkType, p.LinkId);
            return item;
        }

        /// <summary>An article in a list; tag is the notice tag of the list it is listed under.</summary>
        JsonObject ArticleItem(Request r, Article a, int tag)
        {
            User author = Data.UserById(a.AuthorId);
            DateTime time = Ago(a.MinutesAgo);
            return new JsonObject
            {
                ["id"] = a.Id,
                ["title"] = a.Title,
                ["source"] = a.Source,
                ["pubdate"] = Stamp(time),
                ["dzpid"] = tag,
                ["description"] = a.Description,
                ["articleclassify"] = a.Classify,
                ["num"] = Data.CommentsOn(ContentArticle, a.Id).Count,
                ["istoday"] = time.Date == Now.Date,
                ["pubtime"] = Millis(time),
                ["pageviews"] = a.Views,
                ["url"] = r.Url("/gabitj?ad=" + a.Id),
                ["image"] = r.Url(a.Image),
                ["uid"] = a.AuthorId,
                ["username"] = author?.Name ?? string.Empty,
            };
        }

        /// <summary>Another user as seen by the requesting one (UserInfo).</summary>
        JsonObject UserItem(Request r, User u)
        {
            return new JsonObject
            {
                ["attentionid"] = 0,
                ["image"] = u.Image.ToString(),
                ["username"] = u.Name,
                ["summary"] = u.Intro,
                ["isdav"] = u.Dl > 0,
                ["userid"] = u.Id,
                ["option"] = Items(u.Options, id => JsonValue.Create(id)),
                ["attentionids"] = u.Follows.Count,
                ["fansids"] = Data.Users.Count(f => f.Follows.Contains(u.Id)),
                ["isatttion"] = r.User != null && r.User.Follows.Contains(u.Id),
                ["dongtainum"] = Data.Posts.Count(p => p.UserId == u.Id),
                ["dl"] = u.Dl,
                ["newimage"] = HeadImage(r, u),
                ["ar"] = u.Ar,
                ["isself"] = r.User != null && r.User.Id == u.Id,
                ["goodsnum"] = u.Options.Count,
                ["force"] = u.Force,
                ["old"] = u.RegisterDays,
                ["renzheng"] = u.Renzheng,
                ["jianjie"] = u.Intro,
            };
        }

        /// <summary>A question with its accepted answer, or else its best liked one, as the quoted answer.</summary>
        JsonObject QuestionItem(Request r, Question q)
        {
            User asker = Data.UserById(q.UserId) ?? new User { Name = string.Empty };
            Answer shown = q.Answers.FirstOrDefault(a => a.Id == q.AcceptedAnswerId)
                ?? q.Answers.OrderByDescending(a => a.Likes).FirstOrDefault();
            User answerer = shown == null ? null : Data.UserById(shown.UserId);
            return new JsonObject
            {
                ["id"] = q.Id,
                ["content"] = q.Content,
                ["username"] = asker.Name,
                ["uid"] = asker.Id,
                ["answernum"] = q.Answers.Count(a => a.ReplyTo == 0),
                ["pointnum"] = Data.LikeCount(ServerData.ContentInterlocution, q.Id),
                ["time"] = Millis(q.MinutesAgo),
                ["design"] = q.AcceptedAnswerId != 0,
                ["isanswer"] = q.AcceptedAnswerId != 0,
                ["ispoint"] = r.User != null && Data.LikedBy(ServerData.ContentInterlocution, q.Id).Contains(r.User.Id),
                ["price"] = q.Reward,
                ["aid"] = shown?.Id ?? 0,
                ["readNum"] = q.Reads,
                ["isdav"] = asker.Dl > 0,
                ["url"] = r.Url(asker.Avatar),
                ["image"] = asker.Image,
                ["myself"] = r.User != null && r.User.Id == asker.Id,
                ["adr"] = asker.Address,
                ["type"] = 6,
                ["hasnew"] = false,
                ["state"] = 0,
                ["dl"] = asker.Dl,
                ["newimage"] = HeadImage(r, asker),
                ["reply"] = 0,
                ["ar"] = asker.Ar,
                ["answerName"] = answerer?.Name ?? string.Empty,
                ["answerContent"] = shown?.Content ?? string.Empty,
                ["comnum"] = Data.CommentsOn(ServerData.ContentInterlocution, q.Id).Count,
                ["force"] = asker.Force,
                ["old"] = asker.RegisterDays,
                ["renzheng"] = asker.Renzheng,
            };
        }

        /// <summary>
        /// Badge counters of a user: what the user has not seen of what others made on or to their content (likes, comments, posts
        /// that @ them, tips, fans, answers and replies), of the posts of the users they follow and of their messages; all zero for
        /// a guest. Tips count only for a V user, who alone has the 打赏我的 list that clears them.
        /// </summary>
        JsonObject NoticeCounters(User u)
        {
            int likes = 0, comments = 0, fans = 0, followed = 0, news = 0, answers = 0, replies = 0, toMe = 0, tips = 0;
            if (u != null)
            {
                likes = Data.Posts.Where(p => p.UserId == u.Id).Sum(p => NewLikers(p).Count());
                comments = CommentsTo(u).Count(c => !u.Seen.Comments.Contains(c.Id));
                fans = Data.Users.Count(f => f.Follows.Contains(u.Id) && !u.Seen.Fans.Contains(f.Id));
                followed = Data.Posts.Count(p => u.Follows.Contains(p.UserId) && !u.Seen.Followed.Contains(p.Id));
                news = Data.NewsCategories.Sum(c => MessagesOf(u, c.Id).Count(m => !m.ReadBy.Contains(u.Id)));
                answers = Data.Questions.Where(q => q.UserId == u.Id).Sum(NewAnswers);
                replies = Data.Questions.Sum(q => q.Answers.Where(a => a.UserId == u.Id && a.ReplyTo == 0).Sum(a => NewReplies(q, a)));
                toMe = Data.Posts.Count(p => Mentions(p, u) && !u.Seen.ToMe.Contains(p.Id));
                tips = u.Dl > 0 ? TipsTo(u).Count(t => !u.Seen.Tips.Contains(t.Id)) : 0;
            }
            JsonObject msg = Msg(46);
            msg["pintnum"] = likes;
            msg["commentnum"] = comments;
            msg["attentionnum"] = fans;
            msg["aucnum"] = followed;
            msg["informNum"] = news;
            msg["answernum"] = answers;
            msg["replynum"] = replies;
            msg["newpointnum"] = toMe;
            msg["dashangme"] = tips;
            msg["live"] = Data.App.Live;
            return msg;
        }

        /// <summary>What a client gets on logging in: its user, V images, self-option goods, price alerts (unless left out), board
        /// order, collected articles and posts, badges and its user info.</summary>
        JsonArray LoginMessages(Request r, User u, bool closeLogin, bool warnings = true)
        {
            JsonObject info = Msg(3);
            info["username"] = u.Name;
            info["telephone"] = u.Phone;
            info["image"] = u.Image;
            info["newimage"] = HeadImage(r, u);
            info["userid"] = u.Id;
            info["money"] = u.Coins;
            info["answer"] = u.Answerer;
            info["sgin"] = u.SignedToday;
            info["iscloselogin"] = closeLogin;
            info["force"] = u.Force;
            info["old"] = u.RegisterDays;
            info["renzheng"] = u.Renzheng;
            info["jianjie"] = u.Intro;
            info["shareimage"] = r.Url("/img/qr/" + u.Id + "_200x200.png");
            info["dl"] = u.Dl;
            info["hasattenbar"] = Data.Bars.Any(b => b.Followers.Contains(u.Id));

            JsonArray reply = new JsonArray { info };
            if (u.Dl > 0)
            {
                JsonObject dav = Msg(27);
                dav["info"] = new JsonObject
                {
                    ["bigimage"] = r.Url("/img/dav/" + u.Id + "_big_720x300.png"),
                    ["smallimage"] = r.Url("/img/dav/" + u.Id + "_small_96x96.png"),
                };
                reply.Add(dav);
            }
            reply.Add(SelfOptionList(u));
            if (warnings)
            {
                reply.Add(WarningList(u));
            }
            reply.Add(DzpOrderMessage(u.DzpOrder));
            reply.Add(CollectedArticles(r, u));
            reply.Add(CollectedPosts(r, u));
            reply.Add(NoticeCounters(u));
            reply.Add(UserInfoMessage(r, u));
            return reply;
        }
    }
}
