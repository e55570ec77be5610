/*
 * Drives a running app through AppRun one text command at a time, and checks the tab bar, splash
 * ad, system notice and market home screens against the server's data. Each test opens an AppRun,
 * may adjust the data through the constructor's callback before the app starts, then alternates
 * tap, drag, back, page and Restart commands with "show", whose text dump is searched with
 * Contains, Matches or regexes. Expected values are computed from run.Server.Data with the
 * filtering and ordering the screen should use, not from fixed literals. Data changed after start
 * is changed under a lock on the data object. RankRows, IssueRows and RowsAfter pull row titles
 * out of a dump so whole lists can be compared in order.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using Xunit;
using static E.Tests.Show;

namespace E.Tests
{
    /// <summary>The tab bar, the splash ad, the system notice and the 行情 home with the screens it opens.</summary>
    public class HomeTest
    {
        [Fact]
        public void TabsOpenTheirSectionAndDisableTheTappedButton()
        {
            // The using block disposes the run even when an assertion throws, so the next test
            // starts its own app.
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnSelfOptionClickHandler");
                string screen = run.Run("show");
                Assert.Contains("UIViewSelfOption#1", screen);
                Assert.DoesNotContain("UIViewMarketIndexPanel#1", screen);
                // Both lines must be adjacent: the tapped SelfOptionButton carries "disabled" and
                // the HangqingButton right after it carries no state, so the previously active tab
                // is enabled again.
                Assert.Contains("  SelfOptionButton UIButton \"disabled\"\n  HangqingButton UIButton\n", screen);

                run.Run("tap UIViewMainTag.OnZixunClickHandler");
                screen = run.Run("show");
                Assert.Contains("UIViewSpecialTopicPanel#1", screen);
                Assert.DoesNotContain("UIViewSelfOption#1", screen);
                Assert.Contains("  ZixunButton UIButton \"disabled\"", screen);

                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                Assert.Contains("UIViewDongtaiIndexPanel#1", run.Run("show"));
                // The message tab first shows UIViewDongtaiIndexPanel. Tapping the dynamic button
                // replaces it with UIViewVelleNoPostBarManager while the message button stays
                // disabled.
                run.Run("tap UIViewDynamicButton.OnClickDynamicButton");
                screen = run.Run("show");
                Assert.Contains("UIViewVelleNoPostBarManager#1", screen);
                Assert.DoesNotContain("UIViewDongtaiIndexPanel#1", screen);
                Assert.Contains("  MessageButton UIButton \"disabled\"", screen);

                // The my tab, tapped with nobody logged in, shows the login view in place of the
                // previous section.
                run.Run("tap UIViewMainTag.OnMyClickHandler");
                screen = run.Run("show");
                Assert.Contains("UIViewLogin#1", screen);
                Assert.DoesNotContain("UIViewVelleNoPostBarManager#1", screen);
            }
        }

        [Fact]
        public void RememberedLoginStartsOnSelfOptionWithTheUnreadCount()
        {
            // The callback runs before the app starts. It gives the Newcomer user one self-option
            // entry, the first Type 0 goods, and makes the first user follow them, so the unread
            // count has something to show.
            using (AppRun run = new AppRun(data =>
            {
                AppRun.Newcomer(data).Options.Add(data.Goods.First(g => g.Type == 0).Id);
                data.Users[0].Follows.Add(AppRun.Newcomer(data).Id);
            }))
            {
                // The user is looked up with the same AppRun.Newcomer call the callback used.
                User user = AppRun.Newcomer(run.Server.Data);
                run.Login(user);
                // Restarting after Login checks that the login is remembered. With it the app
                // starts on the self-option tab, not the market home.
                run.Restart();
                string screen = run.Run("show");

                Assert.Contains("UIViewSelfOption#1", screen);
                Assert.DoesNotContain("UIViewMarketIndexPanel#1", screen);
                Assert.Contains("  SelfOptionButton UIButton \"disabled\"", screen);
                // The expected badge is the number of users whose Follows contain the user,
                // counted at assert time. With the callback's follow that is at least one, e.g.
                // "1" if only the first user follows.
                Assert.Contains("  myInfoNumber UIViewMainTagTishi\n    TishiLabel UILabel \"" + run.Server.Data.Users.Count(u => u.Follows.Contains(user.Id)) + "\"", screen);
            }
        }

        [Fact]
        public void SplashAdShowsFromTheSecondStartThenTheNotice()
        {
            using (AppRun run = new AppRun(data =>
            {
                // The splash activity gets a 30 second countdown, SmallType 5 and the first
                // article's id as Param, so tapping the ad has an article to open.
                Activity splash = data.Activities.First(a => a.Slot == "splash");
                splash.Seconds = 30;
                splash.SmallType = 5;
                splash.Param = data.Articles[0].Id.ToString();
            }))
            {
                Activity ad = run.Server.Data.Activities.First(a => a.Slot == "splash");
                // On the first start no splash ad is shown.
                Assert.DoesNotContain("UIViewStartGuangGaoPanel#1", run.Run("show"));

                run.Restart();
                string splash = View(run.Run("show"), "UIViewStartGuangGaoPanel#1");
                Assert.Contains("StatrGuanggao UITexture \"" + run.Server.BaseUrl + ad.Photo + "\"", splash);
                // The countdown label's number is parsed. It must lie between 1 and ad.Seconds (30
                // here), so the countdown has started and not yet run out.
                int left = int.Parse(Regex.Match(splash, "num UILabel \"(\\d+)\"").Groups[1].Value);
                Assert.InRange(left, 1, ad.Seconds);

                // Tapping the ad body opens the article reader, following the SmallType and Param
                // set in the callback.
                run.Run("tap UIViewStartGuangGaoPanel.OnClick");
                Assert.Contains("UIViewInformationArticle#1", run.Run("show"));

                // A second enabled notice is added only after the app has started. The dialog that
                // follows the splash must therefore show data current when the splash closes.
                lock (run.Server.Data)
                {
                    run.Server.Data.SystemNotices.Add(new SystemNotice { Id = 2, Title = "交易提醒", Content = "明日休市。", Enabled = true });
                }
                run.Run("tap UIViewStartGuangGaoPanel.OnCloseClickHandler");
                string screen = run.Run("show");
                Assert.DoesNotContain("UIViewStartGuangGaoPanel#1", screen);
                // Closing the splash removes it and the notice dialog shows the newly added title.
                Assert.Contains(Label("title", "交易提醒"), View(screen, "UIViewOneButtonMsg#1"));
            }
        }

        [Fact]
        public void SystemNoticeShowsOnceAndCloses()
        {
            using (AppRun run = new AppRun())
            {
                // The expected notice is the first enabled one in the server's list.
                SystemNotice notice = run.Server.Data.SystemNotices.First(n => n.Enabled);
                string dialog = View(run.Run("show"), "UIViewOneButtonMsg#1");
                Assert.Contains(Label("TipsLabel", notice.Content), dialog);
                Assert.Contains(Label("title", notice.Title), dialog);

                run.Run("tap UIViewOneButtonMsg.OnCancelClickHandler");
                Assert.DoesNotContain("UIViewOneButtonMsg#1", run.Run("show"));
                // After cancelling and restarting, the notice does not come back, so the app
                // remembers a notice already seen across starts.
                run.Restart();
                Assert.DoesNotContain("UIViewOneButtonMsg#1", run.Run("show"));
            }
        }
        [Fact]
        public void MarketHomeShowsTheServersPicksAnnouncementsQuestionPostAndQuizzes()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                string screen = run.Run("show");
                string home = View(screen, "UIViewMarketIndexPanel#1");
                // Popular users ordered by Id. The home shows the first three in
                // StampsPopularList[0..2], and the later change check needs at least a fourth.
                User[] popular = data.Users.Where(u => u.Popular).OrderBy(u => u.Id).ToArray();
                for (int i = 0; i < 3; i++)
                {
                    Assert.Contains("StampsPopularList[" + i + "] UICtrlStampsPopular\n    nameLabel UILabel \"" + popular[i].Name + "\"", home);
                }
                // Announcements are the Classify 1 articles, newest first (smallest MinutesAgo).
                // The first three must fill UIViewItemInformationListItem#1 to #3 in that order.
                Article[] notices = data.Articles.Where(a => a.Classify == 1).OrderBy(a => a.MinutesAgo).Take(3).ToArray();
                for (int i = 0; i < 3; i++)
                {
                    Assert.Contains(Label("TitleLabel", notices[i].Title), View(screen, "UIViewItemInformationListItem#" + (i + 1)));
                }
                // The hot question is the newest Hot one. The pattern allows any text before its
                // content in the label, and Regex.Escape keeps characters in the content from
                // acting as pattern syntax.
                Question hot = data.Questions.Where(q => q.Hot).OrderBy(q => q.MinutesAgo).First();
                Assert.Matches("indexHotAnswer IndexHotWiseAnswer\n    content UILabel \".*" + Regex.Escape(hot.Content) + "\"", home);
                // The home's commentary card shows the newest post whose author has Dl above zero.
                Post comment = data.Posts.Where(p => data.UserById(p.UserId).Dl > 0).OrderBy(p => p.MinutesAgo).First();
                Assert.Contains(Label("ContentLabel", comment.Content), View(screen, "UIViewItemVDongtaiList#1"));
                // Every quiz, by Id, gets a card numbered from 1, i.e. quizzes[0] is
                // UIViewItemIndexQuiz#1.
                Quiz[] quizzes = data.Quizzes.OrderBy(q => q.Id).ToArray();
                for (int i = 0; i < quizzes.Length; i++)
                {
                    string card = View(screen, "UIViewItemIndexQuiz#" + (i + 1));
                    Exchange exchange = data.ExchangeById(quizzes[i].DzpId);
                    // The actual value must be a plain number such as "12" or "3.5".
                    Assert.Matches("actual UILabel \"\\d+(\\.\\d+)?\"", card);
                    Assert.Contains(Label("bName", exchange.Name), card);
                    // The prize is checked as the text enclosed by "]" and "[" inside the card.
                    Assert.Contains("]" + quizzes[i].Prize + "[", card);
                    // A quiz with no Long and no Short entries must read 暂无. Otherwise only the
                    // presence of the culate label is checked, not its value.
                    Assert.Contains(quizzes[i].Long.Count + quizzes[i].Short.Count == 0 ? Label("culate", "暂无") : "culate UILabel \"", card);
                }

                run.Run("tap UIViewMarketIndexPanel.OnClickChangeStammpsPopular");
                home = View(run.Run("show"), "UIViewMarketIndexPanel#1");
                // The change button moves the popular list on by three. Before it, slots 0 to 2
                // show popular[0..2]; after it, slot 0 shows popular[3].
                Assert.Contains("StampsPopularList[0] UICtrlStampsPopular\n    nameLabel UILabel \"" + popular[3].Name + "\"", home);
            }
        }

        [Fact]
        public void MarketHomeGuideStaysDismissedRefreshesAndAsksForLogin()
        {
            using (AppRun run = new AppRun())
            {
                // The first-use guide is present on the first start, goes away when cleared, and
                // must stay away after the Restart at the end of the test.
                Assert.Contains("  FirstGuangGaoTrans Transform", run.Run("show"));
                run.Run("tap UIViewMarketIndexPanel.OnClearFirstGuangGao");
                Assert.DoesNotContain("FirstGuangGaoTrans", run.Run("show"));

                Quiz quiz = run.Server.Data.Quizzes.OrderBy(q => q.Id).First();
                // The prize is raised by 100 under the lock. Seeing it on card 1 after the
                // pull-down drag shows that the refresh fetches the quizzes again.
                lock (run.Server.Data)
                {
                    quiz.Prize += 100;
                }
                run.Run("drag UIViewMarketIndexPanel.MainGameobject down");
                Assert.Contains("]" + quiz.Prize + "[", View(run.Run("show"), "UIViewItemIndexQuiz#1"));

                Quiz second = run.Server.Data.Quizzes.OrderBy(q => q.Id).ElementAt(1);
                run.Run("tap UIViewItemIndexQuiz#2.OnClickQuiz");
                // The quiz page URL is built from the quiz's Id and DzpId; e.g. Id 7 with DzpId 3
                // gives /quiz/b7d3.html after the base URL.
                Assert.Contains("WebView \"" + run.Server.BaseUrl + "/quiz/b" + second.Id + "d" + second.DzpId + ".html\"", run.Run("show"));
                // Back closes the web view so the following taps reach the market home.
                run.Run("back");

                run.Run("tap UIViewMarketIndexPanel.OnClickMyNewsButton");
                // The my-news button needs a login; logged out it shows the NotLoggedIn tip.
                Assert.Contains(NotLoggedIn, View(run.Run("show"), "UIViewCommonTips#1"));

                // The quotation button opens the first small ad with SmallType 0, showing its
                // BigPhoto. The hide button then removes that view.
                Activity ad = run.Server.Data.Activities.First(a => a.Slot == "small" && a.SmallType == 0);
                run.Run("tap UIViewMarketIndexPanel.OnQuotationClickHandler");
                Assert.Contains("Texture UITexture \"" + run.Server.BaseUrl + ad.BigPhoto + "\"", View(run.Run("show"), "UIViewItemSmallAdvTexture#1"));
                run.Run("tap UIViewItemSmallAdvTexture.OnClickHideButton");
                Assert.DoesNotContain("UIViewItemSmallAdvTexture#1", run.Run("show"));

                run.Restart();
                Assert.DoesNotContain("FirstGuangGaoTrans", run.Run("show"));
            }
        }
        /// <summary>The goods names of the rank panel's rows, section after section.</summary>
        static string[] RankRows(string screen)
        {
            // Only the text from the rank panel's header on is searched, so rows of views earlier
            // in the dump are not counted. If the panel is absent, IndexOf gives -1 and Substring
            // throws, failing the test.
            string panel = screen.Substring(screen.IndexOf("UIViewRankPanel#1"));
            // A row is a UIViewItemItemDzpName view header followed directly by its GoodsLabel
            // line; the capture is the label text.
            return Regex.Matches(panel, "UIViewItemItemDzpName#\\d+\n  GoodsLabel UILabel \"(.*)\"").Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void RankingsFillEachSectionByExchangeAndPeriod()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                // Only Type 0 goods take part in the rankings.
                Goods[] goods = data.Goods.Where(g => g.Type == 0).ToArray();
                run.Run("tap UIViewMarketIndexPanel.OnRankClickHandler");
                string[] rows = RankRows(run.Run("show"));
                // 35 rows are seven sections of five, one per entry of the signs array below.
                Assert.Equal(35, rows.Length);
                // Row 0 heads the first section, ranked by swing (Top - Bottom) / YdClose. Row 10
                // heads the third, ranked by rise from YdClose. Row 20 heads the fifth, ranked by
                // the same ratio ascending, i.e. the biggest fall first.
                Assert.Equal(goods.OrderByDescending(g => (g.Top - g.Bottom) / g.YdClose).First().Name, rows[0]);
                Assert.Equal(goods.OrderByDescending(g => (g.Recent - g.YdClose) / g.YdClose).First().Name, rows[10]);
                Assert.Equal(goods.OrderBy(g => (g.Recent - g.YdClose) / g.YdClose).First().Name, rows[20]);

                // Choosing the first option of the strike menu labels the fourth section 成交量 and
                // ranks it by DealCount, starting at row 15.
                run.Run("tap UIViewRankPanel.OnStrikeMoreButton");
                run.Run("tap UIViewRankPanel.OnMoreLabel1");
                string screen = run.Run("show");
                Assert.Contains(Label("strikeLabel", "成交量"), screen);
                Assert.Equal(goods.OrderByDescending(g => g.DealCount).First().Name, RankRows(screen)[15]);

                // The change section is set to its second option (一周内) and the top section to its
                // second option (五分钟).
                run.Run("tap UIViewRankPanel.OnChangeMoreButton");
                run.Run("tap UIViewRankPanel.OnMoreLabel2");
                run.Run("tap UIViewRankPanel.OnTopMoreButton");
                run.Run("tap UIViewRankPanel.OnMoreLabel2");
                screen = run.Run("show");
                Assert.Contains(Label("changeLabel", "一周内"), screen);
                // The second section, rows 5 to 9, ranks by DealCountWeek / Stock. The cast makes
                // the division floating point, so with integer counts 3 / 4 gives 0.75, not 0.
                Assert.Equal(goods.OrderByDescending(g => (double)g.DealCountWeek / g.Stock).Take(5).Select(g => g.Name), RankRows(screen).Skip(5).Take(5));
                Assert.Contains(Label("topLabel", "五分钟"), screen);
                // With 五分钟 chosen, the third section ranks by rise over FiveMinPrice instead of
                // YdClose.
                Assert.Equal(goods.OrderByDescending(g => (g.Recent - g.FiveMinPrice) / g.FiveMinPrice).First().Name, RankRows(screen)[10]);

                // One sign per section, in row order. Tapping sign i hides rows 5i to 5i+4, and
                // tapping it again restores the full list. For i = 2 the expected rows are 0 to 9
                // followed by 15 to 34.
                string[] signs = { "swingSign", "changeSign", "fiveMinSign", "strikeSign", "downSign", "fangwenSign", "taolunSign" };
                rows = RankRows(screen);
                for (int i = 0; i < signs.Length; i++)
                {
                    run.Run("tap UIViewRankPanel." + signs[i]);
                    Assert.Equal(rows.Take(5 * i).Concat(rows.Skip(5 * i + 5)), RankRows(run.Run("show")));
                    run.Run("tap UIViewRankPanel." + signs[i]);
                    Assert.Equal(rows, RankRows(run.Run("show")));
                }
                // screen still holds the dump taken before the sign loop. OnChangeStrikeSign must
                // remove the strikeLine shown there.
                Assert.Contains("  strikeLine Transform", screen);
                run.Run("tap UIViewRankPanel.OnChangeStrikeSign");
                Assert.DoesNotContain("  strikeLine Transform", run.Run("show"));

                // The exchange with the lowest Order. Tapping the second rank list button limits
                // every row to goods of that exchange, and the exchange name column disappears
                // from the panel.
                Exchange exchange = data.Exchanges.OrderBy(e => e.Order).First();
                run.Run("tap UIViewItemRankListButton#2");
                screen = run.Run("show");
                string[] names = goods.Where(g => g.DzpId == exchange.Id).Select(g => g.Name).ToArray();
                Assert.All(RankRows(screen), name => Assert.Contains(name, names));
                Assert.DoesNotContain("DzpNameLabel", screen.Substring(screen.IndexOf("UIViewRankPanel#1")));

                // Tapping a row opens the goods market view.
                run.Run("tap UIViewItemItemDzpName#10.OnButtonClickHandler");
                Assert.Contains("UIViewGoodsMarket#1", run.Run("show"));
            }
        }
        /// <summary>
        /// days holds a start and end offset in days from today. The period is running when start
        /// &lt;= 0 &lt;= end; e.g. {-2, 3} is true, {1, 5} (not started) is false. Null means no
        /// such period and gives false.
        /// </summary>
        static bool Within(int[] days)
        {
            return days != null && days[0] <= 0 && days[1] >= 0;
        }

        /// <summary>The new-issue rows shown (name, exchange, price, count), in order.</summary>
        static string[] IssueRows(string screen)
        {
            // Unlike RankRows, the whole dump is searched, so the row names come from whichever
            // list is shown.
            return Regex.Matches(screen, "UIViewItemReadyNewGoods#\\d+\n  NameLabel UILabel \"(.*)\"").Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void NewIssueCalendarCountsTabsAndOpensTheAnnouncement()
        {
            using (AppRun run = new AppRun())
            {
                NewGoods[] all = run.Server.Data.NewGoods.ToArray();
                // Issues are split like the three tabs. ready: subscription starts in the future.
                // ing: subscription runs today. done: SuccessRate above zero and ListedDays set.
                // Each tab label shows its count in brackets.
                NewGoods[] ready = all.Where(n => n.ApplyBuyDays != null && n.ApplyBuyDays[0] > 0).ToArray();
                NewGoods[] ing = all.Where(n => Within(n.ApplyBuyDays)).ToArray();
                NewGoods[] done = all.Where(n => n.SuccessRate > 0 && n.ListedDays != null).ToArray();
                run.Run("tap UIViewMarketIndexPanel.OnNewGoodsClickHandler");
                string screen = run.Run("show");
                Assert.Contains("ReadyOnlyBtn UILabel \"即将申购(" + ready.Length + ")\"", screen);
                Assert.Contains("IngBtn UILabel \"正在申购(" + ing.Length + ")\"", screen);
                Assert.Contains("DoneBtn UILabel \"中签公告(" + done.Length + ")\"", screen);
                // The default tab is 正在申购, listing the running issues in server order.
                Assert.Equal(ing.Select(n => n.Name), IssueRows(screen));
                // The first row's exchange name is followed directly by its TotalNum.
                Assert.Contains("  DzpNameLabel UILabel \"" + run.Server.Data.ExchangeById(ing[0].DzpId).Name + "\"\n  CountLabel UILabel \"" + ing[0].TotalNum + "\"", screen);

                run.Run("tap UIViewBuyNewGoodsPanel.DoneNewGoodsButton");
                screen = run.Run("show");
                Assert.Equal(done.Select(n => n.Name), IssueRows(screen));
                Assert.Contains(Label("Title1Label", "中签率"), screen);
                // In the 中签 tab the count column shows SuccessRate with a percent sign, e.g. 2
                // gives "2%".
                Assert.Contains("CountLabel UILabel \"" + done[0].SuccessRate + "%\"", screen);

                // Tapping an issue row opens its announcement in the article reader, titled 最新公告.
                run.Run("tap UIViewItemReadyNewGoods");
                Assert.Contains(Label("TitleLabel", "最新公告"), View(run.Run("show"), "UIViewInformationArticle#1"));
            }
        }

        [Fact]
        public void CustodyCalendarCountsTabsAndRowsWithoutAnnouncementStay()
        {
            using (AppRun run = new AppRun())
            {
                NewGoods[] all = run.Server.Data.NewGoods.ToArray();
                // The same day-range rules as the new-issue calendar apply, here to
                // AppointmentDays and TrusteeshipDays.
                NewGoods[] readyAppointment = all.Where(n => n.AppointmentDays != null && n.AppointmentDays[0] > 0).ToArray();
                NewGoods[] ingAppointment = all.Where(n => Within(n.AppointmentDays)).ToArray();
                NewGoods[] deposit = all.Where(n => Within(n.TrusteeshipDays)).ToArray();
                run.Run("tap UIViewMarketIndexPanel.OnDepositClickHandler");
                string screen = run.Run("show");
                Assert.Contains("ReadyOnlyBtn UILabel \"即将预约(" + readyAppointment.Length + ")\"", screen);
                Assert.Contains("IngBtn UILabel \"正在预约(" + ingAppointment.Length + ")\"", screen);
                Assert.Contains("DoneBtn UILabel \"正在托管(" + deposit.Length + ")\"", screen);
                // The default tab lists the appointments running today, in server order.
                Assert.Equal(ingAppointment.Select(n => n.Name), IssueRows(screen));

                run.Run("tap UIViewDepositPanel.IngDepositButton");
                screen = run.Run("show");
                Assert.Equal(deposit.Select(n => n.Name), IssueRows(screen));
                // In the custody tab the price column shows PublishPrice and the count column
                // shows Phone.
                Assert.Contains("  PriceLabel UILabel \"" + deposit[0].PublishPrice + "\"", screen);
                Assert.Contains("  CountLabel UILabel \"" + deposit[0].Phone + "\"", screen);

                // First throws unless some upcoming appointment has ArticleId 0. The tab must then
                // show exactly that one row, and tapping it opens no article.
                NewGoods unannounced = readyAppointment.First(n => n.ArticleId == 0);
                run.Run("tap UIViewDepositPanel.ReadyAppointmentButton");
                Assert.Equal(new[] { unannounced.Name }, IssueRows(run.Run("show")));
                run.Run("tap UIViewItemReadyNewGoods");
                Assert.DoesNotContain("UIViewInformationArticle#1", run.Run("show"));
            }
        }
        /// <summary>The titles of the data-collection rows shown after the named panel.</summary>
        static string[] RowsAfter(string screen, string panel)
        {
            // Only rows after the given panel's header are read, so the home's own list items are
            // skipped. A missing panel makes Substring throw.
            return Regex.Matches(screen.Substring(screen.IndexOf(panel)), "UIViewItemDataCollection#\\d+\n  TitleLabel UILabel \"(.*)\"").Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void DataCollectionListsRefreshesAndOpensTheArticle()
        {
            // Fifteen old articles (Ids 4901 to 4915, MinutesAgo 9001 to 9015) are added, so the
            // list is longer than one page of 15.
            using (AppRun run = new AppRun(data => data.DataCollection.AddRange(Enumerable.Range(1, 15).Select(i => new Article { Id = 4900 + i, Title = "旧资料" + i, MinutesAgo = 9000 + i }))))
            {
                ServerData data = run.Server.Data;
                Article[] rows = data.DataCollection.OrderBy(a => a.MinutesAgo).ToArray();
                run.Run("tap UIViewMarketIndexPanel.OnClickDateCollection");
                // The first page is the 15 newest articles; the 16th, rows[15], appears only after
                // dragging up loads more.
                Assert.Equal(rows.Take(15).Select(a => a.Title), RowsAfter(run.Run("show"), "UIViewDataCollectionPanel#1"));
                run.Run("drag UIViewDataCollectionPanel.ScrollView up");
                Assert.Contains(rows[15].Title, RowsAfter(run.Run("show"), "UIViewDataCollectionPanel#1"));

                // Under the lock the newest article gains 1000 views and a new one is added with
                // MinutesAgo -1, newer than any other.
                Article newest = rows[0];
                Article added = new Article { Id = 4999, Title = "新资料", MinutesAgo = -1 };
                lock (data)
                {
                    newest.Views += 1000;
                    data.DataCollection.Add(added);
                }
                run.Run("drag UIViewDataCollectionPanel.ScrollView down");
                string screen = run.Run("show");
                // After the pull-down refresh the new article is listed and the former newest sits
                // in the panel's second item view with its updated view count.
                Assert.Contains(added.Title, RowsAfter(screen, "UIViewDataCollectionPanel#1"));
                Assert.Contains(Label("pageViews", newest.Views), View(screen.Substring(screen.IndexOf("UIViewDataCollectionPanel#1")), "UIViewItemDataCollection#2"));

                run.Run("tap UIViewItemDataCollection#3");
                // Tapping a row opens the article reader titled 数据精选.
                Assert.Contains(Label("TitleLabel", "数据精选"), View(run.Run("show"), "UIViewInformationArticle#1"));
            }
        }

        [Fact]
        public void InvestmentReferenceListsTodayAndOpensTheArticle()
        {
            using (AppRun run = new AppRun(data =>
            {
                // The callback sets the App flag IndexReference, gives the newest reference
                // article MinutesAgo 0 so its time reads as today, and adds 20 older ones (Ids
                // 4951 to 4970).
                data.App.IndexReference = true;
                data.Investment.OrderBy(a => a.MinutesAgo).First().MinutesAgo = 0;
                data.Investment.AddRange(Enumerable.Range(1, 20).Select(i => new Article { Id = 4950 + i, Title = "旧参考" + i, MinutesAgo = 9000 + i }));
            }))
            {
                Article[] articles = run.Server.Data.Investment.OrderBy(a => a.MinutesAgo).ToArray();
                run.Run("tap UIViewMarketIndexPanel.OnClickReferenceButton");
                string screen = run.Run("show");
                // The first page holds the 15 newest articles, and the panel's second item view
                // holds the newest of them.
                Assert.Equal(articles.Take(15).Select(a => a.Title), RowsAfter(screen, "UIViewInvestmentReferencePanel#1"));
                string first = View(screen.Substring(screen.IndexOf("UIViewInvestmentReferencePanel#1")), "UIViewItemDataCollection#2");
                // Its time label is 今天 plus the server clock's time of day in TimeSpan form, e.g.
                // "今天 09:30:00".
                Assert.Contains(Label("TimeLabel", "今天 " + run.Server.Now.TimeOfDay), first);
                // The comment count is read with type 1 and the article's id.
                Assert.Contains(Label("CommentLabel", run.Server.Data.CommentsOn(1, articles[0].Id).Count), first);
                Assert.Contains(Label("pageViews", articles[0].Views), first);
                Assert.Contains(Label("bName", articles[0].Source), first);
                Assert.Contains("image UITexture \"" + run.Server.BaseUrl + articles[0].Image + "\"", first);

                run.Run("tap UIViewItemDataCollection#2");
                screen = run.Run("show");
                Assert.Contains(Label("TitleLabel", "投资干货"), View(screen, "UIViewInformationArticle#1"));
                // No tip appears, so opening a reference article needs no login.
                Assert.DoesNotContain("UIViewCommonTips", screen);
                run.Run("back");
                run.Run("drag UIViewInvestmentReferencePanel.ScrollView up");
                // articles[20] shows only once dragging up has loaded beyond the first page.
                Assert.Contains(articles[20].Title, RowsAfter(run.Run("show"), "UIViewInvestmentReferencePanel#1"));
            }
        }

        [Fact]
        public void MarketCommentaryPostsLikeAndUnlikeWithTheServersCount()
        {
            // Twenty old Type 2 posts (Ids 5901 to 5920) by the first user with Dl above zero are
            // added, so the list runs past one page of 20.
            using (AppRun run = new AppRun(data => data.Posts.AddRange(Enumerable.Range(1, 20).Select(i => new Post { Id = 5900 + i, UserId = data.Users.First(u => u.Dl > 0).Id, Type = 2, Title = "旧点评" + i, Content = "旧点评" + i, MinutesAgo = 9000 + i }))))
            {
                ServerData data = run.Server.Data;
                Post[] posts = data.Posts.Where(p => data.UserById(p.UserId).Dl > 0).OrderBy(p => p.MinutesAgo).ToArray();
                Post post = posts.First(p => p.Type == 5);
                // The post is the newest of Type 5. Its list view number is its array index plus
                // 2, e.g. index 0 is UIViewItemVDongtaiList#2.
                int row = Array.IndexOf(posts, post) + 2;
                run.Run("tap UIViewMarketIndexPanel.OnClickAnalysisMore");
                string screen = run.Run("show");
                string[] shown = Regex.Matches(screen.Substring(screen.IndexOf("UIViewMarketAnalysisPanel#1")), "  ContentLabel UILabel \"(.*)\"").Select(m => m.Groups[1].Value).ToArray();
                Assert.Equal(posts.Take(20).Select(p => p.Content), shown);

                run.Run("tap UIViewItemVDongtaiList#" + row + ".OnLikeClickHandler");
                Assert.Contains(NotLoggedIn, View(run.Run("show"), "UIViewCommonTips#1"));
                // A like tapped while logged out shows the NotLoggedIn tip and leaves the server's
                // count at post.Likes.
                Assert.Equal(post.Likes, data.LikeCount(post.Type, post.Id));

                // A user who has not liked the post is chosen, so one like adds exactly one. After
                // Login, navigation starts again from the market tab.
                User user = data.Users.First(u => !post.LikedBy.Contains(u.Id));
                run.Login(user);
                run.Run("tap UIViewMainTag.OnHangqingClickHandler");
                run.Run("tap UIViewMarketIndexPanel.OnClickAnalysisMore");
                run.Run("tap UIViewItemVDongtaiList#" + row + ".OnClickDongtai");
                Assert.Contains(Label("likeNumLabel", post.Likes), run.Run("show"));
                run.Run("tap UIViewDongtaiArticle.OnLikeClickHandler");
                // Liking shows Likes + 1 followed by the unlike button; unliking shows Likes again
                // followed by the like button. E.g. 7 becomes 8, then 7.
                Assert.Contains(Label("likeNumLabel", post.Likes + 1) + "\n  unlikebutton2", run.Run("show"));
                run.Run("tap UIViewDongtaiArticle.OnUnLikeClickHandler");
                Assert.Contains(Label("likeNumLabel", post.Likes) + "\n  likebutton2", run.Run("show"));

                run.Run("tap UIViewDongtaiArticle.OnReturnClickHandler");
                run.Run("tap UIViewItemVDongtaiList#" + row + ".OnCommentClickHandler");
                // The comment button opens comm_a.html with the post's id and type. The page
                // command sends a comment, and reopening the list must show the server's new
                // comment count.
                Assert.Contains("WebView \"" + run.Server.BaseUrl + "/comm_a.html?orderid=" + post.Id + "&type=" + post.Type + "\"", run.Run("show"));
                run.Run("page sendcomment comment=看好福娃");
                run.Run("tap UIViewMarketAnalysisPanel.OnRerutnHandler");
                run.Run("tap UIViewMarketIndexPanel.OnClickAnalysisMore");
                Assert.Contains(Label("Commentlabel", run.Server.Data.CommentsOn(post.Type, post.Id).Count), View(run.Run("show"), "UIViewItemVDongtaiList#" + row));

                run.Run("tap UIViewItemVDongtaiList#" + row + ".OnShareClickHandler");
                // Sharing passes the post's content and title to the share sheet.
                Assert.Contains("ShareSheet content=\"" + post.Content + "\"", run.Run("show"));
                Assert.Contains("title=\"" + post.Title + "\"", run.Run("show"));

                run.Run("tap UIViewItemVDongtaiList#" + row + ".OnClickUserHandler");
                Assert.Contains("UIViewOtherUserInfo#1", run.Run("show"));

                run.Run("tap UIViewOtherUserInfo.OnReturnClickHandler");
                // Dragging up loads posts[20], the first post past the first page.
                run.Run("drag UIViewMarketAnalysisPanel.ScrollView up");
                screen = run.Run("show");
                Assert.Contains(Label("ContentLabel", posts[20].Content), screen.Substring(screen.IndexOf("UIViewMarketAnalysisPanel#1")));
                // A post newer than all others (MinutesAgo -1) is added under the lock; the
                // pull-down drag must bring it into the panel.
                Post added = new Post { Id = 5999, UserId = post.UserId, Type = 2, Title = "新点评", Content = "新点评", MinutesAgo = -1 };
                lock (data)
                {
                    data.Posts.Add(added);
                }
                run.Run("drag UIViewMarketAnalysisPanel.ScrollView down");
                screen = run.Run("show");
                Assert.Contains(Label("ContentLabel", added.Content), screen.Substring(screen.IndexOf("UIViewMarketAnalysisPanel#1")));
            }
        }
        [Fact]
        public void BannersAndSmallAdsOpenTheirTargetByType()
        {
            using (AppRun run = new AppRun(data =>
            {
                // The first SmallType 0 small ad is changed to Type 4 with the id of the first
                // Type 2 post as Param.
                Activity ad = data.Activities.First(a => a.Slot == "small" && a.SmallType == 0);
                ad.Type = 4;
                ad.Param = data.Posts.First(p => p.Type == 2).Id.ToString();
            }))
            {
                // Banners running today are those with BeginDays <= 0 <= EndDays, ordered by Id.
                // The first of Type 2 is found and turned into its view number by adding 1.
                Activity[] banners = run.Server.Data.Activities.Where(a => a.Slot == "banner" && a.BeginDays <= 0 && a.EndDays >= 0).OrderBy(a => a.Id).ToArray();
                int article = Array.FindIndex(banners, a => a.Type == 2) + 1;
                run.Run("tap UIViewItemAdvertisementTexture#" + article);
                Assert.Contains(Label("TitleLabel", "最新公告"), View(run.Run("show"), "UIViewInformationArticle#1"));
                run.Run("tap UIViewInformationArticle.OnReturnClickHandler");

                // The quotation button shows the small ad changed in the callback; tapping it
                // opens the post it names.
                run.Run("tap UIViewMarketIndexPanel.OnQuotationClickHandler");
                run.Run("tap UIViewItemSmallAdvTexture");
                // a V article's reader is titled by its open type (VData.UpdateArticle): a V post reads 大盘分析
                Assert.Contains(Label("TitleLabel", "大盘分析"), View(run.Run("show"), "UIViewInformationArticle#1"));
            }
        }

        [Fact]
        public void RedCoinActivitiesCountDownAndTheirMenuNeedsLogin()
        {
            using (AppRun run = new AppRun())
            {
                AreaActivity[] list = run.Server.Data.Area.List.ToArray();
                // The first running activity (EndDays not negative) and the first ended one are
                // located; adding 1 turns their indexes into view numbers.
                int running = Array.FindIndex(list, a => a.EndDays >= 0) + 1;
                int ended = Array.FindIndex(list, a => a.EndDays < 0) + 1;
                run.Run("tap UIViewMarketIndexPanel.OnClickHongBiActivity");
                string screen = run.Run("show");
                // A running activity shows timetip with its EndDays. An ended one shows
                // deadlinetip with 0 days, not a negative count.
                Assert.Contains("  timetip GameObject\n  days UILabel \"" + list[running - 1].EndDays + "\"", View(screen, "UIViewItemActivityZone#" + running));
                Assert.Contains("  deadlinetip GameObject\n  days UILabel \"0\"", View(screen, "UIViewItemActivityZone#" + ended));

                // Tapping an ended activity only shows the 该活动已结束 tip; a running one opens its
                // Link in a web view.
                run.Run("tap UIViewItemActivityZone#" + ended);
                Assert.Contains(Label("TipsLabel", "该活动已结束"), View(run.Run("show"), "UIViewCommonTips#1"));
                run.Run("tap UIViewItemActivityZone#" + running);
                Assert.Contains("WebView \"" + run.Server.BaseUrl + list[running - 1].Link + "\"", run.Run("show"));
                run.Run("back");

                // marketstate appears only after OnClickMarket. Choosing the exchange market hides
                // it again and, logged out, shows the NotLoggedIn tip.
                Assert.DoesNotContain("marketstate", run.Run("show"));
                run.Run("tap UIViewDallanorActivity.OnClickMarket");
                Assert.Contains("  marketstate GameObject", run.Run("show"));
                run.Run("tap UIViewDallanorActivity.OnClickExchangeMarket");
                screen = run.Run("show");
                Assert.DoesNotContain("marketstate", screen);
                Assert.Contains(NotLoggedIn, View(screen, "UIViewCommonTips#1"));

                // After logging in the first user and navigating back, the detail button opens
                // UIViewMyDetailPanel and the rule button opens the red coin rule page.
                User user = run.Server.Data.Users.First();
                run.Login(user);
                run.Run("tap UIViewMainTag.OnHangqingClickHandler");
                run.Run("tap UIViewMarketIndexPanel.OnClickHongBiActivity");
                run.Run("tap UIViewDallanorActivity.OnClickHongbiDetail");
                Assert.Contains("UIViewMyDetailPanel#1", run.Run("show"));
                run.Run("tap UIViewDallanorActivity.OnClickHongbiRule");
                Assert.Contains("WebView \"" + run.Server.BaseUrl + "/mobile/red_coin_rule.jsp\"", run.Run("show"));
            }
        }
    }
}
