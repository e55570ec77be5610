/*
 * Drives one app run per test through text commands such as tap, drag, type, wait, back and show,
 * then checks the screen text that show returns against the server data of the same run. Newest
 * and Hottest rebuild the order the app is expected to use, and Titles turns that order into the
 * list compared with the row labels. Tests that need extra posts, comments or bars pass a callback
 * to AppRun that edits the data, and edits made while the app is running are done under a lock on
 * that data. Login, the chosen tab and the section picked with the floating button carry over
 * between commands within one run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using Xunit;
using static E.Tests.Show;

namespace E.Tests
{
    /// <summary>动态 (the post feeds) and 贴吧 (the bars): the feed, its sections, the switch and the bar screens.</summary>
    public class PostsTest
    {
        /// <summary>
        /// Keeps the order of its input, so a list from Newest or Hottest can be compared row by
        /// row with the labels on screen.
        /// </summary>
        static List<string> Titles(IEnumerable<Post> posts)
        {
            return posts.Select(p => p.Title).ToList();
        }

        static IEnumerable<Post> Newest(IEnumerable<Post> posts)
        {
            // Fewest minutes ago comes first, and posts with equal age fall back to the larger Id
            // first. Example: A (Id 5, 10 minutes), B (Id 7, 10 minutes) and C (Id 9, 3 minutes)
            // sort as C, B, A.
            return posts.OrderBy(p => p.MinutesAgo).ThenByDescending(p => p.Id);
        }

        /// <summary>A post's comments: those the server holds.</summary>
        static int Comments(ServerData data, Post p)
        {
            // Counts whatever CommentsOn returns for the post's type and id, so comments added by
            // a test's seed callback are counted too.
            return data.CommentsOn(p.Type, p.Id).Count;
        }

        static IEnumerable<Post> Hottest(ServerData data, IEnumerable<Post> posts)
        {
            // Score is Likes plus the LikedBy count plus the comment count, highest first, with
            // equal scores broken by the larger Id. Example: 3 likes, 2 entries in LikedBy and 1
            // comment give 6, which ranks above a newer post with 5.
            return posts.OrderByDescending(p => p.Likes + p.LikedBy.Count + Comments(data, p)).ThenByDescending(p => p.Id);
        }

        /// <summary>Adds count posts of the newest user, older than every other, to the bar (0: none).</summary>
        static void AddPosts(ServerData data, int count, int bar)
        {
            // Ids run from 9100 and MinutesAgo from 90000. Example: count 20 gives Ids 9100 to
            // 9119, and Newest puts 9100 ahead of the other 19 because it has the fewest minutes.
            for (int i = 0; i < count; i++)
            {
                // The bar feeds in these tests keep only posts whose BarId is not 0, so a post
                // added with bar 0 shows in the post feed and in no bar list.
                data.Posts.Add(new Post { Id = 9100 + i, UserId = AppRun.Newcomer(data).Id, DzpId = data.Exchanges[0].Id, BarId = bar, Type = 5, Title = "旧帖" + i, Content = string.Empty, MinutesAgo = 90000 + i });
            }
        }

        /// <summary>
        /// The tab has to be opened before the floating button is tapped, because the second tap
        /// switches the section that the tab is showing.
        /// </summary>
        static string OpenBars(AppRun run)
        {
            run.Run("tap UIViewMainTag.OnMessageClickHandler");
            run.Run("tap UIViewDynamicButton.OnClickDynamicButton");
            return run.Run("show");
        }

        /// <summary>A drag up on a feed's panel brings its 21st post, a pull its first again.</summary>
        static void DragsToTheNextPageAndBack(AppRun run, string panel, List<string> titles)
        {
            // The screen text is cut from the panel's first entry onward, so rows listed earlier
            // in the text under other panels are not counted. The panel has to be on screen, or
            // IndexOf returns -1 and Substring throws. titles needs at least 21 entries.
            run.Run("drag " + panel + ".ScrollView up");
            string screen = run.Run("show");
            Assert.Contains(titles[20], Labels(screen.Substring(screen.IndexOf(panel + "#1")), "UIViewItemDongtaiList", "ContentLabel"));
            run.Run("drag " + panel + ".ScrollView down");
            screen = run.Run("show");
            Assert.Contains(titles[0], Labels(screen.Substring(screen.IndexOf(panel + "#1")), "UIViewItemDongtaiList", "ContentLabel"));
        }

        [Fact]
        public void FeedShowsTheNewestPostsWithTheAdPullRefreshesAndLoadsMore()
        {
            // The 20 extra old posts give the feed more than one page of 20 rows, so the load-more
            // drag at the end has a 21st post to bring.
            using (AppRun run = new AppRun(data => AddPosts(data, 20, 0)))
            {
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                string screen = run.Run("show");
                ServerData data = run.Server.Data;
                // The first page is expected to hold exactly the 20 newest posts, in Newest order.
                List<Post> newest = Newest(data.Posts).Take(20).ToList();
                Assert.Equal(Titles(newest), Labels(screen, "UIViewItemDongtaiList", "ContentLabel"));
                Assert.Equal(newest.Select(p => data.UserById(p.UserId).Name), Labels(screen, "UIViewItemDongtaiList", "NameLabel"));
                // A post with comments shows their number, and one with none shows the fixed
                // comment label text instead.
                Assert.Equal(newest.Select(p => Comments(data, p) == 0 ? "评论" : Comments(data, p).ToString()), Labels(screen, "UIViewItemDongtaiList", "CommentLabel"));
                // Picture paths are stored relative to the server, so the expected texture text
                // prefixes the server's BaseUrl.
                Assert.Contains("ShowTexture[0] UITexture \"" + run.Server.BaseUrl + newest[0].Pictures[0] + "\"", screen);
                // an uploaded head picture, else the built-in icon the user chose
                Assert.Contains("ImageTexture UITexture \"" + run.Server.BaseUrl + data.UserById(newest[0].UserId).Avatar + "\"", View(screen, "UIViewItemDongtaiList#1"));
                // The seed data has to contain at least one user among the first 20 rows with an
                // empty Avatar, or First throws.
                Post builtIn = newest.First(p => data.UserById(p.UserId).Avatar.Length == 0);
                // Row views are numbered from 1, so the 0-based IndexOf is shifted by one.
                Assert.Contains("ImageSprite UISprite \"" + data.UserById(builtIn.UserId).Image + "UserIcon\"", View(screen, "UIViewItemDongtaiList#" + (newest.IndexOf(builtIn) + 1)));
                // Single requires exactly one small ad of the Dongtai type, and the feed is
                // expected to show its BigPhoto in the first ad view.
                Activity ad = data.Activities.Single(a => a.Slot == "small" && a.SmallType == (int)ESmallAdvType.Dongtai);
                Assert.Contains("Texture UITexture \"" + run.Server.BaseUrl + ad.BigPhoto + "\"", View(screen, "UIViewItemSmallAdvTexture#1"));

                lock (data)
                {
                    // MinutesAgo is left unset here, and the next assertion expects this post at
                    // the top after the refresh.
                    data.Posts.Add(new Post { Id = 9001, UserId = AppRun.Newcomer(data).Id, DzpId = data.Exchanges[0].Id, Type = 5, Title = "刚发的帖子", Content = string.Empty });
                }
                // A downward drag is the pull that refreshes, so the post added on the server a
                // moment ago has to be fetched again.
                run.Run("drag UIViewDongtaiIndexPanel.ScrollView down");
                Assert.Equal("刚发的帖子", Labels(run.Run("show"), "UIViewItemDongtaiList", "ContentLabel")[0]);

                run.Run("drag UIViewDongtaiIndexPanel.ScrollView up");
                // Newest is computed after the new post was added, so element 20 is the 21st post
                // counted with that one included.
                Assert.Contains(Newest(data.Posts).ElementAt(20).Title, Labels(run.Run("show"), "UIViewItemDongtaiList", "ContentLabel"));
            }
        }

        [Fact]
        public void ExchangeTabShowsOnlyThatExchangesPosts()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                // The exchange tab buttons hold one entry ahead of the exchanges, so the exchange
                // at place 1 in Order shows as label 2 and is tapped as button #3.
                Exchange exchange = run.Server.Data.Exchanges.OrderBy(e => e.Order).ElementAt(1);
                Assert.Equal(exchange.Name, Labels(run.Run("show"), "UIViewItemDongtaiDzpButton", "DzpName")[2]);
                run.Run("tap UIViewItemDongtaiDzpButton#3.OnClickDzpNameHandler");
                string screen = run.Run("show");
                Assert.Equal(Titles(Newest(run.Server.Data.Posts.Where(p => p.DzpId == exchange.Id))),
                    Labels(screen, "UIViewItemDongtaiList", "ContentLabel"));
                // Of the first four buttons, only the tapped one (#3) is expected to carry the
                // line sprite that marks it as selected.
                Assert.Equal(new[] { 3 }, Enumerable.Range(1, 4).Where(i => View(screen, "UIViewItemDongtaiDzpButton#" + i).Contains("line UISprite")));
            }
        }

        [Fact]
        public void FollowingFeedShowsThePostsOfTheUsersIFollowOrAboutMySelfSelectGoods()
        {
            // All 25 posts belong to the first user that Users[0] follows, so the following feed
            // has more than one page. Users[0] must follow at least one user.
            using (AppRun run = new AppRun(data => data.Posts.AddRange(Enumerable.Range(0, 25).Select(i =>
                new Post { Id = 9100 + i, UserId = data.Users[0].Follows[0], DzpId = data.Exchanges[0].Id, Type = 5, Title = "旧帖" + i, Content = string.Empty, MinutesAgo = 90000 + i }))))
            {
                User user = run.Server.Data.Users[0];
                run.Login(user);
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                run.Run("tap UIViewDongtaiIndexPanel.OnGuanzhuDongtaiClickHandler");
                string screen = run.Run("show");
                List<string> followed = Titles(Newest(run.Server.Data.Posts.Where(p => user.Follows.Contains(p.UserId))));
                // The cut starts at the following panel so rows of the main feed, which come
                // earlier in the screen text, are left out.
                Assert.Equal(followed.Take(20), Labels(screen.Substring(screen.IndexOf("UIViewLikeDongtaiPanel#1")), "UIViewItemDongtaiList", "ContentLabel"));
                Assert.Contains("PublishButton UIButton", View(screen, "UIViewDongtaiIndexPanel#1"));
                DragsToTheNextPageAndBack(run, "UIViewLikeDongtaiPanel", followed);

                // The self button switches to posts linked to goods that the user keeps in
                // Options, ordered by Newest like the other feeds.
                run.Run("tap UIViewLikeDongtaiPanel.OnClickSelfButton");
                screen = run.Run("show");
                List<Post> aboutGoods = Newest(run.Server.Data.Posts.Where(p => p.LinkType == (int)EContentType.Goods && user.Options.Contains(p.LinkId))).ToList();
                Assert.NotEmpty(aboutGoods);
                Assert.Equal(Titles(aboutGoods), Labels(screen.Substring(screen.IndexOf("UIViewLikeDongtaiPanel#1")), "UIViewItemDongtaiList", "ContentLabel"));
                // The following sign is expected to be absent while nothing new has been posted by
                // a followed user.
                Assert.DoesNotContain("GuanzhuSign", View(run.Run("show"), "UIViewDongtaiIndexPanel#1"));
                lock (run.Server.Data)
                {
                    // The new post is added under the lock, and the sign is expected to appear
                    // only after the wait command lets the app check again.
                    run.Server.Data.Posts.Add(new Post { Id = 9200, UserId = user.Follows[0], Type = 5, Title = "新帖", Content = string.Empty });
                }
                run.Run("wait 4");
                Assert.Contains("  GuanzhuSign UISprite", View(run.Run("show"), "UIViewDongtaiIndexPanel#1"));
            }
        }

        [Fact]
        public void FollowingFeedTellsWhatIsMissingAndAsksToLogIn()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                run.Run("tap UIViewDongtaiIndexPanel.OnGuanzhuDongtaiClickHandler");
                Assert.Contains(NotLoggedIn, run.Run("show"));

                // Needs a seed user with no follows and no options, so that each of the two empty
                // texts can show.
                User user = run.Server.Data.Users.First(u => u.Follows.Count == 0 && u.Options.Count == 0);
                run.Login(user);
                // The tab is opened again after login because the screens shown before login were
                // built for a logged-out user.
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                run.Run("tap UIViewDongtaiIndexPanel.OnGuanzhuDongtaiClickHandler");
                // The "\\n" in the expected text is a backslash followed by n, the way the screen
                // text writes a line break inside a label.
                Assert.Contains(Label("UnGuanzhuLabel", "您还没有关注的人\\n赶紧去关注吧"), run.Run("show"));
                run.Run("tap UIViewLikeDongtaiPanel.OnClickSelfButton");
                Assert.Contains(Label("UnGuanzhuLabel", "您还没有添加自选\\n赶紧去添加吧"), run.Run("show"));
            }
        }

        [Fact]
        public void HotFeedRanksThePostsOfTheDayAndOfTheWeekAndAskSwapsForPublish()
        {
            // MinutesAgo 1000 to 1024 is under one day (1440 minutes), so all 25 posts count for
            // the day ranking and fill more than 20 rows.
            using (AppRun run = new AppRun(data => data.Posts.AddRange(Enumerable.Range(0, 25).Select(i =>
                new Post { Id = 9100 + i, UserId = data.Users[0].Id, DzpId = data.Exchanges[0].Id, Type = 5, Title = "今天的帖" + i, Content = string.Empty, MinutesAgo = 1000 + i }))))
            {
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                run.Run("tap UIViewDongtaiIndexPanel.OnHotClickHandler");
                string screen = run.Run("show");
                string hot = screen.Substring(screen.IndexOf("UIViewHotDongtaiPanel#1"));
                ServerData data = run.Server.Data;
                // A day is taken as fewer than 24 × 60 = 1440 minutes, and only the top 20 by
                // Hottest are expected on the first page.
                Assert.Equal(Titles(Hottest(data, data.Posts.Where(p => p.MinutesAgo < 24 * 60))).Take(20), Labels(hot, "UIViewItemDongtaiList", "ContentLabel"));
                // Only the first three rows carry a rank sprite, named in order from first to
                // third.
                Assert.Equal(new[] { "NO1", "NO2", "NO3" }, Regex.Matches(hot, "rank UISprite \"(.*)\"").Select(m => m.Groups[1].Value));

                run.Run("tap UIViewHotDongtaiPanel.OnWeekClickHandler");
                screen = run.Run("show");
                hot = screen.Substring(screen.IndexOf("UIViewHotDongtaiPanel#1"));
                // A week is fewer than 7 × 24 × 60 = 10080 minutes, so older posts in the seed
                // data can enter this list.
                List<string> week = Titles(Hottest(data, data.Posts.Where(p => p.MinutesAgo < 7 * 24 * 60)));
                Assert.Equal(week.Take(20), Labels(hot, "UIViewItemDongtaiList", "ContentLabel"));
                DragsToTheNextPageAndBack(run, "UIViewHotDongtaiPanel", week);

                // The question tab replaces the hot panel and swaps the publish button in the
                // header for the question button.
                run.Run("tap UIViewDongtaiIndexPanel.OnInterlocutionClickHandler");
                screen = run.Run("show");
                Assert.Contains("UIViewInterlocutionPanel#1", screen);
                Assert.DoesNotContain("UIViewHotDongtaiPanel#1", screen);
                Assert.Contains("submitQuestion UIButton", View(screen, "UIViewDongtaiIndexPanel#1"));
                Assert.DoesNotContain("PublishButton", View(screen, "UIViewDongtaiIndexPanel#1"));
            }
        }

        /// <summary>Opens the 动态 tab and the page of the post from its row.</summary>
        static string OpenPost(AppRun run, Post post)
        {
            run.Run("tap UIViewMainTag.OnMessageClickHandler");
            // The row number is the post's 1-based place in Newest over all posts. The tab is
            // tapped first, so the helper can be called again after a page has been closed.
            run.Run("tap UIViewItemDongtaiList#" + (Newest(run.Server.Data.Posts).ToList().IndexOf(post) + 1) + ".OnOpenContentUrlUser");
            return run.Run("show");
        }

        [Fact]
        public void PostPageShowsThePostAndItsQuotedThreadAndOpensWhatItQuotes()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                // Follows a chain of links: the post quotes a comment, that comment replies to
                // another, which replies to a third that sits on the main post. Each Single throws
                // unless exactly one match exists.
                Post post = data.Posts.First(p => p.LinkType == (int)EContentType.Comment);
                Comment quoted = data.Comments.Single(c => c.Id == post.LinkId);
                Comment answered = data.Comments.Single(c => c.Id == quoted.ContentId);
                Comment first = data.Comments.Single(c => c.Id == answered.ContentId);
                Post main = data.Posts.Single(p => p.Type == first.Type && p.Id == first.ContentId);
                string page = View(OpenPost(run, post), "UIViewDongtaiArticle#1");
                Assert.Contains(Label("TitleLabel", data.UserById(post.UserId).Name), page);
                Assert.Contains(Label("ContentLabel", post.Title), page);
                Assert.DoesNotContain("moreHead", page);
                // The literal "\\n" sequences are removed first so a quoted text that wraps inside
                // the label still matches as one string.
                Assert.Contains("UpContentLabel UILabel \"[4f4f4fff]" + quoted.Content, page.Replace("\\n", string.Empty));
                // The expected text keeps the colour tags in brackets around the two user names
                // and the reply word as they appear in the label.
                Assert.Contains("[507daf00]" + data.UserById(quoted.UserId).Name + "[00000000]i[4f4f4fff]回复[00000000]i[4f4f4fff]" + data.UserById(answered.UserId).Name + ":", page);
                Assert.Contains(Label("linkName", main.Title), page.Replace("\\n", string.Empty));

                run.Run("tap UIViewDongtaiArticle.OnOpenCommentClickHandler");
                string screen = run.Run("show");
                // The open thread lists the nearer reply first, then the comment it answered.
                Assert.Equal(new[] { answered.Content, first.Content }, Labels(screen, "UIViewItemOpenCommentList", "content"));
                Assert.Equal(new[] { answered.UserId, first.UserId }.Select(u => data.UserById(u).Name), Labels(screen, "UIViewItemOpenCommentList", "username"));
                Assert.Contains("  upSign Transform", View(screen, "UIViewDongtaiArticle#1"));
                // Collapsing the thread removes its rows and swaps the up sign back for the open
                // sign.
                run.Run("tap UIViewDongtaiArticle.OnUpCommentClickHandler");
                screen = run.Run("show");
                Assert.DoesNotContain("UIViewItemOpenCommentList", screen);
                Assert.Contains("  openSign Transform", View(screen, "UIViewDongtaiArticle#1"));

                // The link opens the quoted comment as its own page, and the main link then leads
                // on to the post at the start of the chain, listing its comments in CommentsOn
                // order.
                run.Run("tap UIViewDongtaiArticle.OnLinkClickHandler");
                page = View(run.Run("show"), "UIViewDongtaiArticle#1");
                Assert.Contains(Label("ContentLabel", quoted.Content), page);
                Assert.Contains(Label("UpContentUserName", data.UserById(answered.UserId).Name), page);
                run.Run("tap UIViewDongtaiArticle.OnMainLinkClickHandler");
                screen = run.Run("show");
                Assert.Contains(Label("ContentLabel", main.Title), View(screen, "UIViewDongtaiArticle#1"));
                Assert.Equal(data.CommentsOn(main.Type, main.Id).Select(c => c.Content), Labels(screen, "UIViewSubItemComment", "ContentLabel"));
            }
        }

        [Fact]
        public void PostPageListsTheTippersAndOpensTheAuthorAMentionedUserAndTheLinkedGoods()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                // Picks the first Dongtai-type post that has at least one tip, so the tip line and
                // head images have something to show.
                Post post = data.Posts.First(p => p.Type == (int)EContentType.Dongtai && data.Tips.Any(t => t.Type == p.Type && t.ContentId == p.Id));
                List<Tip> tips = data.Tips.Where(t => t.Type == post.Type && t.ContentId == post.Id).ToList();
                string screen = OpenPost(run, post);
                // The tip line is expected to show the number of tips and the sum of their coins.
                Assert.Contains("DsLabel UILabel \"[ff0000ff]" + tips.Count + "[636363ff]人已打赏，共[ff0000ff]" + tips.Sum(t => t.Coins) + "红币\"", screen);
                // One head image is expected for each tip.
                Assert.Equal(tips.Count, Count(screen, "UIViewItemHeadImage"));
                run.Run("tap UIViewDongtaiArticle.OnOpenHeadImagePanel");
                // Both lists are sorted by name, so only which names appear is checked and not
                // their order.
                Assert.Equal(tips.Select(t => data.UserById(t.UserId).Name).OrderBy(n => n), Labels(run.Run("show"), "UIViewItemDaShangList", "NameLabel").OrderBy(n => n));
                run.Run("tap UIViewHeadImagePanel.OnReturnClickHandler");
                run.Run("tap UIViewDongtaiArticle.OnUserClickHandler");
                Assert.Contains(Label("NameLabel", data.UserById(post.UserId).Name), View(run.Run("show"), "UIViewOtherUserInfo#1"));
                run.Run("back");
                run.Run("tap UIViewDongtaiArticle.OnReturnClickHandler");
                // The post that Quiet returns is expected to show no tip line at all.
                Assert.DoesNotContain("DsLabel", OpenPost(run, Quiet(data)));
            }
            // Each block starts a new run, so state left by the block before it does not carry
            // over.
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                Post post = data.Posts.First(p => p.LinkType == (int)EContentType.Goods && p.Title.Contains("[url="));
                // The mentioned user's id is read from the [url=N] tag in the post title, and the
                // link command then follows the first link in the content label.
                int mentioned = int.Parse(Regex.Match(post.Title, "\\[url=(\\d+)\\]").Groups[1].Value);
                OpenPost(run, post);
                run.Run("link UIViewDongtaiArticle.ContentLabel 1 OnOpenContentUrlUser");
                Assert.Contains(Label("NameLabel", data.UserById(mentioned).Name), View(run.Run("show"), "UIViewOtherUserInfo#1"));
                run.Run("back");
                run.Run("tap UIViewDongtaiArticle.OnMainLinkClickHandler");
                Assert.Contains("UIViewGoodsMarket#1", run.Run("show"));
            }
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                Post post = data.Posts.First(p => p.LinkType == (int)EContentType.Answer);
                // Single requires exactly one question to hold the answer that the post links to.
                Question question = data.Questions.Single(q => q.Answers.Any(a => a.Id == post.LinkId));
                Assert.Contains(Label("linkName", question.Answers.Single(a => a.Id == post.LinkId).Content), View(OpenPost(run, post), "UIViewDongtaiArticle#1").Replace("\\n", string.Empty));
                run.Run("tap UIViewDongtaiArticle.OnLinkClickHandler");
                Assert.Contains(question.Content, View(run.Run("show"), "UIViewInterlocutionArticle#1"));
            }
            using (AppRun run = new AppRun())
            {
                Post post = run.Server.Data.Posts.First(p => p.LinkType == (int)EContentType.Topic);
                Assert.Contains(Label("linkName", run.Server.Data.Topics.Single(t => t.Id == post.LinkId).Title), View(OpenPost(run, post), "UIViewDongtaiArticle#1").Replace("\\n", string.Empty));
                run.Run("tap UIViewDongtaiArticle.OnLinkClickHandler");
                // The topic page opens in the web view with the topic id in the address, and more
                // query text may follow the "&".
                Assert.Contains("WebView \"" + run.Server.BaseUrl + "/gabitj?ad=" + post.LinkId + "&", run.Run("show"));
            }
        }

        /// <summary>The first post nobody liked.</summary>
        static Post Quiet(ServerData data)
        {
            // The seed data must contain such a post, or First throws.
            return data.Posts.First(p => p.Type == (int)EContentType.Dongtai && p.Likes == 0 && p.LikedBy.Count == 0);
        }

        [Fact]
        public void PostPageLoadsMoreCommentsAndTakesACommentAndALikeBehindLogin()
        {
            // Adds 25 comments by Users[2] to the post that Quiet picks, with MinutesAgo 100 to
            // 124. Quiet still returns the same post for each one, because comments do not change
            // its likes.
            using (AppRun run = new AppRun(d => d.Comments.AddRange(Enumerable.Range(0, 25).Select(i =>
                new Comment { Id = 9200 + i, Type = (int)EContentType.Dongtai, ContentId = Quiet(d).Id, UserId = d.Users[2].Id, Content = "评论" + i, MinutesAgo = 100 + i }))))
            {
                ServerData data = run.Server.Data;
                Post post = Quiet(data);
                // The comments are compared in the order CommentsOn returns them.
                List<string> comments = data.CommentsOn(post.Type, post.Id).Select(c => c.Content).ToList();
                string screen = OpenPost(run, post);
                // The post page shows 10 comments at first, and each upward drag adds up to 10
                // more: 20 after the first drag and the 21st after the second.
                Assert.Equal(comments.Take(10), Labels(screen, "UIViewSubItemComment", "ContentLabel"));
                Assert.Contains(Label("CommentNumLabel", comments.Count), screen);
                run.Run("drag UIViewDongtaiArticle.ScrollView up");
                Assert.Equal(comments.Take(20), Labels(run.Run("show"), "UIViewSubItemComment", "ContentLabel"));
                run.Run("drag UIViewDongtaiArticle.ScrollView up");
                Assert.Contains(comments[20], Labels(run.Run("show"), "UIViewSubItemComment", "ContentLabel"));
                run.Run("drag UIViewDongtaiArticle.ScrollView down");
                Assert.Contains(comments[0], Labels(run.Run("show"), "UIViewSubItemComment", "ContentLabel"));

                // Commenting and liking while logged out each raise the login prompt, and the
                // prompt is cancelled between the two taps.
                run.Run("tap UIViewDongtaiArticle.OnCommentClickHandler");
                Assert.Contains(NotLoggedIn, run.Run("show"));
                run.Run("tap UIViewCommonTips.OnCancelClick");
                run.Run("tap UIViewDongtaiArticle.OnLikeClickHandler");
                Assert.Contains(NotLoggedIn, run.Run("show"));

                User user = data.Users[0];
                run.Login(user);
                OpenPost(run, post);
                run.Run("tap UIViewDongtaiArticle.OnLikeClickHandler");
                screen = View(run.Run("show"), "UIViewDongtaiArticle#1");
                // The like count is expected to match the server's LikeCount after the tap, and
                // the button is expected to change to its unlike form.
                Assert.Contains(Label("likeNumLabel", data.LikeCount(post.Type, post.Id)), screen);
                Assert.Contains("unlikebutton2 GameObject", screen);

                run.Run("tap UIViewDongtaiArticle.OnCommentClickHandler");
                // Commenting opens a web page that carries the post id and type, and the page
                // command then sends the comment as that page would.
                Assert.Contains("WebView \"" + run.Server.BaseUrl + "/comm_a.html?orderid=" + post.Id + "&type=" + post.Type + "\"", run.Run("show"));
                run.Run("page sendcomment comment=我也来说两句");
                Assert.Contains(Label("CommentNumLabel", comments.Count + 1), run.Run("show"));
                run.Run("tap UIViewDongtaiArticle.OnReturnClickHandler");
                // After the page is reopened, the new comment is expected first in the list.
                Assert.Equal("我也来说两句", Labels(OpenPost(run, post), "UIViewSubItemComment", "ContentLabel")[0]);
            }
        }

        [Fact]
        public void TipAPostOnceAndNotOneThatTakesNoTipsNorLoggedOut()
        {
            // Marks the post that Quiet returns as one that takes no tips, which the last part of
            // this test relies on.
            using (AppRun run = new AppRun(d => Quiet(d).NoTip = true))
            {
                ServerData data = run.Server.Data;
                Post post = data.Posts.First(p => p.LinkType == (int)EContentType.Comment);
                OpenPost(run, post);
                run.Run("tap UIViewDongtaiArticle.OnClickDashangHandler");
                Assert.Contains(NotLoggedIn, run.Run("show"));

                User user = data.Users[0];
                // The coin balance is read before any tip, so later checks can subtract from it.
                int coins = user.Coins;
                run.Login(user);
                OpenPost(run, post);
                run.Run("tap UIViewDongtaiArticle.OnClickDashangHandler");
                Assert.Contains(Label("userName", data.UserById(post.UserId).Name), View(run.Run("show"), "UIViewDaShangPanel#1"));
                // Choosing the second option and sending is expected to take 2 coins. Example: 50
                // coins before the tip are expected to show as 48.
                run.Run("tap UIViewDaShangPanel.OnClickSelece2");
                run.Run("tap UIViewDaShangPanel.SendDashangContent");
                Assert.Contains("可用红币[e03e3fff]" + (coins - 2), View(run.Run("show"), "UIViewDaShangPanel#1"));
                Assert.Contains(data.Tips, t => t.Type == post.Type && t.ContentId == post.Id && t.UserId == user.Id && t.Coins == 2);
                run.Run("tap UIViewDaShangPanel.OnReturnClickHandler");
                // Leaving the tip panel raises a prompt, and it is confirmed before the page is
                // closed.
                run.Run("tap UIViewCommonTips.OnSureClick");
                run.Run("tap UIViewDongtaiArticle.OnReturnClickHandler");

                OpenPost(run, post);
                run.Run("tap UIViewDongtaiArticle.OnClickDashangHandler");
                // A second tip on the same post by the same user is refused.
                Assert.Contains(Label("TipsLabel", "已打赏过，不能重复打赏"), run.Run("show"));
                run.Run("tap UIViewCommonTips.OnSureClick");
                run.Run("tap UIViewDongtaiArticle.OnReturnClickHandler");

                OpenPost(run, Quiet(data));
                run.Run("tap UIViewDongtaiArticle.OnClickDashangHandler");
                Assert.Contains(Label("TipsLabel", "该内容不能被打赏"), run.Run("show"));
                // The refused tips leave the balance at exactly coins - 2, the one tip that went
                // through.
                Assert.Equal(coins - 2, user.Coins);
            }
        }

        [Fact]
        public void LikesOfAPostInTheFeedAndTheBarsComeFromTheServerBehindLogin()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                ServerData data = run.Server.Data;
                // Uses the newest post with no likes, so after the tap the label is expected to
                // read exactly 1.
                Post post = Newest(data.Posts).First(p => p.Likes == 0 && p.LikedBy.Count == 0);
                string row = "UIViewItemDongtaiList#" + (Newest(data.Posts).ToList().IndexOf(post) + 1);
                run.Run("tap " + row + ".OnLikeClickHandler");
                Assert.Contains(NotLoggedIn, run.Run("show"));

                User user = data.Users[0];
                run.Login(user);
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                // The row number found before login is reused, which assumes logging in leaves the
                // feed order as it was.
                run.Run("tap " + row + ".OnLikeClickHandler");
                string screen = View(run.Run("show"), row);
                Assert.Contains(Label("LikeLabel", 1), screen);
                Assert.Contains("UnLikeButton GameObject", screen);
                Assert.Contains(user.Id, data.LikedBy(post.Type, post.Id));
                run.Run("tap " + row + ".OnUnLikeClickHandler");
                screen = View(run.Run("show"), row);
                // Unliking is expected to bring back the like label text and the like button in
                // place of the count.
                Assert.Contains(Label("LikeLabel", "赞"), screen);
                Assert.Contains("  LikeButton GameObject", screen);

                run.Run("tap UIViewDynamicButton.OnClickDynamicButton");
                run.Run("tap UIViewVelleNoPostBarManager.OnClickBarSquare");
                // The bar square is expected to list bar posts by Newest, so its first row is the
                // newest post with a bar.
                Post barPost = Newest(data.Posts.Where(p => p.BarId != 0)).First();
                run.Run("tap UIViewItemBarDongtaiList#1.OnLikeClickHandler");
                // The bar row's count is compared with the server's LikeCount after the tap, and
                // the user is expected among those who liked it.
                Assert.Contains(Label("LikeLabel", data.LikeCount(barPost.Type, barPost.Id)), View(run.Run("show"), "UIViewItemBarDongtaiList#1"));
                Assert.Contains(user.Id, data.LikedBy(barPost.Type, barPost.Id));
            }
        }

        [Fact]
        public void ShareHandsThePostToTheShareSheet()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                // The third row is element 2 in Newest, and the share sheet is expected to carry
                // that post's content, title and id, with an empty image and type 2.
                Post post = Newest(run.Server.Data.Posts).ElementAt(2);
                run.Run("tap UIViewItemDongtaiList#3.OnShareClickHandler");
                Assert.Contains("ShareSheet content=\"" + post.Content + "\" image=\"\" title=\"" + post.Title + "\" type=\"2\" url=\"http://www.share-host.example/gdtj?dd=" + post.Id + "\"", run.Run("show"));

                run.Run("tap UIViewDynamicButton.OnClickDynamicButton");
                run.Run("tap UIViewVelleNoPostBarManager.OnClickBarSquare");
                // The second row of the bar square is element 1 in Newest over the bar posts.
                Post barPost = Newest(run.Server.Data.Posts.Where(p => p.BarId != 0)).ElementAt(1);
                run.Run("tap UIViewItemBarDongtaiList#2.OnShareClickHandler");
                Assert.Contains("title=\"" + barPost.Title + "\"", run.Run("show"));
            }
        }

        [Fact]
        public void PublishAsksToLogInThenOpensThePageAndTheNativePanelStoresThePost()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                // The publish button and the native send both raise the login prompt while logged
                // out.
                run.Run("tap UIViewDongtaiIndexPanel.OnWriteDongtaiClickHandler");
                Assert.Contains(NotLoggedIn, run.Run("show"));
                run.Run("tap UIViewCommonTips.OnCancelClick");
                run.Run("tap UIViewDongtaiManager.OnChangeAddDongtaiPanel");
                run.Run("type UIViewAddDongtaiPanel.CommentInput 没登录也想发");
                run.Run("tap UIViewAddDongtaiPanel.OnSendClickHandler");
                Assert.Contains(NotLoggedIn, run.Run("show"));

                User user = run.Server.Data.Users[0];
                run.Login(user);
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                run.Run("tap UIViewDongtaiIndexPanel.OnWriteDongtaiClickHandler");
                // Publishing from the post feed passes dzpid 0, while publishing from a bar's home
                // passes that bar's id.
                Assert.Contains("WebView \"" + run.Server.BaseUrl + "/mobile/publish_dynamic.jsp?dzpid=0\"", run.Run("show"));
                run.Run("back");

                run.Run("tap UIViewDongtaiManager.OnChangeAddDongtaiPanel");
                run.Run("tap UIViewAddDongtaiPanel.OnSendClickHandler");
                // Sending an empty input is refused with a message and stores no post.
                Assert.Contains(Label("TipsLabel", "内容不能为空"), run.Run("show"));
                run.Run("type UIViewAddDongtaiPanel.CommentInput 今天入了一版生肖鸡");
                System.DateTime sent = System.DateTime.Now;
                run.Run("tap UIViewAddDongtaiPanel.OnSendClickHandler");
                // Last is the post just stored, and the server time minus its MinutesAgo has to
                // fall between the moment before the tap and now. This checks that the post is
                // stamped when it is sent.
                Assert.InRange(run.Server.Now.AddMinutes(-run.Server.Data.Posts.Last().MinutesAgo), sent, System.DateTime.Now);
                string screen = run.Run("show");
                Assert.Contains(Label("TipsLabel", "发表成功"), screen);
                Assert.DoesNotContain("UIViewAddDongtaiPanel#1", screen);
                // A pull refresh is needed before the new post shows first in the feed, under the
                // author's name.
                run.Run("drag UIViewDongtaiIndexPanel.ScrollView down");
                screen = run.Run("show");
                Assert.Equal("今天入了一版生肖鸡", Labels(screen, "UIViewItemDongtaiList", "ContentLabel")[0]);
                Assert.Equal(user.Name, Labels(screen, "UIViewItemDongtaiList", "NameLabel")[0]);
            }
        }

        [Fact]
        public void PicturesOpenFullScreenZoomAndClose()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                List<Post> newest = Newest(run.Server.Data.Posts).ToList();
                // Needs a post with at least two pictures, because the second picture (index 1) is
                // the one tapped.
                Post post = newest.First(p => p.Pictures.Count > 1);
                run.Run("tap UIViewItemDongtaiList#" + (newest.IndexOf(post) + 1) + ".ShowTexture[1] OnClickTextureHandler");
                string screen = run.Run("show");
                // The regex takes the line just under each big texture header, so each picture is
                // expected once, in the order of the post's Pictures.
                Assert.Equal(post.Pictures.Select(u => "  texture UITexture \"" + run.Server.BaseUrl + u + "\""),
                    Regex.Matches(screen, "^UIViewItemBigTexture#\\d+\n(.*)", RegexOptions.Multiline).Select(m => m.Groups[1].Value));
                // the pictures are named by their place: the second one is centred, a drag to the right brings the first
                Assert.Contains("scrollview UIScrollView \"1\"", View(screen, "UiViewEnlargeTexturePanel#1"));
                // Dragging right moves to the picture before the centred one, and dragging left
                // moves back to it.
                run.Run("drag UiViewEnlargeTexturePanel.scrollview right");
                Assert.Contains("scrollview UIScrollView \"0\"", View(run.Run("show"), "UiViewEnlargeTexturePanel#1"));
                run.Run("drag UiViewEnlargeTexturePanel.scrollview left");
                Assert.Contains("scrollview UIScrollView \"1\"", View(run.Run("show"), "UiViewEnlargeTexturePanel#1"));

                // A pinch out on the second picture is expected to show it at scale 1.5, and back
                // then closes the whole viewer.
                run.Run("pinch UIViewItemBigTexture#2 out");
                Assert.Contains("UIViewItemBigTexture#2 scale 1.5\n", run.Run("show"));
                run.Run("back");
                Assert.DoesNotContain("UiViewEnlargeTexturePanel", run.Run("show"));

                run.Run("tap UIViewDynamicButton.OnClickDynamicButton");
                run.Run("tap UIViewVelleNoPostBarManager.OnClickBarSquare");
                List<Post> square = Newest(run.Server.Data.Posts.Where(p => p.BarId != 0)).ToList();
                Post barPost = square.First(p => p.Pictures.Count > 0);
                // In the bar square the first picture of the first post with any pictures is
                // tapped, and the viewer then closes on a tap of the picture itself.
                run.Run("tap UIViewItemBarDongtaiList#" + (square.IndexOf(barPost) + 1) + ".ShowTexture[0] OnClikTextureHandler");
                Assert.Contains("texture UITexture \"" + run.Server.BaseUrl + barPost.Pictures[0] + "\"", View(run.Run("show"), "UIViewItemBigTexture#1"));
                run.Run("tap UIViewItemBigTexture#1.OnClickTapClose");
                Assert.DoesNotContain("UiViewEnlargeTexturePanel", run.Run("show"));
            }
        }

        [Fact]
        public void FloatingButtonSwitchesToTheBarsAndTheTabRemembersIt()
        {
            using (AppRun run = new AppRun())
            {
                // After the switch the bar manager shows instead of the feed, and the floating
                // button's title names the other section.
                string screen = OpenBars(run);
                Assert.Contains("UIViewVelleNoPostBarManager#1", screen);
                Assert.DoesNotContain("UIViewDongtaiIndexPanel#1", screen);
                Assert.Contains(Label("title", "动态"), View(screen, "UIViewDynamicButton#1"));

                // Leaving for another tab and coming back is expected to keep the bars showing.
                run.Run("tap UIViewMainTag.OnHangqingClickHandler");
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                Assert.Contains("UIViewGoToBarPanel#1", run.Run("show"));

                run.Run("tap UIViewDynamicButton.OnClickDynamicButton");
                screen = run.Run("show");
                Assert.Contains("UIViewDongtaiIndexPanel#1", screen);
                Assert.Contains(Label("title", "贴吧"), View(screen, "UIViewDynamicButton#1"));
            }
        }

        [Fact]
        public void BarTabsListHotBarsTheSquareAndHotPostsWithTheAd()
        {
            using (AppRun run = new AppRun(data =>
            {
                // Adds 25 posts to the first bar and 10 more bars. This gives the hot bar list
                // more than one page of 10 rows and the square more than 20 bar posts.
                AddPosts(data, 25, data.Bars[0].Id);
                data.Bars.AddRange(Enumerable.Range(0, 10).Select(i => new Bar { Id = 7100 + i, Name = "新开的吧" + i }));
            }))
            {
                string screen = OpenBars(run);
                ServerData data = run.Server.Data;
                // Hot bars are expected by follower count, most first, with equal counts broken by
                // the smaller Id.
                List<string> bars = data.Bars.OrderByDescending(b => b.Followers.Count).ThenBy(b => b.Id).Select(b => b.Name).ToList();
                Assert.Equal(bars.Take(10), Labels(screen, "UIViewItemBarPosts", "NameLabel"));
                run.Run("drag UIViewGoToBarPanel.ScrollView up");
                Assert.Contains(bars[10], Labels(run.Run("show"), "UIViewItemBarPosts", "NameLabel"));
                // a second pull asks again
                run.Run("drag UIViewGoToBarPanel.ScrollView down");
                // The bar added under the lock is followed by every user, so it has the most
                // followers and is expected at the top after the refresh.
                lock (data)
                {
                    data.Bars.Add(new Bar { Id = 7200, Name = "刚开的大吧", Followers = data.Users.Select(u => u.Id).ToList() });
                }
                run.Run("drag UIViewGoToBarPanel.ScrollView down");
                Assert.Equal("刚开的大吧", Labels(run.Run("show"), "UIViewItemBarPosts", "NameLabel")[0]);

                run.Run("tap UIViewVelleNoPostBarManager.OnClickBarSquare");
                screen = run.Run("show");
                List<Post> square = Newest(data.Posts.Where(p => p.BarId != 0)).ToList();
                // The square is expected to list bar posts by Newest, 10 to a page, with each
                // row's source showing the name of the post's bar.
                Assert.Equal(Titles(square.Take(10)), Labels(screen, "UIViewItemBarDongtaiList", "title"));
                Assert.Equal(square.Take(10).Select(p => data.BarById(p.BarId).Name), Labels(screen, "UIViewItemBarDongtaiList", "source"));
                run.Run("tap UIViewItemBarDongtaiList#1.OnClickContentHandler");
                Assert.Contains(Label("ContentLabel", square[0].Title), View(run.Run("show"), "UIViewDongtaiArticle#1"));
                run.Run("tap UIViewDongtaiArticle.OnReturnClickHandler");
                run.Run("tap UIViewItemBarDongtaiList#2.OnClickUserHandler");
                Assert.Contains(Label("NameLabel", data.UserById(square[1].UserId).Name), View(run.Run("show"), "UIViewOtherUserInfo#1"));
                run.Run("back");
                // Two upward drags are needed to reach the 21st post, because the square loads 10
                // rows at a time.
                run.Run("drag UIViewBarSquarePanel.ScrollView up");
                run.Run("drag UIViewBarSquarePanel.ScrollView up");
                Assert.Contains(square[20].Title, Labels(run.Run("show"), "UIViewItemBarDongtaiList", "title"));
                run.Run("drag UIViewBarSquarePanel.ScrollView down");
                Assert.Contains(square[0].Title, Labels(run.Run("show"), "UIViewItemBarDongtaiList", "title"));

                // the feed showed the small ad already: the next one shows after the 5th hot post
                Activity ad = data.Activities.Single(a => a.Slot == "small" && a.SmallType == (int)ESmallAdvType.Dongtai);
                lock (data)
                {
                    // The ad's photo is changed under the lock, so the hot post tab is only
                    // expected to show the new path if it asks for the ad again.
                    ad.BigPhoto = "/img/ad/new_700x200.png";
                }
                run.Run("tap UIViewVelleNoPostBarManager.OnClickHotBarPosts");
                screen = run.Run("show");
                // Hot bar posts are ranked with the same Hottest score as the feed.
                List<string> hot = Titles(Hottest(data, data.Posts.Where(p => p.BarId != 0)));
                Assert.Equal(hot.Take(10), Labels(screen, "UIViewItemBarDongtaiList", "title"));
                Assert.Contains("Texture UITexture \"" + run.Server.BaseUrl + ad.BigPhoto + "\"", View(screen, "UIViewItemSmallAdvTexture#1"));
                run.Run("drag UIViewHotBarPostsPanel.ScrollView up");
                run.Run("drag UIViewHotBarPostsPanel.ScrollView up");
                Assert.Contains(hot[20], Labels(run.Run("show"), "UIViewItemBarDongtaiList", "title"));
                run.Run("drag UIViewHotBarPostsPanel.ScrollView down");
                Assert.Contains(hot[0], Labels(run.Run("show"), "UIViewItemBarDongtaiList", "title"));

                run.Run("tap UIViewItemBarDongtaiList#1.OnClickHandler");
                // Tapping the first hot row is expected to open the home of that post's bar.
                Assert.Contains(Label("barName", data.BarById(Hottest(data, data.Posts.Where(p => p.BarId != 0)).First().BarId).Name), run.Run("show"));
            }
        }

        [Fact]
        public void FollowingABarFlipsItsRowAndCountsTheFollower()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[0];
                run.Login(user);
                string screen = OpenBars(run);
                // When logged in, the bar list first shows the bars the user follows.
                List<Bar> mine = run.Server.Data.Bars.Where(b => b.Followers.Contains(user.Id)).ToList();
                Assert.Equal(mine.Select(b => b.Name), Labels(screen, "UIViewItemBarPosts", "NameLabel"));
                Assert.Contains("NoGuanzhuGo GameObject", View(screen, "UIViewItemBarPosts#1"));

                run.Run("tap UIViewGoToBarPanel.OnClickRecomHotBar");
                Bar bar = run.Server.Data.Bars.First(b => !b.Followers.Contains(user.Id));
                // The recommended list's row for the first bar the user does not follow is found
                // by its name, shifted to a 1-based row number.
                int row = Labels(run.Run("show"), "UIViewItemBarPosts", "NameLabel").IndexOf(bar.Name) + 1;
                int followers = bar.Followers.Count;
                run.Run("tap UIViewItemBarPosts#" + row + ".OnGuanzhuClickHandler");
                Assert.Contains("NoGuanzhuGo GameObject", View(run.Run("show"), "UIViewItemBarPosts#" + row));
                run.Run("tap UIViewItemBarPosts#" + row + ".OnClickHandler");
                // The bar's home is expected to count one follower more than before the tap.
                Assert.Contains("infoLabel UILabel \"关注:" + (followers + 1) + "   帖子:", run.Run("show"));
                // The followers list is read under the lock so the check does not run while the
                // app is changing it.
                lock (run.Server.Data)
                {
                    Assert.Contains(user.Id, bar.Followers);
                }
            }
        }

        [Fact]
        public void BarsAskToLogInToFollowAndForTheFollowedList()
        {
            using (AppRun run = new AppRun())
            {
                OpenBars(run);
                // While logged out, following raises the prompt and the row keeps its follow
                // button.
                run.Run("tap UIViewItemBarPosts#1.OnGuanzhuClickHandler");
                string screen = run.Run("show");
                Assert.Contains(NotLoggedIn, screen);
                Assert.Contains("GuanzhuGo GameObject", View(screen, "UIViewItemBarPosts#1"));
                run.Run("tap UIViewCommonTips.OnCancelClick");

                run.Run("tap UIViewGoToBarPanel.OnClickAttenBarPosts");
                Assert.Contains(NotLoggedIn, run.Run("show"));
                // After these logged-out taps, no bar is expected to list id 0 among its
                // followers.
                Assert.All(run.Server.Data.Bars, b => Assert.DoesNotContain(0, b.Followers));
            }
        }

        [Fact]
        public void BarHomeShowsTheBarAndItsPostsLoadsMoreAndFollowsBehindLogin()
        {
            // The posts go into the bar that ranks first by the same order as the hot bar list, so
            // that bar is row #1 when the bars open.
            using (AppRun run = new AppRun(data => AddPosts(data, 10, data.Bars.OrderByDescending(b => b.Followers.Count).ThenBy(b => b.Id).First().Id)))
            {
                OpenBars(run);
                ServerData data = run.Server.Data;
                Bar bar = data.Bars.OrderByDescending(b => b.Followers.Count).ThenBy(b => b.Id).First();
                run.Run("tap UIViewItemBarPosts#1.OnClickHandler");
                string screen = run.Run("show");
                List<Post> posts = Newest(data.Posts.Where(p => p.BarId == bar.Id)).ToList();
                string home = View(screen, "UIViewBarPostsInfoPanel#1");
                Assert.Contains(Label("barName", bar.Name), home);
                Assert.Contains("barTexture UITexture \"" + run.Server.BaseUrl + bar.Image + "\"", home);
                // The info line is expected to show the follower count and the number of that
                // bar's posts.
                Assert.Contains("infoLabel UILabel \"关注:" + bar.Followers.Count + "   帖子:" + posts.Count + "\"", home);
                Assert.Contains("  guanzhu GameObject", home);
                Assert.Equal(Titles(posts.Take(10)), Labels(screen, "UIViewItemBarDongtaiList", "title"));
                // A single upward drag is expected to show every post of the bar, so the bar has
                // to hold at most two pages of 10 posts.
                run.Run("drag UIViewBarPostsInfoPanel.ScrollView up");
                Assert.Equal(Titles(posts), Labels(run.Run("show"), "UIViewItemBarDongtaiList", "title"));

                run.Run("tap UIViewBarPostsInfoPanel.OnClickGuanzhu");
                Assert.Contains(NotLoggedIn, run.Run("show"));
                run.Run("tap UIViewCommonTips.OnCancelClick");
                run.Run("tap UIViewBarPostsInfoPanel.OnClickPublish");
                Assert.Contains(NotLoggedIn, run.Run("show"));
                // Publishing while logged out raises only the prompt, and no web view opens.
                Assert.DoesNotContain("UIViewUniWebView#1", run.Run("show"));
                run.Run("tap UIViewCommonTips.OnCancelClick");
                run.Run("tap UIViewBarPostsInfoPanel.OnClickReturnHandler");

                // Needs a user who does not follow the bar yet, so the follow tap can be checked
                // to add them.
                User user = data.Users.First(u => !bar.Followers.Contains(u.Id));
                run.Login(user);
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                // The tab reopens on the bars, so the recommended list is chosen before the same
                // bar is opened again.
                run.Run("tap UIViewGoToBarPanel.OnClickRecomHotBar");
                run.Run("tap UIViewItemBarPosts#1.OnClickHandler");
                run.Run("tap UIViewBarPostsInfoPanel.OnClickGuanzhu");
                Assert.Contains("  yiguanzhu GameObject", View(run.Run("show"), "UIViewBarPostsInfoPanel#1"));
                Assert.Contains(user.Id, bar.Followers);
                run.Run("tap UIViewBarPostsInfoPanel.OnClickPublish");
                // Publishing from the bar's home opens the publish page with this bar's id as
                // dzpid.
                Assert.Contains("WebView \"" + run.Server.BaseUrl + "/mobile/publish_dynamic.jsp?dzpid=" + bar.Id + "\"", run.Run("show"));
            }
        }
    }
}
