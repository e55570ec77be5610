/*
 * Covers messages from the embedded web page, the comment page, the avatar preview, the chart
 * cross-hair and links inside posts, each on a fresh AppRun. "page ..." commands stand for
 * messages the web page sends. "press"/"release", "pinch" and "link" drive gestures. Regexes over
 * the "show" dump find row numbers and values, which are then checked against server data.
 */
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using Xunit;
using static E.Tests.Show;

namespace E.Tests
{
    public class DeviceTest
    {
        [Fact]
        public void WebPageFromMarketHomeTakesItsPageMessages()
        {
            using (AppRun run = new AppRun())
            {
                // A banner live today (BeginDays 0 or less, EndDays 0 or more) of type 3, which
                // opens a web page.
                Activity banner = run.Server.Data.Activities.First(a => a.Slot == "banner" && a.Type == 3 && a.BeginDays <= 0 && a.EndDays >= 0);
                string home = run.Run("show");
                // Finds which carousel slot shows this banner's photo; group 1 is the slot number.
                string item = Regex.Match(home, "UIViewItemAdvertisementTexture#(\\d+)\n  Texture UITexture \"" + Regex.Escape(run.Server.BaseUrl + banner.BigPhoto) + "\"").Groups[1].Value;

                run.Run("tap UIViewItemAdvertisementTexture#" + item);
                // The page loaded is the base URL plus the banner's Param.
                string webView = "WebView \"" + run.Server.BaseUrl + banner.Param + "\"";
                Assert.Contains(webView, run.Run("show"));

                run.Run("page title name=" + banner.Title);
                Assert.Contains(Label("TitleLabel", banner.Title), run.Run("show"));

                // A tip message covers the web view until the tip is dismissed.
                run.Run("page tips tip=报名成功");
                string screen = run.Run("show");
                Assert.Contains(Label("TipsLabel", "报名成功"), screen);
                Assert.DoesNotContain(webView, screen);
                run.Run("tap UIViewCommonTips.OnSureClick");
                Assert.Contains(webView, run.Run("show"));

                // A tips message without a tip text shows 未知错误.
                run.Run("page tips");
                Assert.Contains(Label("TipsLabel", "未知错误"), run.Run("show"));
                run.Run("tap UIViewCommonTips.OnSureClick");
                run.Run("page loginTips");
                screen = run.Run("show");
                Assert.Contains(NotLoggedIn, screen);
                Assert.DoesNotContain(webView, screen);
                run.Run("tap UIViewCommonTips.OnCancelClick");
                Assert.Contains(webView, run.Run("show"));

                run.Run("page share title=" + banner.Title + " content=快来报名 image=img.example/s.png url=e.example/hw");
                Assert.Contains("ShareSheet content=\"快来报名\" image=\"http://img.example/s.png\" title=\"" + banner.Title + "\" type=\"2\" url=\"http://e.example/hw\"", run.Run("show"));

                // Both the return message and the back command close the web view.
                run.Run("page return");
                Assert.DoesNotContain("UIViewUniWebView", run.Run("show"));
                run.Run("tap UIViewItemAdvertisementTexture#" + item);
                run.Run("back");
                Assert.DoesNotContain("UIViewUniWebView", run.Run("show"));
            }
        }

        [Fact]
        public void CommentFromTheCommentPageIsStoredAgainstThePost()
        {
            // Comments are cleared first, so the new comment is the only one after stored.
            using (AppRun run = new AppRun(data => data.Comments.Clear()))
            {
                int stored = run.Server.Data.Comments.Count;
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                run.Run("tap UIViewItemDongtaiList#1.OnCommentClickHandler");
                // Logged out, the message brings up the login prompt and stores nothing.
                run.Run("page sendcomment comment=好文");
                Assert.Contains(NotLoggedIn, run.Run("show"));
                Assert.Equal(stored, run.Server.Data.Comments.Count);
                run.Run("tap UIViewCommonTips.OnCancelClick");

                User user = run.Server.Data.Users.First();
                run.Login(user);
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                string name = Text(run.Run("show"), "UIViewItemDongtaiList#1", "NameLabel");

                run.Run("tap UIViewItemDongtaiList#1.OnCommentClickHandler");
                // The comment page URL carries the post id and type, which must match the post and
                // its author's name.
                Match page = Regex.Match(run.Run("show"), "WebView \".*/comm_a.html\\?orderid=(\\d+)&type=(\\d+)\"");
                Post post = run.Server.Data.Posts.Single(p => p.Id == int.Parse(page.Groups[1].Value));
                Assert.Equal(post.Type, int.Parse(page.Groups[2].Value));
                Assert.Equal(run.Server.Data.UserById(post.UserId).Name, name);

                // An empty comment is refused with a tip, and nothing is stored.
                run.Run("page sendcomment comment=");
                Assert.Contains(Label("TipsLabel", "内容不能为空"), run.Run("show"));
                run.Run("tap UIViewCommonTips.OnSureClick");
                Assert.Equal(stored, run.Server.Data.Comments.Count);

                // The stored time, rebuilt from MinutesAgo, must fall between sending and the
                // check.
                System.DateTime sent = System.DateTime.Now;
                run.Run("page sendcomment comment=庚申猴 值得关注");
                Assert.DoesNotContain("UIViewUniWebView", run.Run("show"));
                Comment comment = Assert.Single(run.Server.Data.Comments.Skip(stored));
                Assert.Equal(new object[] { post.Type, post.Id, user.Id, "庚申猴 值得关注" }, new object[] { comment.Type, comment.ContentId, comment.UserId, comment.Content });
                Assert.InRange(run.Server.Now.AddMinutes(-comment.MinutesAgo), sent, System.DateTime.Now);
            }
        }

        [Fact]
        public void AvatarOnAnotherUsersPageOpensThePreviewThatZoomsAndCloses()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                // Lazy repetition of indented lines keeps the match inside one row until its
                // avatar texture.
                Match row = Regex.Match(run.Run("show"), "UIViewItemDongtaiList#(\\d+)\n(  .*\n)*?  ImageTexture UITexture \"(.*)\"");
                // Empty avatars are excluded so only a user with a real picture can match the URL.
                User author = run.Server.Data.Users.Single(u => u.Avatar != "" && run.Server.BaseUrl + u.Avatar == row.Groups[3].Value);

                run.Run("tap UIViewItemDongtaiList#" + row.Groups[1].Value + ".OnClickUserHandler");
                run.Run("tap UIViewOtherUserInfo.ImageTexture");
                string picture = "  Texture UITexture \"" + run.Server.BaseUrl + author.Avatar + "\"";
                Assert.Contains(picture + "\n", View(run.Run("show"), "UIViewPicPreview#1"));

                run.Run("pinch UIViewPicPreview.Texture out");
                // After a pinch out, the printed scale must exceed 1. It is parsed with the
                // invariant culture so "1.5" reads the same everywhere.
                Match zoomed = Regex.Match(View(run.Run("show"), "UIViewPicPreview#1"), Regex.Escape(picture) + " scale (.*)\n");
                Assert.True(float.Parse(zoomed.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) > 1f);

                run.Run("tap UIViewPicPreview.Bg");
                Assert.DoesNotContain("UIViewPicPreview", run.Run("show"));
            }
        }

        [Fact]
        public void LongPressOnTheMinuteChartShowsTheCrossHairUntilReleased()
        {
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewItemItemDzpName#1.OnButtonClickHandler");
                string name = Text(run.Run("show"), "UIViewGoodsMarket#1", "NameLabel");
                Goods goods = run.Server.Data.Goods.Single(g => g.Name == name);
                // A press outside the chart shows no cross-hair.
                run.Run("press UIViewGoodsMarket");
                Assert.DoesNotContain("GraphDataGo", run.Run("show"));
                run.Run("release");

                run.Run("press UIViewGoodsMarket.MinDealGraph");
                Assert.Matches("  GraphDataGo GameObject\n  TimeLabel UILabel \"\\d+:\\d+\"\n  GraphPriceLabel UILabel \"" + goods.Open + "\"", run.Run("show"));
                // The percent is (Open − YdClose) / YdClose × 100 rounded to 2 places. Open 10.5
                // over 10 gives 5, shown as "5%".
                Assert.Equal(System.Math.Round((goods.Open - goods.YdClose) / goods.YdClose * 100, 2) + "%", Text(run.Run("show"), "UIViewGoodsMarket#1", "GraphTopDownLabel"));

                run.Run("release");
                string released = run.Run("show");
                Assert.DoesNotContain("GraphDataGo", released);
                Assert.DoesNotContain("GraphPriceLabel", released);
                run.Run("tap UIViewGoodsMarket.OnFiveMinDataClickHandler");
                run.Run("press UIViewGoodsMarket.FiveMinGraph");
                // On the five-minute chart the first time reads 9:30, while the daily chart shows
                // eight-digit dates.
                Assert.Contains("    GraphTimeLabel UILabel \"9:30\"", run.Run("show"));
                run.Run("release");
                Assert.DoesNotContain("GraphTimeLabel", run.Run("show"));
                run.Run("tap UIViewGoodsMarket.OnDailyDataClickHandler");
                run.Run("press UIViewGoodsMarket.KDealGraph");
                Assert.Matches("    GraphTimeLabel UILabel \"\\d{8}\"", run.Run("show"));
                run.Run("release");
                Assert.DoesNotContain("GraphTimeLabel", run.Run("show"));
            }
        }

        [Fact]
        public void TextLinkInAPostOpensTheMentionedUserAndTheLinkBoxTheGoods()
        {
            using (AppRun run = new AppRun())
            {
                // A post whose title mentions a user with [url=id] and whose link type 4 points to
                // goods.
                Post post = run.Server.Data.Posts.First(p => p.Title.Contains("[url=") && p.LinkType == 4);
                User mentioned = run.Server.Data.UserById(int.Parse(Regex.Match(post.Title, "\\[url=(\\d+)\\]").Groups[1].Value));
                Goods goods = run.Server.Data.GoodsById(post.LinkId);
                run.Run("tap UIViewMainTag.OnMessageClickHandler");
                // The row is found by the goods name in its link label.
                string row = "UIViewItemDongtaiList#" + Regex.Match(run.Run("show"), "UIViewItemDongtaiList#(\\d+)\n(  .*\n)*?  linkName UILabel \"" + goods.Name + "\"").Groups[1].Value;

                // The link in the content label opens the mentioned user's page; the link box
                // opens the goods market page.
                run.Run("link " + row + ".ContentLabel 1 OnOpenContentUrlUser");
                Assert.Equal(mentioned.Name, Text(run.Run("show"), "UIViewOtherUserInfo#1", "NameLabel"));

                run.Run("tap " + row + ".OnOpenMainUrlUser");
                Assert.Equal(goods.Name, Text(run.Run("show"), "UIViewGoodsMarket#1", "NameLabel"));
            }
        }
    }
}
