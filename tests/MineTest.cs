using System.Collections.Generic;
using System.Linq;
using StandIn;
using Xunit;
using static E.Tests.Show;

namespace E.Tests
{
    /// <summary>我的: memos, messages and related-to-me, favorites, my posts, posts I liked and tips.</summary>
    public class MineTest
    {
        /// <summary>Logs in as the user picked from the data and taps the handler of my page.</summary>
        static AppRun Open(System.Func<ServerData, User> pick, string handler, out User user, System.Action<ServerData> prepare = null)
        {
            // pick reads the data of this run, so the user it returns is the same object the
            // assertions inspect.
            AppRun run = new AppRun(prepare);
            user = pick(run.Server.Data);
            run.Login(user);
            // The handler is tapped straight after Login, which relies on Login ending on my page.
            run.Run("tap UIViewUserInfo." + handler);
            return run;
        }

        static List<string> MemoContents(ServerData data, User user)
        {
            // Newest first: a smaller MinutesAgo comes first, and ties keep data order.
            return data.Memos.Where(m => m.UserId == user.Id).OrderBy(m => m.MinutesAgo).Select(m => m.Content).ToList();
        }

        [Fact]
        public void MemosAreListedAddedEditedAndDeleted()
        {
            User user;
            // At least two memos are needed, because the test edits row 2 and then deletes row 1.
            using (AppRun run = Open(d => d.Users.First(u => d.Memos.Count(m => m.UserId == u.Id) > 1), "OnMemoClickHandler", out user))
            {
                ServerData data = run.Server.Data;
                Assert.Equal(MemoContents(data, user), Labels(run.Run("show"), "UIViewItemMyMemoList", "contentLabel"));

                run.Run("tap UIViewGetMyMemoPanel.OnAddMemoClickHandler");
                Assert.Contains(Label("topName", "添加备忘"), run.Run("show"));
                run.Run("type UIViewAddMemoPanel.titleInput 买票");
                run.Run("type UIViewAddMemoPanel.memoconcentInput 明天买两版猴票");
                run.Run("tap UIViewAddMemoPanel.OnLoadAddClickHandler");
                Assert.Contains(Label("TipsLabel", "保存成功"), run.Run("show"));
                // The list is read only after this wait.
                run.Run("wait 2");
                string screen = run.Run("show");
                Assert.Equal("明天买两版猴票", Labels(screen, "UIViewItemMyMemoList", "contentLabel")[0]);
                Assert.Equal("买票", Labels(screen, "UIViewItemMyMemoList", "title")[0]);
                Assert.Equal(MemoContents(data, user), Labels(screen, "UIViewItemMyMemoList", "contentLabel"));

                run.Run("tap UIViewItemMyMemoList#2.OnClickHandler");
                // Row 2 opens the form filled with that memo's content.
                Assert.Contains("memoconcentInput UIInput \"" + MemoContents(data, user)[1] + "\"", run.Run("show"));
                run.Run("type UIViewAddMemoPanel.memoconcentInput 改过的备忘");
                run.Run("tap UIViewAddMemoPanel.OnLoadAddClickHandler");
                Assert.Contains(Label("TipsLabel", "修改成功"), run.Run("show"));
                run.Run("wait 2");
                // Editing keeps the memo in its place, because its MinutesAgo is unchanged.
                Assert.Equal("改过的备忘", Labels(run.Run("show"), "UIViewItemMyMemoList", "contentLabel")[1]);

                List<string> before = MemoContents(data, user);
                run.Run("tap UIViewItemMyMemoList#1.OnClickDeleteHandler");
                screen = run.Run("show");
                Assert.Contains(Label("TipsLabel", "删除成功"), screen);
                // Deleting row 1 removes the newest memo both from the screen and from the data.
                Assert.Equal(before.Skip(1), Labels(screen, "UIViewItemMyMemoList", "contentLabel"));
                Assert.Equal(before.Skip(1), MemoContents(data, user));

                // the next user who logs in sees only their own memos
                run.Run("tap UIViewGetMyMemoPanel.OnReturnClickHandler");
                LogOut(run);
                // The other user must have memos, or comparing two empty lists would prove
                // nothing.
                User other = data.Users.First(u => u.Id != user.Id && data.Memos.Any(m => m.UserId == u.Id));
                run.Login(other);
                run.Run("tap UIViewUserInfo.OnMemoClickHandler");
                Assert.Equal(MemoContents(data, other), Labels(run.Run("show"), "UIViewItemMyMemoList", "contentLabel"));
            }
        }

        [Fact]
        public void EmptyMemoIsRefusedAndAUserWithoutMemosSeesNoMemoAndMoreLoadsOlderOnes()
        {
            User user;
            using (AppRun run = Open(AppRun.Newcomer, "OnMemoClickHandler", out user))
            {
                // A newcomer has no memos, so the empty sprite is shown.
                Assert.Contains("  NOMemoSprite Transform", run.Run("show"));
                run.Run("tap UIViewGetMyMemoPanel.OnAddMemoClickHandler");
                // A title alone is refused, because the content is required.
                run.Run("type UIViewAddMemoPanel.titleInput 只有标题");
                run.Run("tap UIViewAddMemoPanel.OnLoadAddClickHandler");
                Assert.Contains(Label("TipsLabel", "备忘信息不能为空。"), run.Run("show"));
                Assert.Empty(MemoContents(run.Server.Data, user));
            }
            using (AppRun run = Open(AppRun.Newcomer, "OnMemoClickHandler", out user,
                data => data.Memos.AddRange(Enumerable.Range(1, 12).Select(i => new Memo { Id = 100 + i, UserId = AppRun.Newcomer(data).Id, Content = "备忘" + i, MinutesAgo = i * 60 }))))
            {
                List<string> all = MemoContents(run.Server.Data, user);
                // One page holds 10. With 12 memos, dragging up loads the other 2.
                Assert.Equal(all.Take(10), Labels(run.Run("show"), "UIViewItemMyMemoList", "contentLabel"));
                run.Run("drag UIViewGetMyMemoPanel.ScrollView up");
                Assert.Equal(all, Labels(run.Run("show"), "UIViewItemMyMemoList", "contentLabel"));
            }
        }
    
        static List<string> MessageContents(ServerData data, User user, int category)
        {
            // A message with UserId 0 goes to every user; any other value goes only to that user.
            return data.NewsMessages.Where(m => m.Category == category && (m.UserId == 0 || m.UserId == user.Id))
                .OrderBy(m => m.MinutesAgo).Select(m => m.Content).ToList();
        }

        [Fact]
        public void SystemMessagesShowCategoriesTheirMessagesAndOpenWhatTheyName()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                // The user must have an unread message addressed personally to them.
                User user = data.Users.First(u => data.NewsMessages.Any(m => m.UserId == u.Id && !m.ReadBy.Contains(u.Id)));
                run.Login(user);
                run.Run("tap UIViewMainTag.OnHangqingClickHandler");
                run.Run("tap UIViewMarketIndexPanel.OnClickMyNewsButton");
                string screen = run.Run("show");
                List<NewsCategory> categories = data.NewsCategories.OrderBy(c => c.Order).ToList();
                Assert.Equal(categories.Select(c => c.Title), Labels(screen, "UIViewItemMyNews", "TitleLabel"));
                // Each category row shows its newest message. [0] throws if a category has none
                // for this user.
                Assert.Equal(categories.Select(c => MessageContents(data, user, c.Id)[0]), Labels(screen, "UIViewItemMyNews", "CommentLabel"));
                // Only personal unread messages are counted here, not messages sent to everyone.
                int unread = categories.FindIndex(c => data.NewsMessages.Any(m => m.Category == c.Id && m.UserId == user.Id && !m.ReadBy.Contains(user.Id)));
                Assert.Contains("  tips UIViewMainTagTishi", View(screen, "UIViewItemMyNews#" + (unread + 1)));

                run.Run("tap UIViewItemMyNews#" + (unread + 1));
                screen = run.Run("show");
                Assert.Contains(Label("titleName", categories[unread].Title), screen);
                Assert.Equal(MessageContents(data, user, categories[unread].Id), Labels(screen, "UIViewItemMyMessageList", "ContentLabel"));
                // Row #1 is tapped next, so the first message listed in that category must be of
                // the Goods type.
                NewsMessage goods = data.NewsMessages.First(m => m.Category == categories[unread].Id && m.Type == (int)EMyMessageType.Goods);
                run.Run("tap UIViewItemMyMessageList#1.OnClickLookHander");
                Assert.Contains("UIViewGoodsMarket#1", run.Run("show"));
                Assert.Contains(data.GoodsById(goods.Parameter).Name, run.Run("show"));
                run.Run("tap UIViewGoodsMarket.OnReturnEvent");
                run.Run("tap UIViewGetMyMessagepanel.OnReturnHandler");
                // Viewing the category clears its tip.
                Assert.DoesNotContain("  tips UIViewMainTagTishi", View(run.Run("show"), "UIViewItemMyNews#" + (unread + 1)));

                NewsMessage web = data.NewsMessages.First(m => m.Type == (int)EMyMessageType.other && m.Url.Length > 0);
                run.Run("tap UIViewItemMyNews#" + (categories.FindIndex(c => c.Id == web.Category) + 1));
                // The row is found by its content, so contents must be unique within the category.
                run.Run("tap UIViewItemMyMessageList#" + (MessageContents(data, user, web.Category).IndexOf(web.Content) + 1) + ".OnClickLookHander");
                Assert.Contains("WebView \"" + run.Server.BaseUrl + web.Url + "\"", run.Run("show"));
            }
        }

        [Fact]
        public void PullingAMessageListLoadsOlderMessages()
        {
            using (AppRun run = new AppRun(data => data.NewsMessages.AddRange(Enumerable.Range(1, 12).Select(i =>
                new NewsMessage { Id = 100 + i, Category = data.NewsCategories[0].Id, Content = "通知" + i, MinutesAgo = 100000 + i }))))
            {
                ServerData data = run.Server.Data;
                User user = data.Users[0];
                run.Login(user);
                run.Run("tap UIViewMainTag.OnHangqingClickHandler");
                int unread = data.NewsMessages.Count(m => (m.UserId == 0 || m.UserId == user.Id) && !m.ReadBy.Contains(user.Id));
                // The tip on the market tab counts unread messages, including those sent to
                // everyone.
                Assert.Contains("  mynewTip UIViewMainTagTishi\n    TishiLabel UILabel \"" + unread + "\"", run.Run("show"));
                run.Run("tap UIViewMarketIndexPanel.OnClickMyNewsButton");
                int category = data.NewsCategories[0].Id;
                run.Run("tap UIViewItemMyNews#" + (data.NewsCategories.OrderBy(c => c.Order).ToList().FindIndex(c => c.Id == category) + 1));
                List<string> all = MessageContents(data, user, category);
                Assert.Equal(all.Take(10), Labels(run.Run("show"), "UIViewItemMyMessageList", "ContentLabel"));
                // On this list, dragging down loads older messages. The memo list uses up.
                run.Run("drag UIViewGetMyMessagepanel.ScrollView down");
                Assert.Equal(all, Labels(run.Run("show"), "UIViewItemMyMessageList", "ContentLabel"));
            }
        }
    
        /// <summary>The user whose post or comment a comment answers.</summary>
        static int CommentedUser(ServerData data, Comment c)
        {
            return c.Type == 3 ? data.Comments.Find(x => x.Id == c.ContentId)?.UserId ?? 0
                : data.Posts.Find(p => p.Type == c.Type && p.Id == c.ContentId)?.UserId ?? 0;
        }

        static string Tishi(string field)
        {
            // The two-space indent matches the tip only one level below its panel.
            return "  " + field + " UIViewMainTagTishi";
        }

        static void LogOut(AppRun run)
        {
            run.Run("tap UIViewMainTag.OnMyClickHandler");
            run.Run("tap UIViewUserInfo.OnSettingClickHandler");
            run.Run("tap UIViewSetting.OnLogout");
        }

        [Fact]
        public void RelatedToMeShowsTheUnreadCountsAndOpeningAListClearsItsCount()
        {
            using (AppRun run = new AppRun())
            {
                User user = AppRun.Newcomer(run.Server.Data);
                run.Login(user);
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                run.Run("tap UIViewDongtaiManager.OnChangeAddDongtaiPanel");
                run.Run("type UIViewAddDongtaiPanel.CommentInput 第一次发动态");
                run.Run("tap UIViewAddDongtaiPanel.OnSendClickHandler");
                LogOut(run);
                User other = run.Server.Data.Users[0];
                // Users[0] has Dl 0 and has at least one tip on their content.
                Assert.Contains(run.Server.Data.Tips, t => Tipped(run.Server.Data, t).Author == other.Id && other.Dl == 0);
                run.Login(other);
                run.Run("tap UIViewUserInfo.OnGetMessageClickHandler");
                // Even so, no tip count is shown for them.
                Assert.DoesNotContain(Tishi("dashangMeNum"), run.Run("show"));
                run.Run("tap UIViewRelatedToMePanel.OnReturnHandler");
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                // Row #1 must be the newcomer's post just sent.
                run.Run("tap UIViewItemDongtaiList#1.OnOpenContentUrlUser");
                run.Run("tap UIViewDongtaiArticle.OnLikeClickHandler");
                run.Run("tap UIViewDongtaiArticle.OnCommentClickHandler");
                run.Run("page sendcomment comment=欢迎新人");
                run.Run("tap UIViewDongtaiArticle.OnReturnClickHandler");
                run.Run("tap UIViewDongtaiManager.OnChangeAddDongtaiPanel");
                // A mention is written as [url=id]@name[/url].
                run.Run("type UIViewAddDongtaiPanel.CommentInput [url=" + user.Id + "]@" + user.Name + "[/url] 欢迎");
                run.Run("tap UIViewAddDongtaiPanel.OnSendClickHandler");
                LogOut(run);
                run.Login(user);
                run.Run("tap UIViewUserInfo.OnGetMessageClickHandler");
                string screen = run.Run("show");
                // The like, the comment and the mention each count 1. The newcomer has no tip row
                // at all.
                Assert.Contains(Tishi("tomeNum") + "\n    TishiLabel UILabel \"1\"", screen);
                Assert.Contains(Tishi("commentNum") + "\n    TishiLabel UILabel \"1\"", screen);
                Assert.Contains(Tishi("likeMeNum") + "\n    TishiLabel UILabel \"1\"", screen);
                Assert.DoesNotContain("dashangMeTrans", screen);

                run.Run("tap UIViewRelatedToMePanel.OnClickRelatedTome");
                Assert.Contains("UIViewGetRelatedTomePanel#1", run.Run("show"));
                run.Run("tap UIViewGetRelatedTomePanel.OnReturnHandler");
                run.Run("tap UIViewRelatedToMePanel.OnClickGetComment");
                Assert.Contains("UIViewGetCommentPanel#1", run.Run("show"));
                run.Run("tap UIViewGetCommentPanel.OnReturnHandler");
                screen = run.Run("show");
                // Opening a list clears only its own count. Likes stay until their panel is
                // opened.
                Assert.DoesNotContain(Tishi("tomeNum"), screen);
                Assert.DoesNotContain(Tishi("commentNum"), screen);
                Assert.Contains(Tishi("likeMeNum"), screen);
                run.Run("tap UIViewRelatedToMePanel.OnClickLikeMeHandler");
                Assert.Contains("UIViewLikeMePanel#1", run.Run("show"));
                Assert.DoesNotContain(Tishi("likeMeNum"), run.Run("show"));
            }
        }

        [Fact]
        public void PostsThatMentionMeAreListedAndAUserNobodyMentionsSeesTheNoDataTip()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                // The closing bracket is part of the pattern, so "[url=1]" never matches
                // "[url=12]".
                User user = data.Users.First(u => data.Posts.Any(p => p.Title.Contains("[url=" + u.Id + "]")));
                run.Login(user);
                run.Run("tap UIViewUserInfo.OnGetMessageClickHandler");
                run.Run("tap UIViewRelatedToMePanel.OnClickRelatedTome");
                string screen = run.Run("show");
                // Rows are newest first and show the post authors.
                Assert.Equal(data.Posts.Where(p => p.Title.Contains("[url=" + user.Id + "]")).OrderBy(p => p.MinutesAgo).Select(p => data.UserById(p.UserId).Name),
                    Labels(screen, "UIViewItemDongtaiList", "NameLabel"));
                Assert.DoesNotContain("notip", screen);
                Assert.DoesNotContain("UIViewJiaZaiTips", screen);
            }
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                User user = data.Users.First(u => !data.Posts.Any(p => p.Title.Contains("[url=" + u.Id + "]")));
                run.Login(user);
                run.Run("tap UIViewUserInfo.OnGetMessageClickHandler");
                run.Run("tap UIViewRelatedToMePanel.OnClickRelatedTome");
                string screen = run.Run("show");
                Assert.Contains("  notip GameObject", screen);
                Assert.DoesNotContain("UIViewItemDongtaiList#1", screen);
                Assert.DoesNotContain("UIViewJiaZaiTips", screen);
            }
        }

        [Fact]
        public void CommentsIReceivedShowTheCommentAndWhatItAnswersAndLoadMore()
        {
            using (AppRun run = new AppRun(data => data.Comments.AddRange(Enumerable.Range(1, 20).Select(i => new Comment
            {
                Id = 900 + i, Type = 5, ContentId = data.Posts.First(p => p.Type == 5 && p.UserId == data.Users[0].Id).Id, UserId = data.Users[1].Id, Content = "评论" + i, MinutesAgo = 50000 + i,
            }))))
            {
                ServerData data = run.Server.Data;
                User user = data.Users[0];
                run.Login(user);
                run.Run("tap UIViewUserInfo.OnGetMessageClickHandler");
                run.Run("tap UIViewRelatedToMePanel.OnClickGetComment");
                // Comments the user wrote are not counted as received.
                List<Comment> received = data.Comments.Where(c => c.UserId != user.Id && CommentedUser(data, c) == user.Id).OrderBy(c => c.MinutesAgo).ToList();
                string screen = run.Run("show");
                Assert.Equal(received.Take(20).Select(c => data.UserById(c.UserId).Name), Labels(screen, "UIViewItemDongtaiList", "NameLabel"));
                Comment first = received[0];
                // For a post, Find goes by Id alone and does not check the type.
                string answered = first.Type == 3 ? data.Comments.Find(x => x.Id == first.ContentId).Content : data.Posts.Find(p => p.Id == first.ContentId).Title;
                Assert.Contains("  MyCommentGo GameObject", View(screen, "UIViewItemDongtaiList#1"));
                Assert.Equal(answered, Labels(screen, "UIViewItemDongtaiList", "linkName")[0]);

                run.Run("drag UIViewGetCommentPanel.ScrollView up");
                Assert.Equal(received.Count, Labels(run.Run("show"), "UIViewItemDongtaiList", "NameLabel").Count);
                // Dragging down reloads just the first page of 20.
                run.Run("drag UIViewGetCommentPanel.ScrollView down");
                Assert.Equal(20, Labels(run.Run("show"), "UIViewItemDongtaiList", "NameLabel").Count);

                // Likes on a comment use type 3.
                int likes = data.LikeCount(3, first.Id);
                run.Run("tap UIViewItemDongtaiList#1.OnLikeClickHandler");
                screen = run.Run("show");
                Assert.Contains("  MyCommentUnLikeButton GameObject", View(screen, "UIViewItemDongtaiList#1"));
                Assert.Equal((likes + 1).ToString(), Labels(screen, "UIViewItemDongtaiList", "MyCommentLikeLabel")[0]);
                Assert.Contains(user.Id, data.LikedBy(3, first.Id));
            }
        }

        [Fact]
        public void WhoLikedMyPostsShowsTheUsersAndOpensTheirPageAndThePost()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                User user = data.Users.First(u => data.LikeRecords.Any(l => data.Posts.Find(p => p.Id == l.PostId).UserId == u.Id));
                run.Login(user);
                run.Run("tap UIViewUserInfo.OnGetMessageClickHandler");
                run.Run("tap UIViewRelatedToMePanel.OnClickLikeMeHandler");
                // Likes are listed newest first, by descending Id.
                List<LikeRecord> likes = data.LikeRecords.Where(l => data.Posts.Find(p => p.Id == l.PostId).UserId == user.Id).OrderByDescending(l => l.Id).ToList();
                string screen = run.Run("show");
                Assert.Equal(likes.Select(l => data.UserById(l.UserId).Name), Labels(screen, "UIViewItemLikeMeInfoList", "NameLabel"));
                Assert.Equal(likes.Select(l => data.Posts.Find(p => p.Id == l.PostId).Title), Labels(screen, "UIViewItemLikeMeInfoList", "linkName"));
                Assert.All(Labels(screen, "UIViewItemLikeMeInfoList", "ContentLabel"), text => Assert.Equal("赞了我", text));
                User liker = data.UserById(likes[0].UserId);
                // The number of days sits between two color tags.
                Assert.Contains("  duration UILabel \"[fea001ff]" + liker.RegisterDays + "[717171FF]天\"", View(screen, "UIViewItemLikeMeInfoList#1"));

                run.Run("tap UIViewItemLikeMeInfoList#1.OnClickButtonHandler");
                Assert.Contains(Label("NameLabel", liker.Name), View(run.Run("show"), "UIViewOtherUserInfo#1"));
                run.Run("tap UIViewOtherUserInfo.OnReturnClickHandler");
                run.Run("tap UIViewItemLikeMeInfoList#1.OnOpenUrlUser");
                Assert.Contains("UIViewDongtaiArticle#1", run.Run("show"));

                // The first listed like whose post title holds a mention. Tapping its first link
                // opens that user.
                int mentioned = likes.FindIndex(l => data.Posts.Find(p => p.Id == l.PostId).Title.Contains("[url="));
                run.Run("link UIViewItemLikeMeInfoList#" + (mentioned + 1) + ".linkName 1 OnOpenUrlUser");
                Assert.Contains("UIViewOtherUserInfo#1", run.Run("show"));
            }
        }
    
        /// <summary>Posts for a list: count posts of the user, or liked by the user when liked.</summary>
        static void AddPosts(ServerData data, int user, int count, bool liked)
        {
            data.Posts.AddRange(Enumerable.Range(1, count).Select(i => new Post
            {
                Id = 9100 + i, UserId = liked ? data.Users.First(u => u.Id != user).Id : user, Type = 5, Title = "动态" + i, Content = "内容" + i, MinutesAgo = 60000 + i,
                LikedBy = liked ? new List<int> { user } : new List<int>(),
            }));
        }

        [Fact]
        public void MyPostsAreListedWithTheirCountsAndPullAndMoreLoadThem()
        {
            User user;
            using (AppRun run = Open(d => d.Users[0], "OnMyDongtaiClickHandler", out user, data => AddPosts(data, data.Users[0].Id, 20, false)))
            {
                ServerData data = run.Server.Data;
                List<Post> mine = data.Posts.Where(p => p.UserId == user.Id).OrderBy(p => p.MinutesAgo).ToList();
                string screen = run.Run("show");
                Assert.Equal(mine.Take(20).Select(p => p.Title), Labels(screen, "UIViewItemDongtaiList", "ContentLabel"));
                // The count shown is Likes plus LikedBy.Count.
                Assert.Equal((mine[0].Likes + mine[0].LikedBy.Count).ToString(), Labels(screen, "UIViewItemDongtaiList", "LikeLabel")[0]);
                run.Run("drag UIViewMyDongtaiListPanel.ScrollView up");
                Assert.Equal(mine.Count, Labels(run.Run("show"), "UIViewItemDongtaiList", "NameLabel").Count);
                run.Run("tap UIViewItemDongtaiList#1.OnLikeClickHandler");
                Assert.Equal(data.LikeCount(mine[0].Type, mine[0].Id).ToString(), Labels(run.Run("show"), "UIViewItemDongtaiList", "LikeLabel")[0]);
                Assert.Contains(user.Id, mine[0].LikedBy);
                // A MinutesAgo of -1 sorts before every post at 0 or more. Id 9999 stays clear of
                // the ids AddPosts uses.
                data.Posts.Add(new Post { Id = 9999, UserId = user.Id, Type = 5, Title = "刚发的动态", Content = "新内容", MinutesAgo = -1 });
                // Dragging down refreshes the list, putting the new post first.
                run.Run("drag UIViewMyDongtaiListPanel.ScrollView down");
                Assert.Equal("刚发的动态", Labels(run.Run("show"), "UIViewItemDongtaiList", "ContentLabel")[0]);
            }
        }

        [Fact]
        public void PostsILikedAreListedAndMoreLoadsThemAndBackGoesToMyPage()
        {
            User user;
            using (AppRun run = Open(d => d.Users[0], "OnMyLikeClickHandler", out user, data => AddPosts(data, data.Users[0].Id, 20, true)))
            {
                List<Post> liked = run.Server.Data.Posts.Where(p => p.LikedBy.Contains(user.Id)).OrderBy(p => p.MinutesAgo).ToList();
                string screen = run.Run("show");
                Assert.Equal(liked.Take(20).Select(p => p.Title), Labels(screen, "UIViewItemDongtaiList", "ContentLabel"));
                Assert.DoesNotContain("UIViewJiaZaiTips", screen);
                run.Run("drag UIViewMeLikeListPanel.ScrollView up");
                Assert.Equal(liked.Select(p => p.Title), Labels(run.Run("show"), "UIViewItemDongtaiList", "ContentLabel"));
                run.Run("tap UIViewMeLikeListPanel.OnReturnHandler");
                screen = run.Run("show");
                Assert.Contains("UIViewUserInfo#1", screen);
                Assert.DoesNotContain("UIViewMeLikeListPanel", screen);
            }
            // A user who liked nothing still gets the panel, with no loading tip.
            using (AppRun run = Open(d => d.Users.First(u => !d.Posts.Any(p => p.LikedBy.Contains(u.Id))), "OnMyLikeClickHandler", out user))
            {
                string screen = run.Run("show");
                Assert.Contains("UIViewMeLikeListPanel#1", screen);
                Assert.DoesNotContain("UIViewJiaZaiTips", screen);
            }
        }
    
        /// <summary>The title and the author of a tipped content: an article, a topic or a post.</summary>
        static (string Title, int Author) Tipped(ServerData data, Tip t)
        {
            Article a = t.Type == 1 ? data.Articles.Find(x => x.Id == t.ContentId) : null;
            Topic topic = t.Type == 1 && a == null ? data.Topics.Find(x => x.Id == t.ContentId) : null;
            Post p = data.Posts.Find(x => x.Id == t.ContentId);
            return a != null ? (a.Title, a.AuthorId) : topic != null ? (topic.Title, topic.UserId) : (p.Title, p.UserId);
        }

        /// <summary>The first big V whose content was tipped.</summary>
        static User TippedV(ServerData data)
        {
            return data.Users.First(u => u.Dl > 0 && data.Tips.Any(t => Tipped(data, t).Author == u.Id));
        }

        [Fact]
        public void TipsToMeShowTheTipperAndTheContentAndMyTipsTheAuthor()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                User user = TippedV(data);
                List<Tip> tips = data.Tips.Where(t => Tipped(data, t).Author == user.Id).OrderBy(t => t.MinutesAgo).ToList();
                run.Login(user);
                run.Run("tap UIViewUserInfo.OnGetMessageClickHandler");
                string screen = run.Run("show");
                Assert.Contains("  dashangMeTrans Transform", screen);
                // The count equals every tip on the user's content.
                Assert.Contains(Tishi("dashangMeNum") + "\n    TishiLabel UILabel \"" + tips.Count + "\"", screen);

                run.Run("tap UIViewRelatedToMePanel.OnClickDashangMeHandler");
                screen = run.Run("show");
                Assert.Contains(Label("topname", "打赏我的"), screen);
                Assert.Equal(tips.Select(t => data.UserById(t.UserId).Name), Labels(screen, "UIViewItemDaShangList", "NameLabel"));
                Assert.Equal(tips.Select(t => Tipped(data, t).Title), Labels(screen, "UIViewItemDaShangList", "TitleLabel"));
                Assert.Equal(tips.Select(t => "打赏" + t.Coins), Labels(screen, "UIViewItemDaShangList", "num"));
                run.Run("tap UIViewItemDaShangList#1.OnClickButtonHandler");
                Assert.Contains(Label("NameLabel", data.UserById(tips[0].UserId).Name), View(run.Run("show"), "UIViewOtherUserInfo#1"));
                run.Run("tap UIViewOtherUserInfo.OnReturnClickHandler");
                run.Run("tap UIViewItemDaShangList#1.OnLinkClickHandler");
                Assert.Contains("UIViewInformationArticle#1", run.Run("show"));
                // Once the tipped content has been opened, the count is gone after this wait.
                run.Run("wait 3");
                Assert.DoesNotContain(Tishi("dashangMeNum"), run.Run("show"));
            }
            User tipper;
            using (AppRun run = Open(d => d.Users.First(u => d.Tips.Any(t => t.UserId == u.Id)), "OnClickDashangHandler", out tipper))
            {
                ServerData data = run.Server.Data;
                List<Tip> tips = data.Tips.Where(t => t.UserId == tipper.Id).OrderBy(t => t.MinutesAgo).ToList();
                string screen = run.Run("show");
                Assert.Contains(Label("topname", "我的打赏"), screen);
                // On my tips, each row shows the author of the tipped content, not the tipper.
                Assert.Equal(tips.Select(t => data.UserById(Tipped(data, t).Author).Name), Labels(screen, "UIViewItemDaShangList", "NameLabel"));
                Assert.Equal(tips.Select(t => Tipped(data, t).Title), Labels(screen, "UIViewItemDaShangList", "TitleLabel"));
            }
        }
    
        [Fact]
        public void FavoritesListMyCollectedArticlesAndPostsAndOpenThem()
        {
            User user;
            using (AppRun run = Open(d => d.Users.First(u => u.CollectedArticles.Count > 0 && u.CollectedPosts.Count > 0), "OnMyFavoriteClickHandler", out user))
            {
                ServerData data = run.Server.Data;
                // Rows follow the order of CollectedArticles. Articles use comment type 1.
                List<Article> articles = user.CollectedArticles.Select(id => data.Articles.Find(a => a.Id == id)).ToList();
                List<Post> posts = user.CollectedPosts.Select(id => data.Posts.Find(p => p.Id == id)).ToList();
                string screen = run.Run("show");
                Assert.Equal(articles.Select(a => a.Title), Labels(screen, "UIViewItemInformationListItem", "TitleLabel"));
                Assert.Equal(articles.Select(a => data.CommentsOn(1, a.Id).Count.ToString()), Labels(screen, "UIViewItemInformationListItem", "CommentLabel"));
                Assert.Equal(posts.Select(p => data.UserById(p.UserId).Name), Labels(screen, "UIViewItemVList", "NameLabel"));
                Assert.Equal(posts.Select(p => p.Content), Labels(screen, "UIViewItemVList", "ContentLabel"));
                // Post comment counts use each post's own Type.
                Assert.Equal(posts.Select(p => data.CommentsOn(p.Type, p.Id).Count.ToString()), Labels(screen, "UIViewItemVList", "CommentLabel"));

                run.Run("tap UIViewItemInformationListItem#1");
                Assert.Contains("UIViewInformationArticle#1", run.Run("show"));
                run.Run("tap UIViewInformationArticle.OnReturnClickHandler");
                run.Run("tap UIViewItemVList#1");
                Assert.Contains(Label("TitleLabel", "大盘分析"), View(run.Run("show"), "UIViewInformationArticle#1"));
            }
        }
    }
}
