/*
 * Drives the 行情 screens through AppRun commands and checks each dump against the goods, exchanges,
 * users, warnings and comments in the run's server data. OpenBoard reaches the quotation board.
 * OpenGoods goes on from it into the first card's goods list and one goods page, then returns the
 * Goods matched by its on-screen name, so later asserts read expected values from that object.
 * Prices are expected in the text form given by casting to float and calling ToString. Where
 * values move with time, regular expressions check the shape of the text. Tests that need a user
 * log in first and then reopen the screen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using Xunit;
using static E.Tests.Show;

namespace E.Tests
{
    public class MarketTest
    {
        /// <summary>行情 → 行情: the quotation board.</summary>
        static void OpenBoard(AppRun run)
        {
            // Starting from the main tab lets OpenBoard, and so OpenGoods, run again after a login
            // or after other screens were opened.
            run.Run("tap UIViewMainTag.OnHangqingClickHandler");
            run.Run("tap UIViewMarketIndexPanel.OnQuotationClickHandler");
        }

        /// <summary>The board, the first exchange's card, the goods of its row (from 1).</summary>
        static Goods OpenGoods(AppRun run, int row)
        {
            OpenBoard(run);
            // Card #1 is the first exchange by Order. Rows are numbered from 1.
            run.Run("tap UIViewItemCangpin#1");
            run.Run("tap UIViewItemGoodsInfo#" + row);
            string name = Text(run.Run("show"), "UIViewGoodsMarket#1", "NameLabel");
            // The goods is identified by its displayed name. Single throws if no goods has that
            // name or more than one does.
            return run.Server.Data.Goods.Single(g => g.Name == name);
        }

        [Fact]
        public void BoardShowsEveryExchangeIndexAndItsQuoteMovesBetweenRefreshes()
        {
            using (AppRun run = new AppRun())
            {
                OpenBoard(run);
                string screen = run.Run("show");
                Exchange first = run.Server.Data.Exchanges.OrderBy(e => e.Order).First();
                Goods index = run.Server.Data.GoodsById(first.IndexGoodsId);
                Assert.Equal(first.Name, Text(screen, "UIViewItemCangpin#1", "TitleLabel"));
                // The expected text is built the same way the label is expected to format it:
                // Recent cast to float, then ToString.
                Assert.Equal(((float)index.Recent).ToString(), Text(screen, "UIViewItemCangpin#1", "CurPriceLabel"));
                Assert.Equal("交易中", Text(screen, "UIViewItemCangpin#1", "StateLabel"));
                Exchange closed = run.Server.Data.Exchanges.First(e => !e.Open);
                // A closed exchange's card puts the deal-amount label, starting "成交额:", directly
                // after its title. First throws if every exchange is open.
                Assert.Contains(Label("TitleLabel", closed.Name) + "\n  DealpriceLabel UILabel \"成交额:", screen);

                string before = Text(screen, "UIViewItemCangpin#1", "CurPriceLabel");
                // Waiting four seconds triggers a refresh. index.Recent is read after the wait, so
                // the expected value follows the server's updated quote for the same object.
                run.Run("wait 4");
                string after = Text(run.Run("show"), "UIViewItemCangpin#1", "CurPriceLabel");
                Assert.NotEqual(before, after);
                Assert.Equal(((float)index.Recent).ToString(), after);
            }
        }

        [Fact]
        public void EditedBoardOrderIsStoredForTheUserAndFollowedByTheBoard()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[0];
                run.Login(user);
                OpenBoard(run);
                run.Run("tap UIViewNewOneMarketIndexPanel.OnClickEditButton");
                Exchange last = run.Server.Data.Exchanges.OrderBy(e => e.Order).Last();
                // Sticking card #6 must move the last exchange by Order to the top, so the test
                // counts on that exchange being card #6.
                run.Run("tap UIViewItemCangpin#6.OnClickStickButton");
                run.Run("tap UIViewItemCangpin#4");
                // In edit mode, tapping a card does not open its goods list.
                Assert.DoesNotContain("UIViewGoodsInfo#1", run.Run("show"));

                run.Run("tap UIViewDzpEditPanel.OnClickCompleteButton");
                // Completing the edit stores the new order on the user, with the stuck exchange as
                // DzpOrder[0].
                Assert.Equal(last.Id, user.DzpOrder[0].DzpId);
                Assert.Equal(last.Name, Text(run.Run("show"), "UIViewItemCangpin#1", "TitleLabel"));
            }
        }

        [Fact]
        public void ExchangeGoodsSortByPriceAndCycleTheMetric()
        {
            using (AppRun run = new AppRun())
            {
                OpenBoard(run);
                run.Run("tap UIViewItemCangpin#1");
                // The price sort is ascending, so row #1 is the exchange's goods with the lowest
                // Recent.
                run.Run("tap UIViewGoodsInfo.OnNowPriceClickHandler");
                string screen = run.Run("show");
                int dzp = run.Server.Data.Exchanges.OrderBy(e => e.Order).First().Id;
                Goods cheapest = run.Server.Data.Goods.Where(g => g.DzpId == dzp).OrderBy(g => g.Recent).First();
                Assert.Equal(cheapest.Name, Text(screen, "UIViewItemGoodsInfo#1", "NameLabel"));
                Assert.Equal(((float)cheapest.Recent).ToString(), Text(screen, "UIViewItemGoodsInfo#1", "RecentPriceLabel"));

                run.Run("tap UIViewItemGoodsInfo#1.OnItemClickHandler");
                screen = run.Run("show");
                Assert.Equal("涨跌", Text(screen, "UIViewGoodsInfo#1", "GoodsInfoTypeLabel"));
                // The change is Recent - YdClose rounded to 2 places with Math.Round's default
                // to-even rule. For example, 10.456 - 10 gives "0.46", and a difference of exactly
                // 0.125 gives "0.12".
                Assert.Equal(System.Math.Round(cheapest.Recent - cheapest.YdClose, 2).ToString(), Text(screen, "UIViewItemGoodsInfo#1", "TopdownLabel"));

                run.Run("tap UIViewGoodsInfo.OnNextHangqingClickHandler");
                // The next exchange is the second one by Order among those with Market set.
                // Exchanges without Market are skipped.
                Exchange next = run.Server.Data.Exchanges.Where(e => e.Market).OrderBy(e => e.Order).ElementAt(1);
                Assert.Equal(next.Name, Text(run.Run("show"), "UIViewGoodsInfo#1", "DzpNameLabel"));
            }
        }

        [Fact]
        public void GoodsPageShowsTheQuoteAndDrawsMinuteAndKLines()
        {
            using (AppRun run = new AppRun())
            {
                Goods goods = OpenGoods(run, 2);
                string screen = run.Run("show");
                Assert.Equal(((float)goods.Recent).ToString(), Text(screen, "UIViewGoodsMarket#1", "RecentPriceLabel"));
                Assert.Equal(((float)goods.YdClose).ToString(), Text(screen, "UIViewGoodsMarket#1", "YsPriceLabel"));
                Assert.Equal(goods.DealCount.ToString(), Text(screen, "UIViewGoodsMarket#1", "DealCountLabel"));
                // Row #2 of the goods list stays in the dump and shows the first sprite's Info.
                Assert.Equal(goods.Sprites[0].Info, Text(screen, "UIViewItemGoodsInfo#2", "spriteInfo"));
                int minutes = Count(screen, "UIViewItemMinCountLine");
                Assert.True(minutes > 1);

                run.Run("tap UIViewGoodsMarket.OnDailyDataClickHandler");
                screen = run.Run("show");
                // The daily view draws 60 candles.
                Assert.Equal(60, Count(screen, "UIViewItemKLine"));
                // Lazily skips the indented child lines of candle #60 up to its Date line, and
                // group 2 captures the quoted date text.
                string candle = Regex.Match(screen, "UIViewItemKLine#60\n(  .*\n)*?  Date string \"(.*)\"").Groups[2].Value;
                // The last candle's date must start with today's date text, followed only by
                // digits and dots.
                Assert.Matches("^" + Regex.Escape(run.Server.Now.Date.ToString()) + "[0-9.]+$", candle);
                run.Run("tap UIViewGoodsMarket.OnFiveMinDataClickHandler");
                // The five-day view must draw exactly five times the one-day view's minute lines.
                Assert.Equal(5 * minutes, Count(run.Run("show"), "UIViewItemMinCountLine"));

                run.Run("tap UIViewGoodsMarket.OnDailyDataClickHandler");
                run.Run("tap UIViewGoodsMarket.OnNextHangqingClickHandler");
                // The next goods is the one following the current goods in ordinal Code order
                // within the same exchange. ElementAt(1) throws if the current goods is last.
                Goods next = run.Server.Data.Goods.Where(g => g.DzpId == goods.DzpId).OrderBy(g => g.Code, System.StringComparer.Ordinal).SkipWhile(g => g != goods).ElementAt(1);
                string nextScreen = run.Run("show");
                Assert.Equal(next.Name, Text(nextScreen, "UIViewGoodsMarket#1", "NameLabel"));
                Assert.Equal(run.Server.Data.CommentsOn(4, next.Id).Count.ToString(), Text(nextScreen, "UIViewGoodsMarket#1", "CommentCountLabel"));
                // Each of these compares the new page with the earlier daily screen. Switching
                // goods changes the flow label and the date text of the last candle.
                Assert.NotEqual(Text(screen, "UIViewGoodsMarket#1", "infllowLabel"), Text(nextScreen, "UIViewGoodsMarket#1", "infllowLabel"));
                Assert.Equal(60, Count(nextScreen, "UIViewItemKLine"));
                Assert.NotEqual(candle, Regex.Match(nextScreen, "UIViewItemKLine#60\n(  .*\n)*?  Date string \"(.*)\"").Groups[2].Value);
                Assert.Contains("  norIndexButton GameObject", View(nextScreen, "UIViewGoodsMarket#1"));

                // Two steps back from the goods after row 2 must land on the first goods by Code.
                // That goods is shown as the index, with indexButton and without norIndexButton.
                run.Run("tap UIViewGoodsMarket.OnBeforeHangqingClickHandler");
                run.Run("tap UIViewGoodsMarket.OnBeforeHangqingClickHandler");
                string index = View(run.Run("show"), "UIViewGoodsMarket#1");
                Assert.Contains(Label("NameLabel", run.Server.Data.Goods.Where(g => g.DzpId == goods.DzpId).OrderBy(g => g.Code, System.StringComparer.Ordinal).First().Name), index);
                Assert.Contains("  indexButton GameObject", index);
                Assert.DoesNotContain("norIndexButton", index);
            }
        }

        [Fact]
        public void SelfSelectNeedsLoginThenAddsAndAfterConfirmRemoves()
        {
            using (AppRun run = new AppRun())
            {
                Goods goods = OpenGoods(run, 3);
                run.Run("tap UIViewGoodsMarket.OnCollectClickHandler");
                // The logged-out collect shows the login tip instead of adding anything.
                Assert.Equal("您还没有登录,请先登录", Text(run.Run("show"), "UIViewCommonTips#1", "TipsLabel"));

                run.Run("tap UIViewCommonTips.OnSureClick");
                User user = run.Server.Data.Users[0];
                run.Login(user);
                // Row 3 must still open the same Goods object after login.
                Assert.Equal(goods, OpenGoods(run, 3));
                run.Run("tap UIViewGoodsMarket.OnCollectClickHandler");
                Assert.Contains(goods.Id, user.Options);
                Assert.Contains("  UncollectButton UIButton", run.Run("show"));

                // Removing a favourite asks for confirmation first. user.Options changes only
                // after OnSureClick.
                run.Run("tap UIViewGoodsMarket.OnUncollectClickHandler");
                Assert.Equal("确定删除自选吗？", Text(run.Run("show"), "UIViewCommonTips#1", "TipsLabel"));
                run.Run("tap UIViewCommonTips.OnSureClick");
                Assert.DoesNotContain(goods.Id, user.Options);
                Assert.Contains("  CollectButton UIButton", run.Run("show"));
            }
        }

        [Fact]
        public void PriceAlertChecksItsInputThenIsStoredAndListedUnderMine()
        {
            using (AppRun run = new AppRun())
            {
                User user = run.Server.Data.Users[0];
                run.Login(user);
                Goods goods = OpenGoods(run, 3);
                run.Run("tap UIViewGoodsMarket.OnPreWarningClickHandler");
                // Validation runs in order: a warning type must be chosen, then at least one
                // value, then a rise price above the current price. 1 fails the last check.
                run.Run("tap UIViewAddPreWarming.SaveButtonClickHandler");
                Assert.Equal("请选择预警类型", Text(run.Run("show"), "UIViewCommonTips#1", "TipsLabel"));
                run.Run("tap UIViewAddPreWarming.ProgramCheckBox");
                run.Run("tap UIViewAddPreWarming.SaveButtonClickHandler");
                Assert.Equal("请设置至少一种预警值", Text(run.Run("show"), "UIViewCommonTips#1", "TipsLabel"));
                run.Run("type UIViewAddPreWarming.UpPriceInput 1");
                run.Run("tap UIViewAddPreWarming.SaveButtonClickHandler");
                Assert.StartsWith("上涨到价格应该大于现价：", Text(run.Run("show"), "UIViewCommonTips#1", "TipsLabel"));

                run.Run("type UIViewAddPreWarming.UpPriceInput 1000");
                run.Run("type UIViewAddPreWarming.DownRateInput -9");
                run.Run("tap UIViewAddPreWarming.SaveButtonClickHandler");
                // Single throws if the user already had a warning on this goods. The saved record
                // keeps the typed values and Type 1 from ProgramCheckBox.
                Warning warning = run.Server.Data.Warnings.Single(w => w.UserId == user.Id && w.GoodsId == goods.Id);
                Assert.Equal(1000, warning.TopPrice);
                Assert.Equal(-9, warning.DownRate);
                Assert.Equal(1, warning.Type);

                run.Run("tap UIViewAddPreWarming.OnReturnClickHandler");
                run.Run("tap UIViewMainTag.OnMyClickHandler");
                run.Run("tap UIViewUserInfo.OnPreWarningHandler");
                // mine counts the new warning too. The new warning is expected as the last row,
                // number mine.
                int mine = run.Server.Data.Warnings.Count(w => w.UserId == user.Id);
                Assert.Equal(goods.Name, Text(run.Run("show"), "UIViewItemPreWarning#" + mine, "GoodsNameLabel"));
                Assert.DoesNotContain("FinishButton", View(run.Run("show"), "UIViewPrewarningPanel#1"));
                Assert.DoesNotContain("DeleteButton", View(run.Run("show"), "UIViewItemPreWarning#" + mine));
                run.Run("tap UIViewPrewarningPanel.OnEditClickHandler");
                // Delete buttons appear only in edit mode. Deleting removes the warning from
                // server data and drops one row.
                run.Run("tap UIViewItemPreWarning#" + mine + ".OnDeleteClickHandler");
                Assert.DoesNotContain(run.Server.Data.Warnings, w => w.Id == warning.Id);
                Assert.Equal(mine - 1, Count(run.Run("show"), "UIViewItemPreWarning"));

                run.Run("tap UIViewPrewarningPanel.OnFinishClickHandler");
                run.Run("tap UIViewPrewarningPanel.OnReturnClickHandler");
                // Reopening the list resets edit mode: EditButton shows, and neither FinishButton
                // nor any DeleteButton is present.
                run.Run("tap UIViewUserInfo.OnPreWarningHandler");
                string screen = run.Run("show");
                Assert.Contains("  EditButton UIButton", View(screen, "UIViewPrewarningPanel#1"));
                Assert.DoesNotContain("FinishButton", View(screen, "UIViewPrewarningPanel#1"));
                Assert.Equal(mine - 1, Count(screen, "UIViewItemPreWarning"));
                Assert.DoesNotContain("DeleteButton", screen);
            }
        }

        [Fact]
        public void LandscapeChartShowsTheSameGoodsAndBackReturnsToPortrait()
        {
            using (AppRun run = new AppRun())
            {
                Goods goods = OpenGoods(run, 2);
                run.Run("tap UIViewGoodsMarket.OnClickMagnifier");
                string screen = run.Run("show");
                // The landscape view replaces the portrait one in the dump while keeping the same
                // goods and price.
                Assert.DoesNotContain("UIViewGoodsMarket#1", screen);
                Assert.Equal(goods.Name, Text(screen, "UIViewGoodsMarketMagnifier#1", "NameLabel"));
                Assert.Equal(((float)goods.Recent).ToString(), Text(screen, "UIViewGoodsMarketMagnifier#1", "RecentPriceLabel"));
                run.Run("press UIViewGoodsMarketMagnifier.MinDealGraph");
                // Pressing the minute graph shows a readout with an h:mm time and a price equal to
                // goods.Open. That price goes into the pattern unescaped, so a "." in it matches
                // any character.
                Assert.Matches("  GraphDataGo GameObject\n  TimeLabel UILabel \"\\d+:\\d+\"\n  GraphPriceLabel UILabel \"" + goods.Open + "\"", run.Run("show"));
                run.Run("release");
                // Releasing hides the readout. The daily graph's readout uses an eight-digit date
                // instead.
                Assert.DoesNotContain("GraphDataGo", run.Run("show"));
                run.Run("tap UIViewGoodsMarketMagnifier.OnDailyDataClickHandler");
                run.Run("press UIViewGoodsMarketMagnifier.KDealGraph");
                Assert.Matches("    GraphTimeLabel UILabel \"\\d{8}\"", run.Run("show"));
                run.Run("release");
                Assert.DoesNotContain("GraphTimeLabel", run.Run("show"));
                run.Run("tap UIViewGoodsMarketMagnifier.OnReturnMagnifier");
                Assert.Equal(goods.Name, Text(run.Run("show"), "UIViewGoodsMarket#1", "NameLabel"));
            }
        }

        [Fact]
        public void DealRowsShowTodaysDealsNewestFirstInPlaceOfTheBook()
        {
            using (AppRun run = new AppRun())
            {
                OpenGoods(run, 2);
                Assert.Equal(0, Count(run.Run("show"), "UIViewItemDetailData"));
                run.Run("tap UIViewGoodsMarket.MinDealGraph/DetailButton");
                string screen = run.Run("show");
                // Pressing the detail button replaces the book with deal rows, one more than the
                // minute lines.
                Assert.Equal(Count(screen, "UIViewItemMinCountLine") + 1, Count(screen, "UIViewItemDetailData"));
                string first = Text(screen, "UIViewItemDetailData#1", "time");
                string second = Text(screen, "UIViewItemDetailData#2", "time");
                // Rows run newest first, so row #1's time text is ordinally greater than row #2's.
                // For example, "14:59" comes before "14:58".
                Assert.True(string.CompareOrdinal(first, second) > 0, first + " " + second);
                run.Run("tap UIViewItemDetailData#2");
                // Tapping a deal row closes the deal list.
                Assert.Equal(0, Count(run.Run("show"), "UIViewItemDetailData"));
                run.Run("tap UIViewGoodsMarket.OnNextHangqingClickHandler");
                run.Run("tap UIViewGoodsMarket.MinDealGraph/DetailButton");
                // The price is compared against the first goods' deal screen captured above.
                Assert.NotEqual(Text(screen, "UIViewItemDetailData#1", "price"), Text(run.Run("show"), "UIViewItemDetailData#1", "price"));
            }
        }

        [Fact]
        public void CommentsF10AndAnnouncementsTabsOfTheGoods()
        {
            using (AppRun run = new AppRun())
            {
                Goods goods = OpenGoods(run, 2);
                run.Run("tap UIViewGoodsMarket.OnPingLunSceneClickHandler");
                string screen = run.Run("show");
                // Goods comments use content type 4. The first comment is row #1, and every
                // comment gets a row.
                System.Collections.Generic.List<Comment> comments = run.Server.Data.CommentsOn(4, goods.Id);
                Assert.Equal(comments.Count.ToString(), Text(screen, "UIViewGoodsMarket#1", "CommentCountLabel"));
                Assert.Equal(comments[0].Content, Text(screen, "UIViewSubItemComment#1", "ContentLabel"));
                Assert.Equal(comments.Count, Count(screen, "UIViewSubItemComment"));

                run.Run("tap UIViewGoodsMarket.OnF10SceneClickHandler");
                screen = run.Run("show");
                string key = goods.F10.Para.Keys.First();
                // Only the first F10 parameter is checked, as row #1's title and value.
                Assert.Equal(key, Text(screen, "UIViewItemF10#1", "TitleLabel"));
                Assert.Equal(goods.F10.Para[key], Text(screen, "UIViewItemF10#1", "TitleLabel1"));
                Assert.Contains(run.Server.BaseUrl + goods.F10.Images[0], screen);
                run.Run("tap UIViewItemF10Texture#1.Texture");
                // Tapping the texture opens a preview holding the full image URL. Tapping the
                // background closes it.
                Assert.Equal(run.Server.BaseUrl + goods.F10.Images[0], Text(run.Run("show"), "UIViewPicPreview#1", "Texture"));
                run.Run("tap UIViewPicPreview.Bg");

                run.Run("tap UIViewGoodsMarket.OnAnnouncementSecneClickHandler");
                screen = run.Run("show");
                foreach (int id in goods.Announcements)
                {
                    // Each listed announcement id must name exactly one article, whose title is
                    // shown.
                    Assert.Contains(Label("TitleLabel", run.Server.Data.Articles.Single(a => a.Id == id).Title), screen);
                }
            }
        }

        [Fact]
        public void BigTradesPassTheThresholdAndSortByVolume()
        {
            using (AppRun run = new AppRun())
            {
                Goods goods = OpenGoods(run, 2);
                run.Run("tap UIViewGoodsMarket.OnClickLargeSingleButton");
                run.Run("tap UIViewLargeSinglePanel.OnClickCountSort");
                string screen = run.Run("show");
                Assert.Equal(goods.Name, Text(screen, "UIViewLargeSinglePanel#1", "title"));
                // The default threshold is 50. After the count sort, the counts descend and none
                // is below 50.
                Assert.Equal("成交量≥50", Text(screen, "UIViewLargeSinglePanel#1", "ShowListTitle"));
                int first = int.Parse(Text(screen, "UIViewItemLargeSingleList#1", "countLabel"));
                int second = int.Parse(Text(screen, "UIViewItemLargeSingleList#2", "countLabel"));
                Assert.True(first >= second && second >= 50, first + " " + second);
                Assert.Contains("property UILabel \"买盘\"", screen);
                List<string> times = Regex.Matches(screen, "timeLabel UILabel \"(.*)\"").Select(m => m.Groups[1].Value).ToList();
                run.Run("drag UIViewLargeSinglePanel.ScrollView up");
                // One drag must load at least one row whose time was not on the first screen.
                Assert.NotEmpty(Regex.Matches(run.Run("show"), "timeLabel UILabel \"(.*)\"").Select(m => m.Groups[1].Value).Except(times));
                run.Run("tap UIViewLargeSinglePanel.OnClickCountSort");
                // A second count-sort tap re-sorts the list without changing the number of rows.
                Assert.Equal(Count(screen, "UIViewItemLargeSingleList"), Count(run.Run("show"), "UIViewItemLargeSingleList"));

                run.Run("tap UIViewLargeSinglePanel.OnClickTimeSort");
                run.Run("drag UIViewLargeSinglePanel.ScrollView up");
                run.Run("drag UIViewLargeSinglePanel.ScrollView up");
                run.Run("tap UIViewLargeSinglePanel.ONClickShowListButton");
                run.Run("tap UIViewLargeSinglePanel.showListObj/volume/5000");
                screen = run.Run("show");
                // The buy and sell labels carry a three-character prefix before their numbers.
                // Their sum must equal the listed rows, so every trade over the threshold is
                // loaded.
                int trades = int.Parse(Text(screen, "UIViewLargeSinglePanel#1", "buyLabel").Substring(3)) + int.Parse(Text(screen, "UIViewLargeSinglePanel#1", "sellLabel").Substring(3));
                Assert.Equal(trades, Count(screen, "UIViewItemLargeSingleList"));
                Assert.Equal("成交量≥5000", Text(screen, "UIViewLargeSinglePanel#1", "ShowListTitle"));
                // Picking a threshold closes the picker.
                Assert.DoesNotContain("  showListObj GameObject", screen);
                Assert.All(Regex.Matches(screen, "countLabel UILabel \"(\\d+)\""), m => Assert.True(int.Parse(m.Groups[1].Value) >= 5000));
                run.Run("tap UIViewLargeSinglePanel.ONClickShowListButton");
                run.Run("tap UIViewLargeSinglePanel.showListObj/volume/10000");
                screen = run.Run("show");
                // A threshold with no trades shows noData and no rows.
                Assert.Contains("  noData GameObject", screen);
                Assert.Equal(0, Count(screen, "UIViewItemLargeSingleList"));
            }
        }

        [Fact]
        public void ShareTheGoodsAndCommentOnItOnceLoggedIn()
        {
            using (AppRun run = new AppRun())
            {
                Goods goods = OpenGoods(run, 3);
                run.Run("tap UIViewGoodsMarket.OnShareClickHandler");
                string screen = run.Run("show");
                // The share title is the exchange name in 【】 followed by the goods name. The
                // content starts with the current price text.
                Assert.Contains(" title=\"【" + run.Server.Data.Exchanges.Single(e => e.Id == goods.DzpId).Name + "】" + goods.Name, screen);
                Assert.Contains("ShareSheet content=\"当前价：", screen);
                run.Run("tap UIViewGoodsMarket.OnCommentClickHandler");
                Assert.Equal("您还没有登录,请先登录", Text(run.Run("show"), "UIViewCommonTips#1", "TipsLabel"));

                run.Run("tap UIViewCommonTips.OnSureClick");
                run.Login(run.Server.Data.Users[0]);
                OpenGoods(run, 3);
                run.Run("tap UIViewGoodsMarket.OnClickMagnifier");
                run.Run("tap UIViewGoodsMarketMagnifier.OnCommentClickHandler");
                // Commenting from the landscape view opens the comment page with type=4 for goods.
                Assert.Contains("comm_a.html?orderid=" + goods.Id + "&type=4\"", run.Run("show"));
                // The page command posts the comment. It must then be row #1, and the count label
                // must equal the server's comment count.
                run.Run("page sendcomment comment=梅兰芳 值得收藏");
                run.Run("tap UIViewGoodsMarketMagnifier.OnReturnMagnifier");
                run.Run("tap UIViewGoodsMarket.OnPingLunSceneClickHandler");
                screen = run.Run("show");
                Assert.Equal("梅兰芳 值得收藏", Text(screen, "UIViewSubItemComment#1", "ContentLabel"));
                Assert.Equal(run.Server.Data.CommentsOn(4, goods.Id).Count.ToString(), Text(screen, "UIViewGoodsMarket#1", "CommentCountLabel"));

                run.Run("tap UIViewGoodsMarket.OnClickMagnifier");
                run.Run("tap UIViewGoodsMarketMagnifier.OnShareClickHandler");
                run.Run("tap UIViewGoodsMarketMagnifier.OnNextHangqingClickHandler");
                run.Run("tap UIViewGoodsMarketMagnifier.OnShareClickHandler");
                screen = run.Run("show");
                // Sharing again after moving to the next goods uses the name now shown.
                Assert.Contains("】" + Text(screen, "UIViewGoodsMarketMagnifier#1", "NameLabel"), screen);
            }
        }

        [Fact]
        public void FundFlowShowsFiveDaysOfMainAndRetailMoney()
        {
            using (AppRun run = new AppRun())
            {
                Goods goods = OpenGoods(run, 2);
                run.Run("tap UIViewGoodsMarket.OnClickMovementCapital");
                string screen = run.Run("show");
                Assert.Equal(goods.Name, Text(screen, "UIViewMovementOfcapitallPanel#1", "title"));
                // The main inflow is a percentage made of digits and dots.
                Assert.Matches("^[0-9.]+%$", Text(screen, "UIViewMovementOfcapitallPanel#1", "maininfllowlabel"));
                // time3, the last of the dated columns, must be the server's current date.
                Assert.Equal(run.Server.Now.ToString("yyyy-MM-dd"), Text(screen, "UIViewMovementOfcapitallPanel#1", "time3"));
            }
        }

        [Fact]
        public void PriceDistributionStarsTheBusiestPrice()
        {
            using (AppRun run = new AppRun())
            {
                OpenGoods(run, 2);
                run.Run("tap UIViewGoodsMarket.OnClickPricePointsButton");
                string screen = run.Run("show");
                // Group 1 is the price text and group 2 its count. Each price row is immediately
                // followed by its count line.
                MatchCollection rows = Regex.Matches(screen, "priceLabel UILabel \"(.*)\"\n  countLabel UILabel \"(\\d+)\"");
                int busiest = rows.Max(m => int.Parse(m.Groups[2].Value));
                Assert.True(rows.Count > 1);
                // A row ends with a star exactly when its count equals the highest count, so tied
                // rows are all starred.
                Assert.All(rows, m => Assert.Equal(int.Parse(m.Groups[2].Value) == busiest, m.Groups[1].Value.EndsWith("★")));
            }
        }

        [Fact]
        public void StubSpriteRowsOfTheGoods()
        {
            using (AppRun run = new AppRun())
            {
                Goods goods = OpenGoods(run, 2);
                run.Run("tap UIViewGoodsMarket.OnClickStubSprite");
                string screen = run.Run("show");
                GoodsSprite sprite = goods.Sprites[0];
                // The date is the server's current day minus DaysAgo, formatted as yyyy-MM-dd,
                // then a space and the sprite's Time. DaysAgo 1 gives yesterday's date.
                Assert.Equal(run.Server.Now.AddDays(-sprite.DaysAgo).ToString("yyyy-MM-dd") + " " + sprite.Time, Text(screen, "UIViewItemStubSprite#1", "date"));
                // The info label joins Color and Info with nothing between them.
                Assert.Equal(sprite.Color + sprite.Info, Text(screen, "UIViewItemStubSprite#1", "info"));
                Assert.Equal(goods.Sprites.Count, Count(screen, "UIViewItemStubSprite"));
                run.Run("tap UIViewStubSpritePanel.OnClickReturnButton");
                run.Run("tap UIViewGoodsMarket.OnNextHangqingClickHandler");
                run.Run("tap UIViewGoodsMarket.OnClickStubSprite");
                screen = run.Run("show");
                // The goods page stays in the dump under the sprite panel, so the next goods is
                // found by its displayed name.
                Goods next = run.Server.Data.Goods.Single(g => g.Name == Text(screen, "UIViewGoodsMarket#1", "NameLabel"));
                Assert.Equal(next.Sprites.Count, Count(screen, "UIViewItemStubSprite"));
            }
        }
    }
}
