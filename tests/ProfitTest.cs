/*
 * Drives a scripted app session (AppRun) through text commands such as "tap", "type", "drag",
 * "wait" and "show", and checks its self-select list and its profit pages against the shared
 * ServerData behind the session. Each check reads the "show" dump: From cuts it at the first
 * instance of a view and Texts pulls one field's texts from it, in screen order. Held rebuilds a
 * user's holdings from the stored trade records, which gives the figures and the row order the
 * pages should show. Tests change ServerData directly, under a lock on it, to make the app's next
 * refresh or server call see new prices or missing records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using Xunit;
using static E.Tests.Show;

namespace E.Tests
{
    /// <summary>自选 and simulated profit: the self-select list, the profit pages and the trade records behind them.</summary>
    public class ProfitTest
    {
        /// <summary>The first user with trade records.</summary>
        static User Trader(ServerData data)
        {
            // First throws InvalidOperationException if no user has any trade records, so every
            // test that logs in through LoggedIn needs seeded trades.
            return data.Users.First(u => data.TradesOf(u.Id).Count > 0);
        }

        /// <summary>
        /// Creates a session, logs in as the trader and taps the main tab's self-select handler, so
        /// callers start on the self-select page with their user in me.
        /// </summary>
        static AppRun LoggedIn(out User me)
        {
            AppRun run = new AppRun();
            me = Trader(run.Server.Data);
            run.Login(me);
            run.Run("tap UIViewMainTag.OnSelfOptionClickHandler");
            return run;
        }

        /// <summary>The texts of a widget field in every open view that has it, in screen order.</summary>
        static List<string> Texts(string screen, string field)
        {
            // Matches a line that begins with exactly two spaces, then the field name, one word
            // token and a quoted text. For example, a line `  CurPriceLabel Label "12.5"` yields
            // 12.5. Lines indented deeper do not match. The capture is greedy but cannot cross a
            // newline, so it runs to the last quote on its line.
            return Regex.Matches(screen, "\n  " + Regex.Escape(field) + " \\w+ \"(.*)\"").Select(m => m.Groups[1].Value).ToList();
        }

        /// <summary>The screen from the first open view of a type on.</summary>
        static string From(string screen, string view)
        {
            // Ordinal search for the "#1" instance followed by a newline. The rest of the screen
            // is returned as well, so Texts on the result also sees views listed after this one.
            int at = screen.IndexOf(view + "#1\n", StringComparison.Ordinal);
            Assert.True(at >= 0, view + " not open:\n" + screen);
            return screen.Substring(at);
        }

        /// <summary>The goods a user holds and how many, from the stored trade records.</summary>
        static List<KeyValuePair<Goods, int>> Held(ServerData data, int userId)
        {
            // Type 0 adds its count and any other type subtracts it. For example, buys of 300 and
            // 200 and a sale of 100 give 400. Goods that net to zero are kept. The order, by
            // exchange then goods id, is the row order the profit pages are expected to use.
            return data.TradesOf(userId).GroupBy(t => t.GoodsId)
                .Select(g => new KeyValuePair<Goods, int>(data.GoodsById(g.Key), g.Sum(t => t.Type == 0 ? t.Count : -t.Count)))
                .OrderBy(h => h.Key.DzpId).ThenBy(h => h.Key.Id).ToList();
        }

        [Fact]
        public void SelfSelectListSortsByPriceCyclesItsColumnAndRefreshes()
        {
            using (AppRun run = LoggedIn(out User me))
            {
                // Tapping the current-price header sorts the list. The expected order is ascending
                // by Recent, and since OrderBy is stable, equal prices keep their option order.
                run.Run("tap UIViewCangpin.OnNowPriceClickHandler");
                List<Goods> goods = me.Options.Select(run.Server.Data.GoodsById).OrderBy(g => g.Recent).ToList();
                string screen = run.Run("show");
                Assert.Equal(goods.Select(g => g.Name), Texts(screen, "TitleLabel"));
                Assert.Equal(goods.Select(g => g.Recent.ToString()), Texts(screen, "CurPriceLabel"));

                // ServerData is shared with the running server, so each direct change in these
                // tests is made under a lock on it.
                lock (run.Server.Data)
                {
                    // Rounding to two places keeps the sum free of binary drift, so its ToString
                    // matches the label. For example, 12.34 becomes 12.64.
                    goods[0].Recent = Math.Round(goods[0].Recent + 0.3, 2);
                }
                // Tapping the row's item handler switches the price column. After the wait, the
                // first row must show the new price, the "涨跌" header and Recent minus YdClose.
                run.Run("tap UIViewItemSelfOption#1.OnItemClickHandler");
                run.Run("wait 4");
                screen = run.Run("show");
                Assert.Equal(goods[0].Recent.ToString(), Texts(screen, "CurPriceLabel")[0]);
                Assert.Equal("涨跌", Texts(screen, "GoodsInfoTypeLabel")[0]);
                // For example, Recent 12.64 and YdClose 12 give "0.64".
                Assert.Equal(Math.Round(goods[0].Recent - goods[0].YdClose, 2).ToString(), Texts(screen, "TopdownLabel")[0]);

                // Tapping the row itself rather than its handler opens the goods' quote page, and
                // From fails the test if that page is not open.
                run.Run("tap UIViewItemSelfOption#1");
                Assert.Equal(goods[0].Name, Texts(From(run.Run("show"), "UIViewGoodsMarket"), "NameLabel")[0]);
            }
        }

        [Fact]
        public void ProfitOverviewTotalsTheTradeRecordsAtCurrentPrices()
        {
            using (AppRun run = LoggedIn(out User me))
            {
                run.Run("tap UIViewSelfOption.OnGainLossClick");
                List<KeyValuePair<Goods, int>> held = Held(run.Server.Data, me.Id);
                string screen = From(run.Run("show"), "UIViewProfit");
                // Total value is the sum of count times current price, cut toward zero. For
                // example, 400 × 12.64 = 5056 shows "5056", and 5056.9 would too.
                Assert.Equal(Math.Truncate(held.Sum(h => h.Value * h.Key.Recent)).ToString(), Texts(screen, "intValue")[0]);
                // held is sorted by exchange id, and Distinct keeps first occurrences, so each
                // exchange name is expected once in that order.
                Assert.Equal(held.Select(h => h.Key.DzpId).Distinct().Select(id => run.Server.Data.ExchangeById(id).Name), Texts(screen, "dzpName"));
                Assert.Equal(held.Select(h => h.Key.Name), Texts(screen, "GoodsName"));
                Assert.Equal(held.Select(h => h.Value.ToString()), Texts(screen, "GoodsCount"));

                lock (run.Server.Data)
                {
                    // With every record gone, pulling the list down must reload it. The three
                    // figures then show "--" and no exchange or goods rows remain.
                    run.Server.Data.Trades.Clear();
                }
                run.Run("drag UIViewProfit.Scrollview down");
                Assert.All(new[] { "intValue", "floatProfit", "accumuProfit" }, f => Assert.Equal("--", Texts(From(run.Run("show"), "UIViewProfit"), f)[0]));
                screen = run.Run("show");
                Assert.Empty(Texts(screen, "dzpName").Concat(Texts(screen, "GoodsName")));
            }
        }

        [Fact]
        public void ExchangeHoldingsLoseADeletedRowAndCloseWithTheLast()
        {
            using (AppRun run = LoggedIn(out User me))
            {
                run.Run("tap UIViewSelfOption.OnGainLossClick");
                ServerData data = run.Server.Data;
                List<KeyValuePair<Goods, int>> held = Held(data, me.Id);
                // Takes the goods of the first exchange in held order, which is the exchange in
                // row #1.
                List<Goods> first = held.Where(h => h.Key.DzpId == held[0].Key.DzpId).Select(h => h.Key).ToList();
                run.Run("tap UIViewItemDzpProfit#1");
                string screen = From(run.Run("show"), "UIViewDzpProfitIndex");
                Assert.Equal(data.ExchangeById(first[0].DzpId).Name, Texts(screen, "dzpName")[0]);
                // The exchange page is expected to list the goods names twice: once in order, then
                // the same sequence again.
                Assert.Equal(first.Select(g => g.Name).Concat(first.Select(g => g.Name)), Texts(screen, "GoodsName"));

                // Edit, open the delete panel, mark the second goods and confirm. The following
                // assertion holds only when that exchange has exactly two held goods, since just
                // first[0] may remain.
                run.Run("tap UIViewDzpProfitIndex.OnClickEditButton");
                run.Run("tap UIViewDzpProfitIndex.OnClickDeletePanelButton");
                run.Run("tap UIViewItemDeleteGoodsProfit#2.OnButtonClickHandler");
                run.Run("tap UIViewDzpProfitIndex.OnClickSure");
                Assert.Equal(new[] { first[0].Name, first[0].Name }, Texts(From(run.Run("show"), "UIViewDzpProfitIndex"), "GoodsName"));
                // The deletion must also remove that goods' trade records from the store.
                Assert.Empty(data.TradesOf(me.Id, first[1].Id));

                List<Trade> kept;
                lock (data)
                {
                    // The remaining goods' records are pulled from the store, so the app's next
                    // delete of them gets a failure back and must show "删除失败".
                    kept = data.TradesOf(me.Id, first[0].Id);
                    data.Trades.RemoveAll(kept.Contains);
                }
                run.Run("tap UIViewItemDeleteGoodsProfit#1.OnButtonClickHandler");
                run.Run("tap UIViewDzpProfitIndex.OnClickSure");
                Assert.Equal("删除失败", Texts(From(run.Run("show"), "UIViewDzpProfitIndex"), "tipLabel")[0]);

                lock (data)
                {
                    // Putting the records back lets the repeated delete succeed. The tip is
                    // dismissed first with OnClickTipsButton.
                    data.Trades.AddRange(kept);
                }
                run.Run("tap UIViewDzpProfitIndex.OnClickTipsButton");
                run.Run("tap UIViewItemDeleteGoodsProfit#1.OnButtonClickHandler");
                run.Run("tap UIViewDzpProfitIndex.OnClickSure");
                screen = run.Run("show");
                // Deleting the exchange's last goods closes its page and removes the exchange from
                // the overview.
                Assert.DoesNotContain("UIViewDzpProfitIndex", screen);
                Assert.DoesNotContain(data.ExchangeById(first[0].DzpId).Name, Texts(screen, "dzpName"));
            }
        }

        [Fact]
        public void GoodsPositionShowsItsFiguresRecordsAndQuotePage()
        {
            using (AppRun run = LoggedIn(out User me))
            {
                run.Run("tap UIViewSelfOption.OnGainLossClick");
                run.Run("tap UIViewItemGoodsProfit#1");
                // Held's first entry is the goods in row #1 of the overview, because both use the
                // exchange and goods id order.
                KeyValuePair<Goods, int> held = Held(run.Server.Data, me.Id)[0];
                // Ascending DaysAgo puts the newest record first, which is the order the daily
                // rows are expected in.
                List<Trade> trades = run.Server.Data.TradesOf(me.Id, held.Key.Id).OrderBy(t => t.DaysAgo).ToList();
                string screen = From(run.Run("show"), "UIViewGoodsProfitIndex");
                Assert.Equal(held.Key.Name, Texts(screen, "goodsName")[0]);
                Assert.Equal(held.Key.Recent.ToString(), Texts(screen, "curPriceLabel")[0]);
                // For example, 400 × 12.64 rounds to 5056 and shows "5056".
                Assert.Equal(Math.Round(held.Value * held.Key.Recent, 2).ToString(), Texts(screen, "totalValue")[0]);
                Assert.Equal(trades.Select(t => t.Count.ToString()), Texts(From(screen, "UIViewItemGoodsProfitdaily"), "dealCount"));

                run.Run("tap UIViewGoodsProfitIndex.OnClickGoodsNameButton");
                Assert.Equal(held.Key.Name, Texts(From(run.Run("show"), "UIViewGoodsMarket"), "NameLabel")[0]);
            }
        }

        [Fact]
        public void TradeRecordedForASearchedGoodsEntersTheProfit()
        {
            using (AppRun run = LoggedIn(out User me))
            {
                run.Run("tap UIViewSelfOption.OnGainLossClick");
                ServerData data = run.Server.Data;
                // The goods must be in the user's self-select list and have no trades yet, so the
                // added record is the only one. First throws if there is no such goods.
                Goods goods = me.Options.Select(data.GoodsById).First(g => data.TradesOf(me.Id, g.Id).Count == 0);
                run.Run("tap UIViewProfit.OnClickAccretion");
                for (int i = 0; i < 20; i++)
                {
                    // Twenty goods with ids 900 to 919 in exchange 1 are added, sharing a name
                    // prefix, with prices 10 to 29.
                    data.Goods.Add(new Goods { Id = 900 + i, DzpId = 1, Name = "测试藏品" + i, Code = "T" + i, YdClose = 10, Recent = 10 + i });
                }
                run.Run("type UIViewSelfGoodsProfit.searchInputText 测试");
                run.Run("tap UIViewSelfGoodsProfit.SearchTextChange");
                run.Run("type UIViewSelfGoodsProfit.searchInputText 测试藏品");
                run.Run("tap UIViewSelfGoodsProfit.SearchTextChange");
                run.Run("drag UIViewSelfGoodsProfit.scrollView up");
                // After the list is dragged up, the row count must equal every stored goods whose
                // name contains the prefix, so rows past the first load must be listed too.
                Assert.Equal(data.Goods.Count(g => g.Name.Contains("测试藏品")), Texts(From(run.Run("show"), "UIViewSelfGoodsProfit"), "TitleLabel").Count);

                // Searching by code must narrow the list to that one goods.
                run.Run("type UIViewSelfGoodsProfit.searchInputText " + goods.Code);
                run.Run("tap UIViewSelfGoodsProfit.SearchTextChange");
                Assert.Equal(new[] { goods.Name }, Texts(From(run.Run("show"), "UIViewSelfGoodsProfit"), "TitleLabel"));

                run.Run("tap UIViewItemSelfOption#1");
                string screen = From(run.Run("show"), "UIViewGoodsProfitChangeInfo");
                Assert.Equal(goods.Name, Texts(screen, "goodsName")[0]);
                Assert.Equal(goods.Recent.ToString(), Texts(screen, "goodsPrice")[0]);
                // the calendar's day wheel of this month's length (31, 30, 29, 28 days) turned one row on: the next day of the month
                DateTime today = DateTime.Today;
                int days = DateTime.DaysInMonth(today.Year, today.Month);
                // For example, day 14 gives the 15th. Day 31 of a 31-day month gives 31 % 31 + 1 =
                // 1, the first.
                string date = new DateTime(today.Year, today.Month, today.Day % days + 1).ToString("yyyy-MM-dd");
                run.Run("tap UIViewGoodsProfitChangeInfo.OnClickCalendar");
                // The wheel's suffix is 31 minus the month length, so a 30-day month drags
                // "ddScrollView1" and a 31-day month drags "ddScrollView0". The two calendar taps
                // open it and then close it with the chosen day.
                run.Run("drag UIViewGoodsProfitChangeInfo.calendar/ddScrollView/ddScrollView" + (31 - days) + " up");
                run.Run("tap UIViewGoodsProfitChangeInfo.OnClickCalendar");
                Assert.Equal(date, Texts(From(run.Run("show"), "UIViewGoodsProfitChangeInfo"), "time")[0]);
                // the price field still holds its prompt: no trade at price 0
                run.Run("type UIViewGoodsProfitChangeInfo.inputCount 300");
                run.Run("tap UIViewGoodsProfitChangeInfo.OnClickOKButton");
                Assert.Equal("请输入正确价格", Texts(From(run.Run("show"), "UIViewGoodsProfitChangeInfo"), "tipsLabel")[0]);
                // A refused trade must not reach the store.
                Assert.Empty(data.TradesOf(me.Id, goods.Id));
                run.Run("tap UIViewGoodsProfitChangeInfo.OnClickTipsButton");
                run.Run("type UIViewGoodsProfitChangeInfo.inputPrice 9.5");
                run.Run("type UIViewGoodsProfitChangeInfo.inputCount 300");
                run.Run("tap UIViewGoodsProfitChangeInfo.OnClickOKButton");
                Assert.Equal("添加成功", Texts(From(run.Run("show"), "UIViewGoodsProfitChangeInfo"), "tipsLabel")[0]);
                Trade trade = data.TradesOf(me.Id, goods.Id).Single();
                // The new record must be stored as type 0 with the typed price and count and the
                // picked date. The literals are boxed, so each must have the same type as its
                // field to compare equal.
                Assert.Equal(new object[] { 0, 9.5, 300, date }, new object[] { trade.Type, trade.Price, trade.Count, trade.Date });

                // Dismissing the success tip returns to the overview, which must now list the
                // goods and its exchange.
                run.Run("tap UIViewGoodsProfitChangeInfo.OnClickTipsButton");
                screen = From(run.Run("show"), "UIViewProfit");
                Assert.Contains(goods.Name, Texts(screen, "GoodsName"));
                Assert.Contains(data.ExchangeById(goods.DzpId).Name, Texts(screen, "dzpName"));
            }
        }

        [Fact]
        public void EditedTradeRecordIsStoredAndListed()
        {
            using (AppRun run = LoggedIn(out User me))
            {
                run.Run("tap UIViewSelfOption.OnGainLossClick");
                run.Run("tap UIViewItemGoodsProfit#1");
                // The last record in ascending DaysAgo order is the oldest one. The newest-first
                // list shows it in the last row, whose number equals the goods' record count.
                Trade oldest = run.Server.Data.TradesOf(me.Id, Held(run.Server.Data, me.Id)[0].Key.Id)
                    .OrderBy(t => t.DaysAgo).Last();
                run.Run("tap UIViewItemGoodsProfitdaily#" + run.Server.Data.TradesOf(oldest.UserId, oldest.GoodsId).Count);
                string screen = From(run.Run("show"), "UIViewGoodsProfitChangeInfo");
                Assert.Equal(oldest.Count.ToString(), Texts(screen, "inputCount")[0]);
                Assert.Equal(oldest.Price.ToString(), Texts(screen, "inputPrice")[0]);
                // The shown date is the server's day minus DaysAgo. For example, the 10th with
                // DaysAgo 3 shows the 7th.
                Assert.Equal(run.Server.Now.Date.AddDays(-oldest.DaysAgo).ToString("yyyy-MM-dd"), Texts(screen, "time")[0]);

                run.Run("type UIViewGoodsProfitChangeInfo.inputCount " + (oldest.Count + 500));
                run.Run("tap UIViewGoodsProfitChangeInfo.OnClickOKButton");
                Assert.Equal("修改成功", Texts(From(run.Run("show"), "UIViewGoodsProfitChangeInfo"), "tipsLabel")[0]);
                // The edit must change the stored record with the same Id rather than add a new
                // one.
                Trade stored = run.Server.Data.Trades.Single(t => t.Id == oldest.Id);
                Assert.Equal(oldest.Count + 500, stored.Count);

                run.Run("tap UIViewGoodsProfitChangeInfo.OnClickTipsButton");
                Assert.Contains(stored.Count.ToString(), Texts(From(run.Run("show"), "UIViewItemGoodsProfitdaily"), "dealCount"));
            }
        }

        [Fact]
        public void DeletedTradeRecordsLeaveTheListUnlessASaleWouldOutgrowTheHolding()
        {
            using (AppRun run = LoggedIn(out User me))
            {
                run.Run("tap UIViewSelfOption.OnGainLossClick");
                run.Run("tap UIViewItemGoodsProfit#1");
                ServerData data = run.Server.Data;
                Goods goods = Held(data, me.Id)[0].Key;
                List<Trade> trades = data.TradesOf(me.Id, goods.Id).OrderBy(t => t.DaysAgo).ToList();
                // Finds the 1-based row of the newest buy (type 0). FindIndex gives -1 when there
                // is none, which would make this row #0.
                int buy = trades.FindIndex(t => t.Type == 0) + 1;
                run.Run("tap UIViewGoodsProfitIndex.OnClickEditButton");
                run.Run("tap UIViewGoodsProfitIndex.OnClickDeleteButton");
                run.Run("tap UIViewItemGoodsProfitDeletedaily#" + buy + ".OnClickUncheckButton");
                run.Run("tap UIViewGoodsProfitIndex.OnClickTopDeleteButton");
                run.Run("tap UIViewGoodsProfitIndex.OnClickSure");
                // Deleting only that buy must be refused, with the holding-count tip, and no
                // record removed; this relies on the seeded sales being more than the other buys.
                Assert.Equal("持仓数量有误  删除失败", Texts(From(run.Run("show"), "UIViewGoodsProfitIndex"), "tipLabel")[0]);
                Assert.Equal(trades.Count, data.TradesOf(me.Id, goods.Id).Count);

                run.Run("tap UIViewGoodsProfitIndex.OnClickTipsButton");
                run.Run("tap UIViewGoodsProfitIndex.OnClickEditButton");
                run.Run("tap UIViewGoodsProfitIndex.OnClickDeleteButton");
                // Checking every row and deleting them removes all the goods' records, closes the
                // goods page and removes the goods from the overview.
                for (int i = 1; i <= trades.Count; i++)
                {
                    run.Run("tap UIViewItemGoodsProfitDeletedaily#" + i + ".OnClickUncheckButton");
                }
                run.Run("tap UIViewGoodsProfitIndex.OnClickTopDeleteButton");
                run.Run("tap UIViewGoodsProfitIndex.OnClickSure");
                string screen = run.Run("show");
                Assert.Empty(data.TradesOf(me.Id, goods.Id));
                Assert.DoesNotContain("UIViewGoodsProfitIndex", screen);
                Assert.DoesNotContain(goods.Name, Texts(screen, "GoodsName"));
            }
        }

        [Fact]
        public void TradeInputIsCheckedAndProfitNeedsLogin()
        {
            // This session never logs in, so opening the profit page must show the NotLoggedIn
            // text.
            using (AppRun run = new AppRun())
            {
                run.Run("tap UIViewMainTag.OnSelfOptionClickHandler");
                run.Run("tap UIViewSelfOption.OnGainLossClick");
                Assert.Contains(NotLoggedIn, run.Run("show"));
            }
            using (AppRun run = LoggedIn(out User me))
            {
                run.Run("tap UIViewSelfOption.OnGainLossClick");
                run.Run("tap UIViewItemGoodsProfit#1");
                run.Run("tap UIViewGoodsProfitIndex.OnClickEditButton");
                run.Run("tap UIViewGoodsProfitIndex.OnClickAddButton");
                // The store-wide record count is taken here, and each refused input below must
                // leave it unchanged.
                int trades = run.Server.Data.Trades.Count;
                Assert.Equal("请输入数量", Tip(run, "inputPrice 1"));
                // The price field is typed with no text after its name, together with a count of
                // 1, and this must give the price tip.
                Assert.Equal("请输入正确价格", Tip(run, "inputPrice", "inputCount 1"));
                run.Run("type UIViewGoodsProfitChangeInfo.profitType 卖出");
                // With the type set to a sale, a count of 999999 must give the holding-count tip.
                Assert.Equal("持仓数量有误", Tip(run, "inputPrice 1", "inputCount 999999"));
                Assert.Equal(trades, run.Server.Data.Trades.Count);
                run.Run("tap UIViewGoodsProfitChangeInfo.OnReturnClickHandler");

                run.Run("tap UIViewGoodsProfitIndex.OnClickReturnButton");
                run.Run("tap UIViewProfit.OnClickAccretion");
                // A goods with a nonzero Type is looked up and must be refused with the "不能添加指数"
                // tip. First throws if no such goods is stored.
                run.Run("type UIViewSelfGoodsProfit.searchInputText " + run.Server.Data.Goods.First(g => g.Type != 0).Name);
                run.Run("tap UIViewSelfGoodsProfit.SearchTextChange");
                run.Run("tap UIViewItemSelfOption#1");
                Assert.Equal("不能添加指数", Tip(run, "inputPrice 1", "inputCount 1"));
                Assert.Equal(trades, run.Server.Data.Trades.Count);
            }
        }

        [Fact]
        public void AnotherUsersProfitAndSelfSelectAreTheirs()
        {
            using (AppRun run = LoggedIn(out User me))
            {
                ServerData data = run.Server.Data;
                // The second popular user by id matches list entry [1], since that list's index
                // starts at 0.
                User other = data.Users.Where(u => u.Popular).OrderBy(u => u.Id).ElementAt(1);
                run.Run("tap UIViewMainTag.OnHangqingClickHandler");
                run.Run("tap UIViewMarketIndexPanel.StampsPopularList[1]");
                run.Run("tap UIViewOtherUserInfo.OnClickProfit");
                List<KeyValuePair<Goods, int>> held = Held(data, other.Id);
                string screen = From(run.Run("show"), "UIViewOtherUserProfit");
                Assert.Equal(other.Name, Texts(screen, "userName")[0]);
                Assert.Equal(Math.Truncate(held.Sum(h => h.Value * h.Key.Recent)).ToString(), Texts(screen, "intValue")[0]);
                Assert.Equal(held.Select(h => h.Key.Name), Texts(screen, "GoodsName"));
                // On another user's profit page, tapping exchange and goods rows must open no
                // detail page.
                run.Run("tap UIViewItemDzpProfit#1");
                run.Run("tap UIViewItemGoodsProfit#1");
                screen = run.Run("show");
                Assert.DoesNotContain("UIViewDzpProfitIndex", screen);
                Assert.DoesNotContain("UIViewGoodsProfitIndex", screen);

                run.Run("tap UIViewOtherUserProfit.OnClickReturn");
                // Opens the first popular user with no trades, whose profit page must show no
                // rows. FindIndex gives -1 if every popular user has trades.
                run.Run("tap UIViewMarketIndexPanel.StampsPopularList[" + data.Users.Where(u => u.Popular).OrderBy(u => u.Id).ToList().FindIndex(u => data.TradesOf(u.Id).Count == 0) + "]");
                run.Run("tap UIViewOtherUserInfo.OnClickProfit");
                screen = run.Run("show");
                Assert.Empty(Texts(screen, "dzpName").Concat(Texts(screen, "GoodsName")));
                run.Run("tap UIViewOtherUserProfit.OnClickReturn");
                run.Run("tap UIViewMarketIndexPanel.StampsPopularList[1]");
                run.Run("tap UIViewOtherUserInfo.OnOpenUserSelfOptionClickHandler");
                // Another user's self-select list is expected in its stored option order,
                // unsorted, unlike the price-sorted list in the first test.
                List<Goods> options = other.Options.Select(data.GoodsById).ToList();
                screen = From(run.Run("show"), "UIViewUserSelfOption");
                Assert.Equal(options.Select(g => g.Name), Texts(screen, "TitleLabel"));
                Assert.Equal(options.Select(g => g.Recent.ToString()), Texts(screen, "CurPriceLabel"));
                run.Run("tap UIViewItemSelfOption#1");
                Assert.Equal(options[0].Name, Texts(From(run.Run("show"), "UIViewGoodsMarket"), "NameLabel")[0]);
            }
        }

        /// <summary>Types into the trade page's fields, taps OK and returns the tip it shows (left open).</summary>
        static string Tip(AppRun run, params string[] fields)
        {
            // Each entry is a field name, optionally followed by a space and text, and is typed as
            // given. An entry with no text, such as "inputPrice", sends the bare command.
            foreach (string field in fields)
            {
                run.Run("type UIViewGoodsProfitChangeInfo." + field);
            }
            run.Run("tap UIViewGoodsProfitChangeInfo.OnClickOKButton");
            // Only the first tip text is returned. The tip stays open, so callers tap
            // OnClickTipsButton or go back before going on.
            return Texts(From(run.Run("show"), "UIViewGoodsProfitChangeInfo"), "tipsLabel")[0];
        }
    }
}
