// Stand-in for the app server's actions: one handler per action the client posts, answers computed from ServerData.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>EResult values the client's PK_SC_CommonMessage (portal 1) shows.</summary>
        public static class ResultCode
        {
            public const int Unlogin = 0;
            public const int LoginSuccess = 4;
            public const int PasswordError = 5;
            public const int PhoneNotRegistered = 6;
            public const int PhoneRegistered = 7;
            public const int SnsCodeError = 8;
            public const int CheckSnsCodeSuccess = 9;
            public const int ChangePasswordSuccess = 10;
            public const int FeedbackSuccess = 13;
            public const int CoinNotEnough = 14;
            public const int OperateFailed = 15;
        }

        const int DongtaiNew = 1;
        const int DongtaiV = 2;
        const int DongtaiUser = 8;
        const int UpOrDownUp = 2;
        const int StampsPageSize = 3;
        const int RankSize = 10;

        static readonly string[] RankKeys =
        {
            "listTopNow", "listTop5", "listDownNow", "listDown5", "listDealCount", "listDealPrice",
            "listClickDay", "listClickWeek", "listCommentWeek", "listCommentHot", "listChangeRateDay", "listChangeRateWeek",
        };

        Dictionary<string, Func<Request, JsonNode>> CreateHandlers()
        {
            return new Dictionary<string, Func<Request, JsonNode>>
            {
                ["init"] = InitConfig,
                ["initlogin"] = InitLogin,
                ["login"] = Login,
                ["usersingout"] = Logout,
                ["heartbeat"] = HeartBeat,
                ["iushd"] = UserNotice,
                ["getversion"] = CheckVersion,
                ["getSystemNotice"] = SystemNotice,
                ["newgfa"] = FullGuanggao,
                ["getActivity"] = Activities,
                ["gsa"] = SmallAdv,
                ["gia"] = ShouyeTexture,
                ["getAllDzpsMarketInfo"] = MarketIndexGoods,
                ["agr"] = RankList,
                ["getNewGoodsInfoList"] = NewGoodsList,
                ["egetbettinginfolist"] = IndexQuiz,
                ["getarea"] = AreaActivityList,
                ["ghl"] = HotTopics,
                ["gdtl"] = DongtaiList,
                ["getNewArticlesByDzp"] = NewArticles,
                ["datachoose"] = DataCollectionList,
                ["gau"] = StampsPopular,
                ["hotque"] = HotQuestions,
                ["addstatistic"] = Statistic,
                ["statisticsData"] = Statistic,
                ["cancelOrPointPrise"] = Like,
                ["zfr"] = SwingRank,
                ["investment"] = InvestmentReference,
                ["registerSendSnscode"] = SendSmsCode,
                ["changePassWordSendSnscode"] = SendSmsCode,
                ["regiester"] = Register,
                ["verificationSnscode"] = VerifySmsCode,
                ["ChangePassword"] = ChangePassword,
                ["gum"] = GetUserInfo,
                ["aoc"] = Attention,
                ["gal"] = AttentionList,
                ["userintroduction"] = Introduction,
                ["chooseImage"] = ChooseImage,
                ["addFeedback"] = AddFeedback,
                ["addComment"] = AddComment,
                ["getCommentList"] = CommentList,
                ["getGoodsMarketInfoById"] = GoodsMarketInfoById,
                ["gudr"] = ProfitOverview,
                ["uud"] = ProfitTrades,
                ["getAllGoodsMarketInfoByDzp"] = AllGoodsByDzp,
                ["getDayMindeals"] = MinuteData,
                ["gad"] = KDaily,
                ["getWeekData"] = KWeek,
                ["getMonthData"] = KMonth,
                ["getThreeLevelInfo"] = ThreeLevel,
                ["getDealCountInfo"] = DealList,
                ["dealbig"] = BigDeals,
                ["disprice"] = PricePoints,
                ["getoutin"] = MovementCapital,
                ["egetinfo"] = MarketMentCapital,
                ["sprit"] = StubSprites,
                ["ggf10a"] = F10Info,
                ["ggsa"] = GoodsAnnouncements,
                ["addordeleteoptional"] = ChangeSelfOption,
                ["addorupdateEarlyWaring"] = AddWarning,
                ["cancelEarlyWaring"] = DeleteWarning,
                ["cdo"] = ChangeDzpOrder,
                ["monp"] = MyCoin,
                ["usersi"] = SignIn,
                ["gmg"] = ShopGoodsList,
                ["moneyinfo"] = CoinHistory,
                ["eexgood"] = Exchange,
                ["eexlist"] = ExchangeHistory,
                ["getadresslist"] = Addresses,
                ["setdefault"] = SetDefaultAddress,
                ["deleteadress"] = DeleteAddress,
                ["addorupdateadress"] = SaveAddress,
                ["getArticlesByDzp"] = MoreArticles,
                ["getArticleById"] = ArticleById,
                ["getDavArticaleByIdAction"] = VArticleById,
                ["getdiy"] = CustomTopicList,
                ["dt"] = OneDongtai,
                ["collectArticle"] = CollectArticle,
                ["collectionAndCancelDavArtical"] = CollectV,
                ["sendhbinfo"] = TipInfo,
                ["sendhb"] = SendTip,
                ["sendhblist"] = TipperList,
                ["sa"] = Search,
                ["attbarorcancle"] = FollowBar,
                ["gtbl"] = BarPostList,
                ["adt"] = AddPost,
                ["getmore"] = QuotedThread,
                ["um"] = Memos,
                ["gi"] = NewsCategories,
                ["gif"] = NewsMessages,
                ["wpm"] = LikesToMe,
                ["getsendhbinfo"] = TipsOfMine,
                ["si"] = ShareContent,
                ["newqeslist"] = NewQuestions,
                ["galbq"] = QuestionPage,
                ["ansorrep"] = WriteAnswer,
                ["adoptans"] = AcceptAnswer,
                ["addmoney"] = AddReward,
                ["deleques"] = DeleteQuestion,
                ["mqlist"] = MyQuestions,
                ["myanswerlist"] = MyAnswers,
            };
        }

        JsonNode Unserved(Request r)
        {
            Console.Error.WriteLine("unserved action: " + r.Action);
            return Common(ResultCode.OperateFailed);
        }

        JsonNode InitConfig(Request r)
        {
            JsonObject msg = Msg(47);
            msg["dzps"] = Items(Data.Exchanges.OrderBy(e => e.Order), e => new JsonObject
            {
                ["dzpid"] = e.Id,
                ["dzpname"] = e.Name,
                ["order"] = e.Order,
                ["show"] = e.Show,
                ["market"] = e.Market,
                ["rank"] = e.Rank,
                ["threelevel"] = e.ThreeLevel,
                ["fivelevel"] = e.FiveLevel,
            });
            msg["notices"] = Items(Data.Notices.OrderBy(n => n.Order), n => new JsonObject
            {
                ["id"] = n.Id,
                ["name"] = n.Name,
                ["dzpid"] = n.DzpId,
                ["order"] = n.Order,
                ["show"] = n.Show,
            });
            return msg;
        }

        /// <summary>The start's auto-login: a uid that logged in before gets its user back.</summary>
        JsonNode InitLogin(Request r)
        {
            return r.User == null ? new JsonArray() : LoginMessages(r, r.User, false);
        }

        JsonNode Login(Request r)
        {
            User user = Data.UserByPhone(r.Str("user.telephonenum"));
            if (user == null)
            {
                return Common(ResultCode.PhoneNotRegistered);
            }
            if (user.Password != r.Str("user.password"))
            {
                return Common(ResultCode.PasswordError);
            }
            Data.Sessions[r.Uid] = user.Id;
            r.User = user;
            JsonArray reply = LoginMessages(r, user, r.Bool("iscloselogin"));
            reply.Add(Common(ResultCode.LoginSuccess));
            return reply;
        }

        JsonNode Logout(Request r)
        {
            Data.Sessions.Remove(r.Uid);
            return Msg(6);
        }

        /// <summary>A logged-in client's heartbeat carries its badge counters.</summary>
        JsonNode HeartBeat(Request r)
        {
            return r.User == null ? new JsonArray() : NoticeCounters(r.User);
        }

        JsonNode UserNotice(Request r)
        {
            return NoticeCounters(r.User);
        }

        /// <summary>Update dialog only when the client's version is older than the current one.</summary>
        JsonNode CheckVersion(Request r)
        {
            if (CompareVersions(r.Str("v"), Data.App.Version) >= 0)
            {
                return new JsonArray();
            }
            JsonObject msg = Msg(132);
            msg["uc"] = Data.App.UpdateText;
            msg["url"] = new Uri(r.Host).Authority + Data.App.DownloadPath;
            return msg;
        }

        /// <summary>Each enabled notice is shown once to a uid.</summary>
        JsonNode SystemNotice(Request r)
        {
            foreach (SystemNotice notice in Data.SystemNotices)
            {
                if (notice.Enabled && Data.DeliveredNotices.Add(r.Uid + "#" + notice.Id))
                {
                    JsonObject msg = Msg(32);
                    msg["id"] = notice.Id;
                    msg["title"] = notice.Title;
                    msg["content"] = notice.Content;
                    return msg;
                }
            }
            return new JsonArray();
        }

        JsonNode FullGuanggao(Request r)
        {
            JsonObject msg = Msg(73);
            Activity splash = ActiveActivities("splash").FirstOrDefault();
            if (splash != null)
            {
                msg["resp"] = ActivityItem(r, splash);
                msg["time"] = splash.Seconds;
            }
            return msg;
        }

        JsonNode Activities(Request r)
        {
            JsonObject msg = Msg(28);
            msg["list"] = Items(ActiveActivities("banner"), a => ActivityItem(r, a));
            msg["newlist"] = Items(ActiveActivities("special"), a => ActivityItem(r, a));
            Activity single = ActiveActivities("single").FirstOrDefault();
            msg["ra"] = single == null ? new JsonObject() : ActivityItem(r, single);
            msg["resferce"] = Data.App.IndexReference;
            return msg;
        }

        JsonNode SmallAdv(Request r)
        {
            int slot = r.Int("type");
            Activity ad = ActiveActivities("small").FirstOrDefault(a => a.SmallType == slot);
            if (ad == null)
            {
                return new JsonArray();
            }
            JsonObject msg = Msg(87);
            msg["resp"] = ActivityItem(r, ad);
            return msg;
        }

        JsonNode ShouyeTexture(Request r)
        {
            JsonObject msg = Msg(65);
            for (int i = 1; i <= 26; i++)
            {
                string path;
                Data.ShouyeTextures.TryGetValue(i.ToString(), out path);
                msg["image_update_" + i] = r.Url(path);
            }
            return msg;
        }

        /// <summary>The index goods of every exchange.</summary>
        JsonNode MarketIndexGoods(Request r)
        {
            JsonObject msg = Msg(7);
            msg["goods"] = Items(Data.Exchanges.OrderBy(e => e.Order)
                .Select(e => Data.GoodsById(e.IndexGoodsId))
                .Where(g => g != null), TickedGoodsItem);
            return msg;
        }

        /// <summary>The rank lists named in rt (0..11), sorted from the goods' quotes; the others empty.</summary>
        JsonNode RankList(Request r)
        {
            int dzpid = r.Int("dzpid");
            HashSet<int> wanted = new HashSet<int>();
            foreach (string part in r.Str("rt").Split('_', StringSplitOptions.RemoveEmptyEntries))
            {
                int list;
                if (int.TryParse(part, out list))
                {
                    wanted.Add(list);
                }
            }
            List<Goods> goods = Data.Goods.Where(g => g.Type == 0 && (dzpid == 0 || g.DzpId == dzpid)).ToList();
            JsonObject msg = Msg(93);
            msg["dzpid"] = dzpid;
            for (int i = 0; i < RankKeys.Length; i++)
            {
                int list = i;
                msg[RankKeys[i]] = wanted.Contains(i)
                    ? Items(RankOrder(list, goods).Take(RankSize), g => RankItem(list, g))
                    : new JsonArray();
            }
            return msg;
        }

        JsonNode NewGoodsList(Request r)
        {
            JsonObject msg = Msg(13);
            msg["goods"] = Items(Data.NewGoods, NewGoodsItem);
            return msg;
        }

        JsonNode IndexQuiz(Request r)
        {
            JsonObject msg = Msg(113);
            msg["list"] = Items(Data.Quizzes.OrderBy(q => q.Id), q => QuizItem(r, q));
            return msg;
        }

        JsonNode AreaActivityList(Request r)
        {
            JsonObject msg = Msg(126);
            msg["list"] = Items(Data.Area.List, a => AreaItem(r, a));
            msg["title"] = Data.Area.Title;
            return msg;
        }

        /// <summary>Topics by their order; id is the last topic the client has (0 = first page).</summary>
        JsonNode HotTopics(Request r)
        {
            bool more;
            List<Topic> page = Page(Data.Topics.OrderBy(t => t.Order).ThenByDescending(t => t.Id), t => t.Id, r.Int("id"), r.Int("num", 10), out more);
            JsonObject msg = Msg(56);
            msg["list"] = Items(page, t => TopicItem(r, t));
            msg["hasmore"] = more;
            return msg;
        }

        /// <summary>The posts of a feed (FeedPosts), per exchange; pointid pages on.</summary>
        JsonNode DongtaiList(Request r)
        {
            int type = r.Int("t");
            if (r.User == null && FeedNeedsLogin(type))
            {
                return Common(ResultCode.Unlogin);
            }
            if (type == DongtaiGetComment)
            {
                return ReceivedComments(r);
            }
            IEnumerable<Post> feed = FeedPosts(r, type);
            if (feed == null)
            {
                return Unserved(r);
            }
            int dzpid = r.Int("dzpid");
            bool up = r.Bool("up");
            int cursor = up ? 0 : r.Int("pointid");
            // a next page without a cursor (a user's posts) leaves out the ids the client has (ii)
            JsonArray loaded = up || cursor != 0 || r.Str("ii").Length == 0 ? new JsonArray() : JsonNode.Parse(r.Str("ii")).AsArray();
            IEnumerable<Post> posts = feed
                .Where(p => dzpid == 0 || p.DzpId == dzpid)
                .Where(p => !loaded.Any(id => (int)id == p.Id));
            bool more;
            List<Post> page = Page(posts, p => p.Id, cursor, r.Int("num", 10), out more);
            JsonObject msg = Msg(40);
            msg["cl"] = Items(page, p => PostItem(r, p));
            msg["m"] = more;
            msg["up"] = up;
            msg["t"] = type;
            msg["ui"] = r.Int("ui");
            msg["dzpid"] = dzpid;
            return msg;
        }

        /// <summary>Newest articles of a notice tag (0 = all tags) and class.</summary>
        JsonNode NewArticles(Request r)
        {
            int tag = r.Int("dzpid");
            int classify = r.Int("articleclassify");
            IEnumerable<Article> articles = Data.Articles
                .Where(a => a.Classify == classify && (tag == 0 || a.Notice == tag))
                .OrderBy(a => a.MinutesAgo).ThenByDescending(a => a.Id);
            bool more;
            List<Article> page = Page(articles, a => a.Id, r.Int("articleid"), r.Int("count", 15), out more);
            JsonObject msg = Msg(11);
            msg["list"] = Items(page, a => ArticleItem(r, a, tag));
            msg["hasMore"] = more ? 1 : 0;
            msg["upOrDown"] = UpOrDownUp;
            return msg;
        }

        JsonNode DataCollectionList(Request r)
        {
            bool more;
            JsonObject msg = Msg(124);
            msg["list"] = PictureArticlePage(r, Data.DataCollection, out more);
            msg["hasMore"] = more;
            return msg;
        }

        /// <summary>Articles newest first after the one whose id the request names (0 = first page), as rows that show their
        /// url as their picture (UICtrlItemDataCollection).</summary>
        JsonArray PictureArticlePage(Request r, IEnumerable<Article> articles, out bool more)
        {
            List<Article> page = Page(articles.OrderBy(a => a.MinutesAgo).ThenByDescending(a => a.Id), a => a.Id, r.Int("id"), r.Int("num", 15), out more);
            return Items(page, a =>
            {
                JsonObject item = ArticleItem(r, a, a.Notice);
                item["url"] = r.Url(a.Image);
                return item;
            });
        }

        /// <summary>
        /// Three popular users from index on; the reply's index is where the next page starts
        /// (the client asks index-3 to show the same page again). Past the end it starts over.
        /// </summary>
        JsonNode StampsPopular(Request r)
        {
            List<User> users = Data.Users.Where(u => u.Popular).OrderBy(u => u.Id).ToList();
            int start = r.Int("index");
            if (start < 0 || start >= users.Count)
            {
                start = 0;
            }
            JsonObject msg = Msg(54);
            msg["list"] = Items(users.Skip(start).Take(StampsPageSize), u => UserItem(r, u));
            msg["index"] = start + StampsPageSize;
            return msg;
        }

        /// <summary>Hot questions, newest first; time is the time of the last one the client has (0 = first page).</summary>
        JsonNode HotQuestions(Request r)
        {
            return HotQuestionList(r, r.Long("time"), r.Int("num", 10));
        }

        JsonObject HotQuestionList(Request r, long before, int num)
        {
            List<Question> hot = Data.Questions
                .Where(q => q.Hot && (before == 0 || Millis(q.MinutesAgo) < before))
                .OrderBy(q => q.MinutesAgo).ThenByDescending(q => q.Id).ToList();
            JsonObject msg = Msg(91);
            msg["list"] = Items(hot.Take(num), q => QuestionItem(r, q));
            msg["hasmore"] = hot.Count > num;
            msg["upordown"] = before == 0;
            return msg;
        }

        JsonNode Statistic(Request r)
        {
            Data.Statistics.Add(new Statistic
            {
                Action = r.Action,
                Uid = r.Uid,
                Fields = r.Form.Where(f => f.Key != "uid" && f.Key != "phonetype").ToDictionary(f => f.Key, f => f.Value),
            });
            return new JsonArray();
        }
    }
}
