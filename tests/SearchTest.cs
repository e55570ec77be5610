/*
 * Tests the search feature end to end through an AppRun, which takes text commands (tap, type,
 * drag, wait, back, show) and returns the rendered view tree for show. Each test can seed extra
 * server rows through the AppRun constructor, drives the UI, and then compares labels taken from
 * the show text with the same query run directly over run.Server.Data. Search and ForumSearch are
 * the shared entry steps. A search panel must already be open, from market home or the forum,
 * before Search types the keyword, fires the text-change handler and captures the screen.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using Xunit;
using static E.Tests.Show;

namespace E.Tests
{
    public class SearchTest
    {
        /// <summary>
        /// Classify value that marks an article as an announcement; AddArticles writes it and the
        /// home search assertions filter on it.
        /// </summary>
        const int Announcement = 1;

        static string Search(AppRun run, string keyword)
        {
            // The keyword is typed, then the change handler is tapped as a separate command, so
            // the results are computed before show captures the screen.
            run.Run("type UIViewSearchPanel.searchInput " + keyword);
            run.Run("tap UIViewSearchPanel.OnSearchTextChange");
            return run.Run("show");
        }

        static string ForumSearch(AppRun run, string keyword)
        {
            // Opens the forum search from the tab bar (message tab, dynamic button, then the bar
            // manager's search button), after which the ordinary Search steps apply.
            run.Run("tap UIViewMainTag.OnMessageClickHandler");
            run.Run("tap UIViewDynamicButton.OnClickDynamicButton");
            run.Run("tap UIViewVelleNoPostBarManager.OnClickBarSearch");
            return Search(run, keyword);
        }

        /// <summary>
        /// Appends count announcements under the last seeded notice; the seed must hold at least
        /// one notice or Last throws. Ids run from 9000 and MinutesAgo from 50000, so with count 25
        /// the titles are title0 to title24 and ordering by MinutesAgo keeps them in index order.
        /// </summary>
        static void AddArticles(ServerData data, string title, int count)
        {
            for (int i = 0; i < count; i++)
            {
                data.Articles.Add(new Article { Id = 9000 + i, Notice = data.Notices.Last().Id, Classify = Announcement, Title = title + i, Description = string.Empty, MinutesAgo = 50000 + i });
            }
        }

        [Fact]
        public void HomeSearchShowsGoodsUsersAndAnnouncementsAndOpensThem()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMarketIndexPanel.OnSearchClickHandler");
                string screen = Search(run, "小");

                ServerData data = run.Server.Data;
                // Home search shows at most the first four goods by Id, every matching user, and
                // only announcement-class articles ordered by MinutesAgo; each expected list is
                // built from server data the same way.
                Assert.Equal(data.Goods.Where(g => g.Name.Contains("小")).OrderBy(g => g.Id).Take(4).Select(g => g.Name), Labels(screen, "UIViewSearchGoodsItem", "TitleLabel"));
                Assert.Equal(data.Users.Where(u => u.Name.Contains("小")).Select(u => u.Name), Labels(screen, "UIViewSearchUserItem", "userName"));
                Assert.Equal(data.Articles.Where(a => a.Classify == Announcement && a.Title.Contains("小")).OrderBy(a => a.MinutesAgo).Select(a => a.Title),
                    Labels(screen, "UIViewSearchArticleItem", "TitleLabel"));
                // The two leading spaces match the child indentation of show output, so this
                // checks that dongtaiTop is listed as an entry of the panel.
                Assert.Contains("  dongtaiTop Transform", View(screen, "UIViewSearchPanel#1"));

                // Each result row opens its own detail view: goods market, another user's profile,
                // and the information article view.
                run.Run("tap UIViewSearchGoodsItem#1");
                Assert.Contains("UIViewGoodsMarket#1", run.Run("show"));
                run.Run("tap UIViewSearchUserItem#1");
                Assert.Contains("UIViewOtherUserInfo#1", run.Run("show"));
                run.Run("tap UIViewSearchArticleItem#1");
                Assert.Contains(Label("TitleLabel", "最新公告"), View(run.Run("show"), "UIViewInformationArticle#1"));

                // Returning, waiting and reopening must give a reset panel: empty input, no user
                // section, and no goods rows left from the previous keyword.
                run.Run("tap UIViewSearchPanel.OnReturnClickHandler");
                run.Run("wait 2");
                run.Run("tap UIViewMarketIndexPanel.OnSearchClickHandler");
                screen = run.Run("show");
                Assert.Contains("searchInput UIInput \"\"", View(screen, "UIViewSearchPanel#1"));
                Assert.DoesNotContain("moreUser", View(screen, "UIViewSearchPanel#1"));
                Assert.DoesNotContain("UIViewSearchGoodsItem", screen);
            }
        }

        [Fact]
        public void SpacesAreIgnoredAndNoMatchShowsEveryNonePlaceholder()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMarketIndexPanel.OnSearchClickHandler");
                // A keyword with a space still finds the one user whose name holds the two
                // characters side by side; Single fails if the seed has none or several.
                string screen = Search(run, "小 马");
                Assert.Equal(new[] { run.Server.Data.Users.Single(u => u.Name.Contains("小马")).Name }, Labels(screen, "UIViewSearchUserItem", "userName"));
                Assert.Empty(Labels(screen, "UIViewSearchGoodsItem", "TitleLabel"));
                Assert.Contains("noneGoods GameObject", View(screen, "UIViewSearchPanel#1"));

                // A keyword with no match anywhere must show every none placeholder and no more
                // links, result rows or nonebar marker.
                screen = Search(run, "无此藏品");
                string panel = View(screen, "UIViewSearchPanel#1");
                Assert.Contains("noneGoods GameObject", panel);
                Assert.Contains("noneUser GameObject", panel);
                Assert.Contains("noneArticle GameObject", panel);
                Assert.DoesNotContain("moreGoods", panel);
                Assert.DoesNotContain("nonebar", panel);
                Assert.DoesNotContain("UIViewSearchUserItem", screen);
                Assert.DoesNotContain("UIViewSearchArticleItem", screen);
                // An empty keyword must not show the no-user placeholder; the no-match search is
                // then repeated so the next taps act on empty results.
                Assert.DoesNotContain("noneUser", View(Search(run, string.Empty), "UIViewSearchPanel#1"));
                Search(run, "无此藏品");

                // With no goods, tapping the goods header opens no more panel, while the posts
                // header still opens its panel and shows its empty label.
                run.Run("tap UIViewSearchPanel.goodsTop");
                Assert.DoesNotContain("UIViewSearchMoreGoodsPanel", run.Run("show"));
                run.Run("tap UIViewSearchPanel.dongtaiTop");
                screen = run.Run("show");
                Assert.Contains("noneLabel GameObject", View(screen, "UIViewSearchDongtaiPanel#1"));
                Assert.DoesNotContain("UIViewItemDongtaiList", screen);
            }
        }

        [Fact]
        public void MoreGoodsPagesThroughEveryMatch()
        {
            // Seeds 25 goods with Ids 900 to 924, YdClose 10 and Recent 10 plus the index, all
            // named with the prefix the query below selects.
            using (AppRun run = new AppRun(data =>
            {
                for (int i = 0; i < 25; i++)
                {
                    data.Goods.Add(new Goods { Id = 900 + i, DzpId = 1, Name = "测试藏品" + i, Code = "T" + i, YdClose = 10, Recent = 10 + i });
                }
            }))
            {
                run.Run("tap UIViewMarketIndexPanel.OnSearchClickHandler");
                Search(run, "测试藏品");
                run.Run("tap UIViewSearchPanel.goodsTop");
                string more = run.Run("show");
                // This slice runs from the more panel to the end of the output, which can still
                // hold search panel rows after it, so only the first 15 labels are compared.
                more = more.Substring(more.IndexOf("UIViewSearchMoreGoodsPanel#1"));
                List<Goods> goods = run.Server.Data.Goods.Where(g => g.Name.StartsWith("测试藏品")).OrderBy(g => g.Id).ToList();
                Assert.Equal(goods.Take(15).Select(g => g.Name), Labels(more, "UIViewSearchGoodsItem", "TitleLabel").Take(15));
                // For goods[1] the deal label shows Code, the current price shows Recent 11, and
                // the change label is (11 - 10) / 10 * 100 rounded to two places with a percent
                // sign added.
                Assert.Equal(goods[1].Code, Labels(more, "UIViewSearchGoodsItem", "DealpriceLabel")[1]);
                Assert.Equal(goods[1].Recent.ToString(), Labels(more, "UIViewSearchGoodsItem", "CurPriceLabel")[1]);
                Assert.Equal(System.Math.Round((goods[1].Recent - goods[1].YdClose) / goods[1].YdClose * 100, 2) + "%", Labels(more, "UIViewSearchGoodsItem", "UpDownLabel")[1]);

                // One upward drag loads more rows: the slice between the more panel and the search
                // panel must then hold exactly the first 20 matches.
                run.Run("drag UIViewSearchMoreGoodsPanel.ScrollView up");
                more = run.Run("show");
                more = more.Substring(more.IndexOf("UIViewSearchMoreGoodsPanel#1"), more.IndexOf("UIViewSearchPanel#1") - more.IndexOf("UIViewSearchMoreGoodsPanel#1"));
                Assert.Equal(goods.Take(20).Select(g => g.Name), Labels(more, "UIViewSearchGoodsItem", "TitleLabel"));

                // Opening a row and going back keeps the list; a further drag must reach
                // goods[20], and a drag down brings goods[0] back, with Remove cutting off the
                // search panel part of the output.
                run.Run("tap UIViewSearchGoodsItem#3");
                Assert.Contains("UIViewGoodsMarket#1", run.Run("show"));
                run.Run("back");
                run.Run("drag UIViewSearchMoreGoodsPanel.ScrollView up");
                more = run.Run("show");
                Assert.Contains(goods[20].Name, Labels(more.Remove(more.IndexOf("UIViewSearchPanel#1")), "UIViewSearchGoodsItem", "TitleLabel"));
                run.Run("drag UIViewSearchMoreGoodsPanel.ScrollView down");
                more = run.Run("show");
                Assert.Contains(goods[0].Name, Labels(more.Remove(more.IndexOf("UIViewSearchPanel#1")), "UIViewSearchGoodsItem", "TitleLabel"));
            }
        }

        [Fact]
        public void MoreUsersFollowFlipsAfterTheServerAnswers()
        {
            // Adds 21 users with Ids 1901 to 1921 sharing one name character, so the user search
            // has more than one page of matches.
            using (AppRun run = new AppRun(data => data.Users.AddRange(Enumerable.Range(1, 21).Select(i => new User { Id = 1900 + i, Phone = "1390000" + (1900 + i), Name = "邮友" + i, Image = 1 }))))
            {
                // me is the server's own User object, so its Follows list shows server state
                // directly after each tap.
                User me = run.Server.Data.Users[0];
                run.Login(me);
                run.Run("tap UIViewMainTag.OnHangqingClickHandler");
                run.Run("tap UIViewMarketIndexPanel.OnSearchClickHandler");
                Search(run, "邮");
                run.Run("tap UIViewSearchPanel.userTop");
                string screen = run.Run("show");

                List<User> users = run.Server.Data.Users.Where(u => u.Name.Contains("邮")).OrderBy(u => u.Id).ToList();
                // The more users panel lists the first 15 matches in Id order.
                Assert.Equal(users.Take(15).Select(u => u.Name), Labels(screen, "UIViewUserInfoItem", "userName"));
                // n is the 1-based row number of the first listed match that me follows; the seed
                // must contain one, otherwise FindIndex gives -1, n is 0 and users[n - 1] throws.
                int n = users.FindIndex(u => me.Follows.Contains(u.Id)) + 1;
                User followed = users[n - 1];
                string row = View(screen, "UIViewUserInfoItem#" + n);
                Assert.Contains("quxiaoGuanzhu GameObject", row);
                // The row shows the followed user's RegisterDays wrapped in the markup tags
                // asserted here.
                Assert.Contains("[fea001ff]" + followed.RegisterDays + "[717171FF]天", row);

                // Unfollow, then follow: after each tap the row's button swaps and me.Follows
                // loses or regains the id.
                run.Run("tap UIViewUserInfoItem#" + n + ".OnCancelGuanzhuClickHandler");
                Assert.Contains("  guanzhu GameObject", View(run.Run("show"), "UIViewUserInfoItem#" + n));
                Assert.DoesNotContain(followed.Id, me.Follows);
                run.Run("tap UIViewUserInfoItem#" + n + ".OnGuanzhuClickHandler");
                Assert.Contains("quxiaoGuanzhu GameObject", View(run.Run("show"), "UIViewUserInfoItem#" + n));
                Assert.Contains(followed.Id, me.Follows);

                // After opening and leaving a profile, two upward drags reach users[20], the 21st
                // match, and a drag down shows users[0] again.
                run.Run("tap UIViewUserInfoItem#" + n);
                Assert.Contains("UIViewOtherUserInfo#1", run.Run("show"));
                run.Run("tap UIViewOtherUserInfo.OnReturnClickHandler");
                run.Run("drag UIViewSearchUserPanel.ScrollView up");
                run.Run("drag UIViewSearchUserPanel.ScrollView up");
                Assert.Contains(users[20].Name, Labels(run.Run("show"), "UIViewUserInfoItem", "userName"));
                run.Run("drag UIViewSearchUserPanel.ScrollView down");
                Assert.Contains(users[0].Name, Labels(run.Run("show"), "UIViewUserInfoItem", "userName"));
            }
        }

        [Fact]
        public void FollowingWhileLoggedOutAsksToLogIn()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMarketIndexPanel.OnSearchClickHandler");
                // Logged out, the follow tap shows the not-logged-in prompt and keeps the follow
                // button, and no user anywhere gains the target in Follows.
                Search(run, "小马");
                run.Run("tap UIViewSearchPanel.userTop");
                run.Run("tap UIViewUserInfoItem#1.OnGuanzhuClickHandler");
                string screen = run.Run("show");
                Assert.Contains(NotLoggedIn, screen);
                Assert.Contains("  guanzhu GameObject", View(screen, "UIViewUserInfoItem#1"));
                User target = run.Server.Data.Users.Single(u => u.Name.Contains("小马"));
                Assert.DoesNotContain(run.Server.Data.Users, u => u.Follows.Contains(target.Id));
            }
        }

        [Fact]
        public void MoreAnnouncementsFifteenAPageThenTheNext()
        {
            // Adds announcements titled 测试公告0 to 测试公告24; ordered by MinutesAgo they keep index
            // order, so titles[i] ends in i.
            using (AppRun run = new AppRun(data => AddArticles(data, "测试公告", 25)))
            {
                run.Run("tap UIViewMarketIndexPanel.OnSearchClickHandler");
                Search(run, "测试公告");
                run.Run("tap UIViewSearchPanel.articleTop");
                string screen = run.Run("show");
                // The more announcements panel opens with its own heading and the first 15 titles.
                string more = screen.Substring(screen.IndexOf("UIViewMoreArticlePanel#1"));
                Assert.Contains(Label("topName", "更多公告"), more);
                List<string> titles = run.Server.Data.Articles.Where(a => a.Title.StartsWith("测试公告")).OrderBy(a => a.MinutesAgo).Select(a => a.Title).ToList();
                Assert.Equal(titles.Take(15), Labels(more, "UIViewSearchArticleItem", "TitleLabel"));

                // A drag up must reach titles[20]; after dragging back down the more panel shows
                // exactly the first 20 titles.
                run.Run("drag UIViewMoreArticlePanel.ScrollView up");
                Assert.Contains(titles[20], Labels(run.Run("show"), "UIViewSearchArticleItem", "TitleLabel"));
                run.Run("drag UIViewMoreArticlePanel.ScrollView down");
                screen = run.Run("show");
                Assert.Equal(titles.Take(20), Labels(screen.Substring(screen.IndexOf("UIViewMoreArticlePanel#1")), "UIViewSearchArticleItem", "TitleLabel"));

                run.Run("tap UIViewSearchArticleItem#5");
                Assert.Contains("UIViewInformationArticle#1", run.Run("show"));
            }
        }

        [Fact]
        public void PostsEntryListsTheMatchingPosts()
        {
            // Adds 20 posts by the first user, Type 5, titled 旧帖0 to 旧帖19, with MinutesAgo from
            // 90000.
            using (AppRun run = new AppRun(data => data.Posts.AddRange(Enumerable.Range(0, 20).Select(i =>
                new Post { Id = 9100 + i, UserId = data.Users[0].Id, Type = 5, Title = "旧帖" + i, Content = string.Empty, MinutesAgo = 90000 + i }))))
            {
                run.Run("tap UIViewMarketIndexPanel.OnSearchClickHandler");
                Search(run, "福娃");
                run.Run("tap UIViewSearchPanel.dongtaiTop");
                string screen = run.Run("show");

                // Exactly one post matches 福娃 in title or content; its row shows the author's name
                // and either the comment count or the fallback text when there are none, and there
                // is no second row.
                Post post = run.Server.Data.Posts.Single(p => p.Title.Contains("福娃") || p.Content.Contains("福娃"));
                string panel = View(screen, "UIViewSearchDongtaiPanel#1");
                Assert.DoesNotContain("noneLabel", panel);
                string row = View(screen, "UIViewItemDongtaiList#1");
                Assert.Contains(Label("NameLabel", run.Server.Data.UserById(post.UserId).Name), row);
                int comments = run.Server.Data.CommentsOn(post.Type, post.Id).Count;
                Assert.Contains(Label("CommentLabel", comments == 0 ? "评论" : comments.ToString()), row);
                Assert.DoesNotContain("UIViewItemDongtaiList#2", screen);

                run.Run("tap UIViewSearchDongtaiPanel.OnReturnClickHandler");
                // Searching the added posts, a drag up must reveal 旧帖15 and a drag down 旧帖0; each
                // title is read from the row's ContentLabel.
                Search(run, "旧帖");
                run.Run("tap UIViewSearchPanel.dongtaiTop");
                run.Run("drag UIViewSearchDongtaiPanel.ScrollView up");
                Assert.Contains("旧帖15", Labels(run.Run("show"), "UIViewItemDongtaiList", "ContentLabel"));
                run.Run("drag UIViewSearchDongtaiPanel.ScrollView down");
                Assert.Contains("旧帖0", Labels(run.Run("show"), "UIViewItemDongtaiList", "ContentLabel"));
                // For a word with one match and one with none, the number of post rows must equal
                // the matching post count, which may be zero.
                foreach (string word in new[] { "福娃", "无此藏品" })
                {
                    run.Run("tap UIViewSearchDongtaiPanel.OnReturnClickHandler");
                    Search(run, word);
                    run.Run("tap UIViewSearchPanel.dongtaiTop");
                    Assert.Equal(run.Server.Data.Posts.Count(p => p.Title.Contains(word) || p.Content.Contains(word)), Count(run.Run("show"), "UIViewItemDongtaiList"));
                }
            }
        }

        [Fact]
        public void ForumSearchShowsPostsUsersAndBarsWithTheirMoreLists()
        {
            // Adds 25 bars named 测试吧0 to 测试吧24 with Ids from 7100, for paging the more bars list.
            using (AppRun run = new AppRun(data => data.Bars.AddRange(Enumerable.Range(0, 25).Select(i => new Bar { Id = 7100 + i, Name = "测试吧" + i }))))
            {
                User me = run.Server.Data.Users[0];
                run.Login(me);
                // me logs in first, so the bar follow taps below act on me's follow state.
                string screen = ForumSearch(run, "新");

                ServerData data = run.Server.Data;
                Bar bar = data.Bars.Single(b => b.Name.Contains("新"));
                Post post = data.Posts.Single(p => p.BarId != 0 && (p.Title.Contains("新") || p.Content.Contains("新")));
                // Bar rows are read only from the search panel onward, since screens opened
                // earlier can hold bar rows of their own.
                Assert.Equal(new[] { bar.Name }, Labels(screen.Substring(screen.IndexOf("UIViewSearchPanel#1")), "UIViewItemBarPosts", "NameLabel"));
                Assert.Equal(new[] { post.Title }, Labels(screen, "UIViewSearchArticleItem", "TitleLabel"));
                Assert.Equal(data.Users.Where(u => u.Name.Contains("新")).Select(u => u.Name), Labels(screen, "UIViewSearchUserItem", "userName"));
                // Forum search shows bars, posts and users, but no goods rows.
                Assert.DoesNotContain("UIViewSearchGoodsItem", screen);

                run.Run("tap UIViewSearchPanel.OnSearchTiezi");
                screen = run.Run("show");
                Assert.Contains(Label("topName", "更多帖子"), View(screen, "UIViewMoreArticlePanel#1"));
                // With the more posts panel open over the search panel, the single matching post
                // appears twice in the output, and the second row opens the post view with its
                // title as content.
                Assert.Equal(new[] { post.Title, post.Title }, Labels(screen, "UIViewSearchArticleItem", "TitleLabel"));
                run.Run("tap UIViewSearchArticleItem#2");
                Assert.Contains(Label("ContentLabel", post.Title), View(run.Run("show"), "UIViewDongtaiArticle#1"));

                run.Run("tap UIViewSearchPanel.OnSearchBar");
                screen = run.Run("show");
                Assert.Contains("UIViewMoreBarPostsPanel#1", screen);
                // The assertions on bar.Followers tie row #3 to the single matching bar; me
                // follows it at the start, shown by NoGuanzhuGo, which disappears after the
                // unfollow tap and returns after the follow tap as me leaves and rejoins
                // Followers.
                Assert.Contains("NoGuanzhuGo GameObject", View(screen, "UIViewItemBarPosts#3"));
                run.Run("tap UIViewItemBarPosts#3.OnNoGuanzhuClickHandler");
                Assert.DoesNotContain("NoGuanzhuGo", View(run.Run("show"), "UIViewItemBarPosts#3"));
                Assert.DoesNotContain(me.Id, bar.Followers);
                run.Run("tap UIViewItemBarPosts#3.OnGuanzhuClickHandler");
                Assert.Contains("NoGuanzhuGo GameObject", View(run.Run("show"), "UIViewItemBarPosts#3"));
                Assert.Contains(me.Id, bar.Followers);

                // Tapping the row itself opens the bar's info panel.
                run.Run("tap UIViewItemBarPosts#3.OnClickHandler");
                Assert.Contains("UIViewBarPostsInfoPanel#1", run.Run("show"));

                run.Run("tap UIViewBarPostsInfoPanel.OnClickReturnHandler");
                run.Run("tap UIViewMoreBarPostsPanel.OnReturnClickHandler");
                // After returning, a search on the added bars needs two upward drags to reach
                // 测试吧20, and a drag down shows 测试吧0 again; both reads start at the more bars
                // panel.
                Search(run, "测试吧");
                run.Run("tap UIViewSearchPanel.OnSearchBar");
                run.Run("drag UIViewMoreBarPostsPanel.ScrollView up");
                run.Run("drag UIViewMoreBarPostsPanel.ScrollView up");
                screen = run.Run("show");
                Assert.Contains("测试吧20", Labels(screen.Substring(screen.IndexOf("UIViewMoreBarPostsPanel#1")), "UIViewItemBarPosts", "NameLabel"));
                run.Run("drag UIViewMoreBarPostsPanel.ScrollView down");
                screen = run.Run("show");
                Assert.Contains("测试吧0", Labels(screen.Substring(screen.IndexOf("UIViewMoreBarPostsPanel#1")), "UIViewItemBarPosts", "NameLabel"));
            }
        }
    }
}
