using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using Xunit;

namespace E.Tests
{
    /// <summary>The tab bar, the splash ad, the system notice and the 行情 home with the screens it opens.</summary>
    public class HomeTest
    {
        /// <summary>The lines of the first open view of that type, up to the next view.</summary>
        static string View(string screen, string view)
        {
            Match m = Regex.Match(screen, "(?m)^" + Regex.Escape(view) + "\n(  .*\n?)*");
            return m.Success ? m.Value : string.Empty;
        }

        [Fact]
        public void TabsOpenTheirSectionAndDisableTheTappedButton()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnSelfOptionClickHandler");
                string screen = run.Run("show");
                Assert.Contains("UIViewSelfOption#1", screen);
                Assert.DoesNotContain("UIViewMarketIndexPanel#1", screen);
                Assert.Contains("  SelfOptionButton UIButton \"disabled\"\n  HangqingButton UIButton\n", screen);

                run.Run("tap UIViewMainTag.OnZixunClickHandler");
                screen = run.Run("show");
                Assert.Contains("UIViewSpecialTopicPanel#1", screen);
                Assert.DoesNotContain("UIViewSelfOption#1", screen);
                Assert.Contains("  ZixunButton UIButton \"disabled\"", screen);

                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                Assert.Contains("UIViewDongtaiIndexPanel#1", run.Run("show"));
                run.Run("tap UIViewDynamicButton.OnClickDynamicButton");
                screen = run.Run("show");
                Assert.Contains("UIViewVelleNoPostBarManager#1", screen);
                Assert.DoesNotContain("UIViewDongtaiIndexPanel#1", screen);
                Assert.Contains("  MessageButton UIButton \"disabled\"", screen);

                run.Run("tap UIViewMainTag.OnMyClickHandler");
                screen = run.Run("show");
                Assert.Contains("UIViewLogin#1", screen);
                Assert.DoesNotContain("UIViewVelleNoPostBarManager#1", screen);
            }
        }

        [Fact]
        public void RememberedLoginStartsOnSelfOptionWithTheUnreadCount()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users.First(u => u.Options.Count > 0 && u.Counters.Likes > 0);
                run.Login(user.Phone, user.Password);
                run.Restart();
                string screen = run.Run("show");

                Assert.Contains("UIViewSelfOption#1", screen);
                Assert.DoesNotContain("UIViewMarketIndexPanel#1", screen);
                Assert.Contains("  SelfOptionButton UIButton \"disabled\"", screen);
                UserCounters c = user.Counters;
                int unread = c.Answers + c.Replies + c.ToMe + c.Comments + c.Likes + c.Dashang + c.NewFans;
                Assert.Contains("  myInfoNumber UIViewMainTagTishi\n    TishiLabel UILabel \"" + unread + "\"", screen);
            }
        }

        [Fact]
        public void SplashAdShowsFromTheSecondStartThenTheNotice()
        {
            using (AppRun run = new AppRun(data =>
            {
                Activity splash = data.Activities.First(a => a.Slot == "splash");
                splash.Seconds = 30;
                splash.SmallType = 5;
                splash.Param = data.Articles[0].Id.ToString();
            }))
            {
                Activity ad = run.Server.Data.Activities.First(a => a.Slot == "splash");
                Assert.DoesNotContain("UIViewStartGuangGaoPanel#1", run.Run("show"));

                run.Restart();
                string splash = View(run.Run("show"), "UIViewStartGuangGaoPanel#1");
                Assert.Contains("StatrGuanggao UITexture \"" + run.Server.BaseUrl + ad.Photo + "\"", splash);
                int left = int.Parse(Regex.Match(splash, "num UILabel \"(\\d+)\"").Groups[1].Value);
                Assert.InRange(left, 1, ad.Seconds);

                run.Run("tap UIViewStartGuangGaoPanel.OnClick");
                Assert.Contains("UIViewInformationArticle#1", run.Run("show"));

                lock (run.Server.Data)
                {
                    run.Server.Data.SystemNotices.Add(new SystemNotice { Id = 2, Title = "交易提醒", Content = "明日休市。", Enabled = true });
                }
                run.Run("tap UIViewStartGuangGaoPanel.OnCloseClickHandler");
                string screen = run.Run("show");
                Assert.DoesNotContain("UIViewStartGuangGaoPanel#1", screen);
                Assert.Contains("title UILabel \"交易提醒\"", View(screen, "UIViewOneButtonMsg#1"));
            }
        }

        [Fact]
        public void SystemNoticeShowsOnceAndCloses()
        {
            using (AppRun run = new AppRun())
            {
                SystemNotice notice = run.Server.Data.SystemNotices.First(n => n.Enabled);
                string dialog = View(run.Run("show"), "UIViewOneButtonMsg#1");
                Assert.Contains("TipsLabel UILabel \"" + notice.Content + "\"", dialog);
                Assert.Contains("title UILabel \"" + notice.Title + "\"", dialog);

                run.Run("tap UIViewOneButtonMsg.OnCancelClickHandler");
                Assert.DoesNotContain("UIViewOneButtonMsg#1", run.Run("show"));
                run.Restart();
                Assert.DoesNotContain("UIViewOneButtonMsg#1", run.Run("show"));
            }
        }
    }
}
