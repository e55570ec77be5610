/*
 * Covers the 资讯 tab: special banners, real-time and custom topics, announcement categories, and
 * the article reader with tips, likes, comments, collecting and sharing. SpecialBanners mirrors
 * the banner rows as live special banners sorted by Id. TapBanner taps the row of a type in that
 * list. BannerArticle resolves the article the article banner points to. Some tests seed extra
 * data through the callback passed to AppRun.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using Xunit;
using static E.Tests.Show;

namespace E.Tests
{
    public class InformationTest
    {
        static List<Activity> SpecialBanners(AppRun run)
        {
            // Live today means BeginDays 0 or less and EndDays 0 or more; sorting by Id gives the
            // row order the tests expect.
            return run.Server.Data.Activities.Where(a => a.Slot == "special" && a.BeginDays <= 0 && a.EndDays >= 0).OrderBy(a => a.Id).ToList();
        }

        /// <summary>Opens the 资讯 tab and taps the special banner of the type.</summary>
        static string TapBanner(AppRun run, EActivityType type)
        {
            // Opens the tab each time, so it works from any page.
            run.Run("tap UIViewMainTag.OnZixunClickHandler");
            // FindIndex plus one turns the list index into the 1-based row number.
            int n = SpecialBanners(run).FindIndex(a => a.Type == (int)type) + 1;
            run.Run("tap UIViewItemSpecialBanner#" + n + ".OnClick");
            return run.Run("show");
        }

        /// <summary>The article of the special banner of an article.</summary>
        static Article BannerArticle(ServerData data)
        {
            // The first article banner's Param holds the article id as text, compared through
            // ToString.
            return data.Articles.Single(a => a.Id.ToString() == data.Activities.First(b => b.Slot == "special" && b.Type == (int)EActivityType.Article).Param);
        }

        [Fact]
        public void SpecialTopicPageShowsTheBannersAndOpensTheirTargets()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnZixunClickHandler");
                string screen = run.Run("show");
                List<Activity> banners = SpecialBanners(run);
                for (int i = 0; i < banners.Count; i++)
                {
                    // Row i+1 shows the photo of banner i.
                    Assert.Contains("UIViewItemSpecialBanner#" + (i + 1) + "\n  Texture UITexture \"" + run.Server.BaseUrl + banners[i].BigPhoto + "\"", screen);
                }

                Assert.Contains("UIViewTopicInformationPanel#1", TapBanner(run, EActivityType.TodayTopic));
                Assert.Contains("UIViewInformationIndexPanel#1", TapBanner(run, EActivityType.NewGongGao));
                string user = TapBanner(run, EActivityType.Dav);
                Assert.Contains(Label("TitleLabel", "大盘分析"), View(user, "UIViewInformationArticle#1"));

                run.Run("tap UIViewSpecialTopicPanel.ClickLatestAnnouncement");
                Assert.Contains("UIViewInformationIndexPanel#1", run.Run("show"));

                // The list holds the server's own objects, so expiring the last banner changes
                // server data. Switching tabs away and back reloads with one fewer row.
                banners[banners.Count - 1].EndDays = -1;
                run.Run("tap UIViewMainTag.OnHangqingClickHandler");
                run.Run("tap UIViewMainTag.OnZixunClickHandler");
                Assert.Equal(banners.Count - 1, Count(run.Run("show"), "UIViewItemSpecialBanner"));
            }
        }

        [Fact]
        public void RealTimeTopicsListTheTopicsAndOpenOne()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnZixunClickHandler");
                run.Run("tap UIViewSpecialTopicPanel.ClickNowTopicButton");
                string screen = run.Run("show");
                Topic first = run.Server.Data.Topics.OrderBy(t => t.Order).First();
                string row = View(screen, "UIViewItemTopicList#1");
                // The comment count is taken with content type 1 for the topic's id.
                Assert.Contains(Label("CommentLabel", run.Server.Data.CommentsOn(1, first.Id).Count), row);
                Assert.Contains(Label("bName", run.Server.Data.UserById(first.UserId).Name), row);
                Assert.Contains(Label("reward", first.Hb), row);

                Topic[] topics = run.Server.Data.Topics.OrderBy(t => t.Order).ToArray();
                run.Run("drag UIViewTopicInformationPanel.ScrollView up");
                // Dragging up loads the 11th topic (index 10). Literal "\n" sequences are stripped
                // from titles before comparing.
                Assert.Contains(Label("TitleLabel", topics[10].Title), run.Run("show").Replace("\\n", string.Empty));
                run.Run("drag UIViewTopicInformationPanel.ScrollView down");
                screen = run.Run("show");
                Assert.Contains(Label("TitleLabel", first.Title), screen.Replace("\\n", string.Empty));
                for (int i = 1; i <= Count(screen, "UIViewItemTopicList"); i++)
                {
                    row = View(screen, "UIViewItemTopicList#" + i);
                    User writer = run.Server.Data.Users.Single(u => row.Contains(Label("bName", u.Name)));
                    // Each row's avatar texture shows the writer's avatar URL, or no URL when the
                    // avatar is empty.
                    Assert.Contains("  btexture UITexture" + (writer.Avatar.Length > 0 ? " \"" + run.Server.BaseUrl + writer.Avatar + "\"" : string.Empty) + "\n", row);
                }

                run.Run("tap UIViewItemTopicList#1.OnClickHandler");
                Assert.Contains(Label("TitleLabel", "今日话题"), View(run.Run("show"), "UIViewInformationArticle#1"));
            }
        }

        [Fact]
        public void AnnouncementTileSelectsItsCategory()
        {
            // Adds 20 articles to the third shown category. MinutesAgo 9001 to 9020 makes them the
            // oldest, so they come last and need paging.
            using (AppRun run = new AppRun(data => data.Articles.AddRange(Enumerable.Range(1, 20).Select(i => new Article { Id = 3900 + i, Notice = data.Notices.Where(n => n.Show).OrderBy(n => n.Order).ElementAt(2).Id, Classify = 1, Title = "旧公告" + i, MinutesAgo = 9000 + i }))))
            {
                run.Run("tap UIViewMainTag.OnZixunClickHandler");
                run.Run("tap UIViewSpecialTopicPanel.ClickLatestAnnouncement");
                List<NoticeTag> tags = run.Server.Data.Notices.Where(n => n.Show).OrderBy(n => n.Order).ToList();
                string screen = run.Run("show");
                for (int i = 0; i < tags.Count; i++)
                {
                    Assert.Contains("UIViewItemInformationListButton#" + (i + 1) + "\n  TitleLabel UILabel \"" + tags[i].Name + "\"", screen);
                }
                // The more-category titles stay hidden until the more button is tapped.
                Assert.DoesNotContain("UIViewMoreGonggaoTitle", screen);

                run.Run("tap UIViewInformationIndexPanel.OnMoreitemClickhandler");
                run.Run("tap UIViewMoreGonggaoTitle#3.OnMoreClickHandler");
                screen = run.Run("show");
                // Articles of that category, newest first (smallest MinutesAgo).
                Article[] articles = run.Server.Data.Articles.Where(a => a.Notice == tags[2].Id && a.Classify == 1).OrderBy(a => a.MinutesAgo).ToArray();
                Assert.Contains(Label("TitleLabel", articles[0].Title), View(screen, "UIViewItemInformationListItem#1"));
                Assert.DoesNotContain(run.Server.Data.Articles.First(a => a.Notice != tags[2].Id).Title, screen);
                // Only the selected category button carries the underline sprite.
                Assert.Contains("LineSprite", View(screen, "UIViewItemInformationListButton#3"));
                Assert.DoesNotContain("LineSprite", View(screen, "UIViewItemInformationListButton#1"));

                run.Run("drag UIViewInformationIndexPanel.ScrollView up");
                // After dragging up, the 16th article (index 15) is loaded.
                Assert.Contains(Label("TitleLabel", articles[15].Title), run.Run("show"));
                run.Run("tap UIViewItemInformationListButton#2");
                // Tapping the second category lists all of its articles.
                Assert.Equal(run.Server.Data.Articles.Count(a => a.Notice == tags[1].Id && a.Classify == 1), Count(run.Run("show"), "UIViewItemInformationListItem"));
            }
        }

        [Fact]
        public void CustomTopicListsItsTopics()
        {
            using (AppRun run = new AppRun())
            {
                string screen = TapBanner(run, EActivityType.CustomTopic);
                // The custom topic is matched by the banner's Id, not its Param.
                CustomTopic custom = run.Server.Data.CustomTopics.Single(c => c.Id == SpecialBanners(run).First(a => a.Type == (int)EActivityType.CustomTopic).Id);
                Assert.Contains(Label("nameLabel", custom.Title), screen);
                for (int i = 0; i < custom.Topics.Count; i++)
                {
                    Topic topic = run.Server.Data.Topics.Single(t => t.Id == custom.Topics[i]);
                    // Rows follow the order of custom.Topics.
                    Assert.Contains(Label("pageViews", topic.Views), View(screen, "UIViewItemTopicList#" + (i + 1)));
                }

                run.Run("tap UIViewItemTopicList#1.OnClickHandler");
                Assert.Contains(Label("TitleLabel", custom.Title), View(run.Run("show"), "UIViewInformationArticle#1"));
            }
        }

        [Fact]
        public void TipMovesTheCoinsOnceAndCollectSwapsTheButton()
        {
            using (AppRun run = new AppRun())
            {
                User me = run.Server.Data.Users[0];
                Article article = BannerArticle(run.Server.Data);
                User author = run.Server.Data.UserById(article.AuthorId);
                int myCoins = me.Coins;
                int authorCoins = author.Coins;
                run.Login(me);
                TapBanner(run, EActivityType.Article);

                run.Run("tap UIViewInformationArticle.OnClickDashangHandler");
                string panel = View(run.Run("show"), "UIViewDaShangPanel#1");
                Assert.Contains(Label("userName", author.Name), panel);
                // Picking the second amount and sending moves 2 coins. With 100 and 50 before, the
                // tipper shows 98 and the author has 52.
                run.Run("tap UIViewDaShangPanel.OnClickSelece2");
                run.Run("tap UIViewDaShangPanel.SendDashangContent");
                Assert.Contains("可用红币[e03e3fff]" + (myCoins - 2), View(run.Run("show"), "UIViewDaShangPanel#1"));
                Assert.Equal(authorCoins + 2, author.Coins);
                // A tip also adds a comment from the tipper with this fixed text.
                Assert.Contains(run.Server.Data.Comments, c => c.ContentId == article.Id && c.UserId == me.Id && c.Content == "我为此文打赏2红币");
                Assert.Contains("dashangSprite UISprite \"打赏灰色\"", View(run.Run("show"), "UIViewInformationArticle#1"));

                run.Run("tap UIViewDaShangPanel.OnReturnClickHandler");
                run.Run("tap UIViewInformationArticle.OnClickDashangHandler");
                // A second tip is refused with a tip message, and the balance stays 2 lower.
                Assert.Contains(Label("TipsLabel", "已打赏过，不能重复打赏"), run.Run("show"));
                Assert.Equal(myCoins - 2, me.Coins);

                run.Run("tap UIViewCommonTips.OnSureClick");
                // Collecting swaps in the uncollect button and adds the article to
                // CollectedArticles; uncollecting reverses both.
                run.Run("tap UIViewInformationArticle.SendCollectClickHandler");
                Assert.Contains("UnCollectButton GameObject", View(run.Run("show"), "UIViewInformationArticle#1"));
                Assert.Contains(article.Id, me.CollectedArticles);
                run.Run("tap UIViewInformationArticle.SendUnCollectClickHandler");
                Assert.Contains("  CollectButton GameObject", View(run.Run("show"), "UIViewInformationArticle#1"));
                Assert.DoesNotContain(article.Id, me.CollectedArticles);
            }
        }

        [Fact]
        public void ReaderShowsThePageListsTheTippersSharesAndOpensTheCommentPage()
        {
            using (AppRun run = new AppRun(data =>
            {
                // 15 tips and 12 comments from Users[1] with MinutesAgo above 9000, so they are
                // older than the seeded ones.
                data.Tips.AddRange(Enumerable.Range(1, 15).Select(i => new Tip { Id = 900 + i, Type = 1, ContentId = BannerArticle(data).Id, UserId = data.Users[1].Id, Coins = 100 + i, MinutesAgo = 9000 + i }));
                data.Comments.AddRange(Enumerable.Range(1, 12).Select(i => new Comment { Id = 900 + i, Type = 1, ContentId = BannerArticle(data).Id, UserId = data.Users[1].Id, Content = "评论" + i, MinutesAgo = 9000 + i }));
            }))
            {
                Article article = BannerArticle(run.Server.Data);
                TapBanner(run, EActivityType.Article);
                // The reader page is the base URL with the article id and title=1.
                Assert.Contains("WebView \"" + run.Server.BaseUrl + "/gabitj?ad=" + article.Id + "&title=1\"", run.Run("show"));

                // The rewardlist message opens the tipper panel. Dragging up loads every tip,
                // newest first in row 1.
                run.Run("page rewardlist");
                run.Run("drag UIViewHeadImagePanel.ScrollView up");
                string screen = run.Run("show");
                Tip newest = run.Server.Data.Tips.Where(t => t.Type == 1 && t.ContentId == article.Id).OrderBy(t => t.MinutesAgo).First();
                Assert.Contains(Label("NameLabel", run.Server.Data.UserById(newest.UserId).Name), View(screen, "UIViewItemDaShangList#1"));
                foreach (Tip tip in run.Server.Data.Tips.Where(t => t.Type == 1 && t.ContentId == article.Id))
                {
                    Assert.Contains(Label("NameLabel", run.Server.Data.UserById(tip.UserId).Name), screen);
                    Assert.Contains("num UILabel \"已打赏" + tip.Coins + "\"", screen);
                }
                run.Run("tap UIViewHeadImagePanel.OnReturnClickHandler");

                run.Run("tap UIViewInformationArticle.SendShareClickHandler");
                // The share sheet uses the article's Description as content and its Title as
                // title.
                Assert.Contains("ShareSheet content=\"" + article.Description + "\"", run.Run("show"));
                Assert.Contains("title=\"" + article.Title + "\"", run.Run("show"));

                run.Run("tap UIViewInformationArticle.OnPingLunClickHandler");
                Assert.Contains(Label("commentCount", run.Server.Data.CommentsOn(1, article.Id).Count), run.Run("show"));
                run.Run("drag UIViewInformationArticle.commentScrollView up");
                Assert.Equal(run.Server.Data.CommentsOn(1, article.Id).Count, Count(run.Run("show"), "UIViewSubItemComment"));
                // The new comment has no MinutesAgo set. After pulling down to refresh it appears
                // in row 1.
                Comment latest = new Comment { Id = 999, Type = 1, ContentId = article.Id, UserId = run.Server.Data.Users[2].Id, Content = "最新评论" };
                run.Server.Data.Comments.Add(latest);
                run.Run("drag UIViewInformationArticle.commentScrollView down");
                Assert.Contains(Label("ContentLabel", latest.Content), View(run.Run("show"), "UIViewSubItemComment#1"));
                // The first back closes the comments and leaves the web view; the second closes
                // the reader.
                run.Run("back");
                Assert.Contains("WebView", run.Run("show"));
                run.Run("back");
                Assert.DoesNotContain("UIViewInformationArticle", run.Run("show"));
                run.Login(run.Server.Data.Users[0]);
                TapBanner(run, EActivityType.Article);
                run.Run("tap UIViewInformationArticle.OnCommentClickHandler");
                Assert.Contains("/comm_a.html?orderid=" + article.Id + "&type=1\"", run.Run("show"));
                run.Run("back");
                // Liking the article raises the shown count by one and shows the like image.
                int likes = run.Server.Data.LikeCount(1, article.Id);
                run.Run("tap UIViewInformationArticle.OnLikeClickHandler");
                string reader = View(run.Run("show"), "UIViewInformationArticle#1");
                Assert.Contains("likeImage UISprite", reader);
                Assert.Contains(Label("likeNum", likes + 1), reader);

                run.Run("tap UIViewInformationArticle.OnPingLunClickHandler");
                // Liking the second comment shows LikeButton in place of NormalLikeButton, and
                // unliking swaps them back. It is liked again before leaving.
                run.Run("tap UIViewSubItemComment#2.OnLikeClickHandler");
                int liked = run.Server.Data.LikeCount(ServerData.ContentComment, run.Server.Data.CommentsOn(1, article.Id)[1].Id);
                string row = View(run.Run("show"), "UIViewSubItemComment#2");
                Assert.Contains(Label("LikeNumLabel", liked), row);
                Assert.Contains("  LikeButton ", row);
                Assert.DoesNotContain("NormalLikeButton", row);
                run.Run("tap UIViewSubItemComment#2.OnUnLikeClickHandler");
                row = View(run.Run("show"), "UIViewSubItemComment#2");
                Assert.Contains("  NormalLikeButton ", row);
                Assert.DoesNotContain("  LikeButton ", row);
                run.Run("tap UIViewSubItemComment#2.OnLikeClickHandler");
                run.Run("back");
                run.Run("back");
                TapBanner(run, EActivityType.Article);
                run.Run("tap UIViewInformationArticle.OnPingLunClickHandler");
                string comments = run.Run("show");
                Assert.Contains("    PingLunLabel UILabel \"精彩评论\"", comments);
                // After reopening, the 精彩评论 heading appears, and the last comment row's text
                // equals the liked second comment.
                Assert.Equal(run.Server.Data.CommentsOn(1, article.Id)[1].Content, Labels(comments, "UIViewSubItemComment", "ContentLabel").Last());
            }
        }

        [Fact]
        public void TipIsRefusedLoggedOutOnClosedContentAndBeyondTheBalance()
        {
            using (AppRun run = new AppRun())
            {
                TapBanner(run, EActivityType.Article);
                run.Run("tap UIViewInformationArticle.OnClickDashangHandler");
                Assert.Contains(NotLoggedIn, run.Run("show"));
                run.Run("tap UIViewCommonTips.OnCancelClick");
                run.Run("tap UIViewInformationArticle.OnLikeClickHandler");
                Assert.Contains(NotLoggedIn, run.Run("show"));

                // A user with zero coins sees a balance of 0 in the tip panel, and no tip is
                // stored for them.
                User poor = run.Server.Data.Users.First(u => u.Coins == 0);
                run.Login(poor);
                TapBanner(run, EActivityType.Article);
                run.Run("tap UIViewInformationArticle.OnClickDashangHandler");
                run.Run("tap UIViewDaShangPanel.SendDashangContent");
                Assert.Contains(Label("tipsLabel", poor.Coins), View(run.Run("show"), "UIViewDaShangPanel#1"));
                Assert.DoesNotContain(run.Server.Data.Tips, t => t.UserId == poor.Id);
            }

            // Repoints the article banner to an article marked NoTip, which refuses tips with its
            // own message.
            using (AppRun run = new AppRun(data => data.Activities.First(b => b.Slot == "special" && b.Type == (int)EActivityType.Article).Param = data.Articles.First(a => a.NoTip).Id.ToString()))
            {
                run.Login(run.Server.Data.Users[0]);
                TapBanner(run, EActivityType.Article);
                run.Run("tap UIViewInformationArticle.OnClickDashangHandler");
                Assert.Contains(Label("TipsLabel", "该内容不能被打赏"), run.Run("show"));
            }
        }

        [Fact]
        public void VArticleOpensInTheReaderAndCollects()
        {
            using (AppRun run = new AppRun())
            {
                Activity banner = SpecialBanners(run).First(a => a.Type == (int)EActivityType.Dav);
                Post post = run.Server.Data.Posts.Single(p => p.Id.ToString() == banner.Param);
                // A user who has neither liked nor collected the post, so both counts can rise.
                User me = run.Server.Data.Users.First(u => !post.LikedBy.Contains(u.Id) && !u.CollectedPosts.Contains(post.Id));
                run.Login(me);
                string reader = View(TapBanner(run, EActivityType.Dav), "UIViewInformationArticle#1");
                // The reader's like count comes from post.Likes.
                Assert.Contains(Label("likeNum", post.Likes), reader);

                run.Run("tap UIViewInformationArticle.OnLikeClickHandler");
                Assert.Contains(Label("likeNum", post.Likes + 1), View(run.Run("show"), "UIViewInformationArticle#1"));

                run.Run("tap UIViewInformationArticle.SendCollectClickHandler");
                Assert.Contains("UnCollectButton GameObject", View(run.Run("show"), "UIViewInformationArticle#1"));
                Assert.Contains(post.Id, me.CollectedPosts);
            }
        }
    }
}
