/*
 * Checks the first screen shown with no commands: the tab bar, the market home filled from server
 * data, and the update prompt only when the server's app record is changed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using Xunit;

namespace E.Tests
{
    public class StartTest
    {
        [Fact]
        public void StartShowsTabBarAndMarketHomeFromServer()
        {
            using (AppRun run = new AppRun())
            {
                string screen = run.Run("show");

                Assert.Contains("UIViewMainTag#1\n  SelfOptionButton UIButton\n  HangqingButton UIButton", screen);
                Assert.Contains("UIViewMarketIndexPanel#1", screen);

                // The banner is the first banner-slot activity active now (BeginDays at most 0,
                // EndDays at least 0); its texture URL is BaseUrl joined to BigPhoto.
                Activity banner = run.Server.Data.Activities.First(a => a.Slot == "banner" && a.BeginDays <= 0 && a.EndDays >= 0);
                Assert.Contains("Texture UITexture \"" + run.Server.BaseUrl + banner.BigPhoto + "\"", screen);

                // Captures the goods name, exchange name and price of the first exchange row;
                // screen is the failure message, and Single needs the captured name to be unique.
                Match row = Regex.Match(screen, "UIViewItemItemDzpName#1\n  GoodsLabel UILabel \"(.*)\"\n  DzpNameLabel UILabel \"(.*)\"\n  CurPriceLabel UILabel \"(.*)\"");
                Assert.True(row.Success, screen);
                Goods goods = run.Server.Data.Goods.Single(g => g.Name == row.Groups[1].Value);
                Assert.Equal(run.Server.Data.ExchangeById(goods.DzpId).Name, row.Groups[2].Value);
                Assert.Equal(goods.Recent.ToString(), row.Groups[3].Value);
                Assert.DoesNotContain("UIViewUpdateAppTips", screen);
            }
        }

        [Fact]
        public void StartOfAnOlderVersionOffersTheUpdate()
        {
            using (AppRun run = new AppRun(data =>
            {
                // Seeds a different app version with update text and a download path; the prompt
                // must show that text in quotes.
                data.App.Version = "1.1.0";
                data.App.UpdateText = "新版本: 行情刷新更快";
                data.App.DownloadPath = "/download/e.apk";
            }))
            {
                string screen = run.Run("show");

                Assert.Contains("UIViewUpdateAppTips#1", screen);
                Assert.Contains("\"新版本: 行情刷新更快\"", screen);
            }
        }
    }
}
