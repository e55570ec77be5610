/*
 * Drives the 我的红币 screens through an AppRun with script commands ("tap", "show", "drag", "type",
 * "wait") and checks the text dump returned by "show" against the seeded ServerData. Most tests
 * begin with OpenWallet. It picks a user by whether they have shop orders, records the balance,
 * logs in and opens the wallet. The tests then compare balances, goods, coin records, addresses
 * and orders on screen with the server objects. Where they read values the server changes, they
 * take a lock on the data.
 */
using System.Linq;
using StandIn;
using Xunit;
using static E.Tests.Show;

namespace E.Tests
{
    /// <summary>The red-coin wallet, sign-in, coin history, the shop, addresses and exchanges (我的 → 我的红币).</summary>
    public class CoinTest
    {
        /// <summary>Logs in as the first user who made an exchange (or who made none) and opens 我的红币; coins is the balance before.</summary>
        static AppRun OpenWallet(bool exchanged, out User user, out int coins)
        {
            AppRun run = new AppRun();
            ServerData data = run.Server.Data;
            // Picks the first user whose "has any order" flag equals exchanged: true finds a user
            // with at least one order, false a user with none. First throws if no user fits.
            user = data.Users.First(u => data.ShopOrders.Any(o => o.UserId == u.Id) == exchanged);
            // Read before login, so later checks can compute the expected balance as this value
            // plus the sign-in coins or minus a purchase.
            coins = user.Coins;
            run.Login(user);
            run.Run("tap UIViewUserInfo.OnMyCoinClickHandler");
            return run;
        }

        /// <summary>Opens the shop goods of the grid's row and adds num of it.</summary>
        static string OpenGoods(AppRun run, int row, int num)
        {
            // Row numbers in view names start at 1, so callers pass a list index plus one.
            run.Run("tap UIViewItemHBGoodsList#" + row + ".OnClickItemHandler");
            // Each add tap raises the quantity by one from zero; the goods test expects "num" 2
            // after two taps.
            for (int i = 0; i < num; i++)
            {
                run.Run("tap UIViewHBGoodsDetailsPanel.OnClickAddHandler");
            }
            return run.Run("show");
        }

        [Fact]
        public void WalletShowsBalanceGoodsAndAdAndSignInAddsTheServersCoins()
        {
            User user;
            int coins;
            // Needs a user who has not signed in today, since the sign sprite must be visible
            // first.
            using (AppRun run = OpenWallet(false, out user, out coins))
            {
                ServerData data = run.Server.Data;
                string screen = run.Run("show");
                Assert.Contains(Label("myCoinNum", coins), screen);
                Assert.Contains("  sign UISprite", screen);
                // The grid has one row for each shop goods item.
                Assert.Equal(data.ShopGoods.Count, Count(screen, "UIViewItemHBGoodsList"));
                Assert.Contains(run.Server.BaseUrl + data.ShopGoods[0].Image, screen);
                // Exactly one small ad of the MyCoin type must exist, or Single throws.
                Activity ad = data.Activities.Single(a => a.Slot == "small" && a.SmallType == (int)ESmallAdvType.MyCoin);
                Assert.Contains("  Image UITexture \"" + run.Server.BaseUrl + ad.BigPhoto + "\"", screen);

                // Signing in adds data.SignInCoins to the shown balance and swaps the sign sprite
                // for unSign.
                run.Run("tap UIViewMyCoinPanel.OnClickSigninHandler");
                screen = run.Run("show");
                Assert.Contains(Label("myCoinNum", coins + data.SignInCoins), screen);
                Assert.Contains("  unSign UISprite", screen);
                Assert.DoesNotContain("  sign UISprite", screen);

                // Tapping the ad opens a web view page.
                run.Run("tap UIViewMyCoinPanel.OnClickGuangGaoHandler");
                Assert.Contains("UIViewUniWebView#1", run.Run("show"));
            }
        }

        [Fact]
        public void SignInTwiceOnADayGivesCoinsOnce()
        {
            User user;
            int coins;
            using (AppRun run = OpenWallet(false, out user, out coins))
            {
                // Signs in, dismisses the tip and signs in again. The balance, the user's coins
                // and the single record created now (MinutesAgo 0 or less) show the coins were
                // added only once.
                run.Run("tap UIViewMyCoinPanel.OnClickSigninHandler");
                run.Run("tap UIViewCommonTips.OnSureClick");
                run.Run("tap UIViewMyCoinPanel.OnClickSigninHandler");
                int signed = coins + run.Server.Data.SignInCoins;
                Assert.Contains(Label("myCoinNum", signed), run.Run("show"));
                // Locked because these values are written on the server side while the app runs.
                lock (run.Server.Data)
                {
                    Assert.Equal(signed, user.Coins);
                    Assert.Single(run.Server.Data.CoinRecords, c => c.UserId == user.Id && c.MinutesAgo <= 0);
                }
            }
        }

        [Fact]
        public void CoinHistoryShowsTheSignInFirstAndLoadsMore()
        {
            User user;
            int coins;
            using (AppRun run = OpenWallet(true, out user, out coins))
            {
                // Signing in first makes the newest record the sign-in. It is appended to
                // CoinRecords, so Last() is that record.
                run.Run("tap UIViewMyCoinPanel.OnClickSigninHandler");
                run.Run("tap UIViewCommonTips.OnSureClick");
                run.Run("tap UIViewMyCoinPanel.OnClickDetailHandler");
                string screen = run.Run("show");
                CoinRecord signIn = run.Server.Data.CoinRecords.Last();
                // The time is the server's Now minus MinutesAgo, with two spaces between date and
                // time. A record 30 minutes old shows the time 30 minutes before Now.
                string time = run.Server.Now.AddMinutes(-signIn.MinutesAgo).ToString("yyyy-MM-dd  HH:mm");
                // Gains are shown in colour fb6362 with a leading "+". Spending uses 008f89 and
                // the negative number as is.
                Assert.Equal(Label("time", time) + "\n" + Label("content", signIn.Title) + "\n" + Label("changNum", "[fb6362]+" + signIn.Change) + "\n",
                    View(screen, "UIViewItemCoinDetailList#1"));
                // The first page holds 10 rows, and dragging up loads the rest until every record
                // of the user is listed.
                Assert.Equal(10, Count(screen, "UIViewItemCoinDetailList"));

                run.Run("drag UIViewMyDetailPanel.ScrollView up");
                screen = run.Run("show");
                Assert.Equal(run.Server.Data.CoinRecords.Count(c => c.UserId == user.Id), Count(screen, "UIViewItemCoinDetailList"));
                CoinRecord spent = run.Server.Data.CoinRecords.First(c => c.UserId == user.Id && c.Change < 0);
                // A spending row shows its title and content joined without a separator.
                Assert.Contains(Label("content", spent.Title + spent.Content) + "\n" + Label("changNum", "[008f89]" + spent.Change), screen);
            }
        }

        [Fact]
        public void GoodsPageShowsTheGoodsAndCountsTheQuantity()
        {
            User user;
            int coins;
            using (AppRun run = OpenWallet(true, out user, out coins))
            {
                ShopGoods goods = run.Server.Data.ShopGoods[0];
                // Row 1 is expected to be ShopGoods[0], so the grid follows the list order here.
                string screen = OpenGoods(run, 1, 2);
                Assert.Contains("  image UITexture \"" + run.Server.BaseUrl + goods.DetailImage + "\"", screen);
                Assert.Contains(Label("title", goods.Title), screen);
                Assert.Contains(Label("price1", goods.Price), screen);
                Assert.Contains(Label("detailsLabel", goods.Content), screen);
                // A quantity above zero leaves the button without the "disabled" mark.
                Assert.Contains(Label("num", 2) + "\n  button UIButton\n", screen);
                Assert.Contains(Label("changLabel", "立即兑换"), screen);

                run.Run("tap UIViewHBGoodsDetailsPanel.OnClickRemoveHandler");
                run.Run("tap UIViewHBGoodsDetailsPanel.OnClickRemoveHandler");
                run.Run("tap UIViewHBGoodsDetailsPanel.OnClickRemoveHandler");
                // Three removes from 2 stop at 0, not -1, and zero disables the button.
                Assert.Contains(Label("num", 0) + "\n  button UIButton \"disabled\"", run.Run("show"));
            }
        }

        [Fact]
        public void GoodsButtonRefusesTooFewCoinsGoodsDownAndSoldOut()
        {
            User user;
            int coins;
            using (AppRun run = OpenWallet(false, out user, out coins))
            {
                // Sorted by Id so that an index plus one matches the grid row.
                ShopGoods[] goods = run.Server.Data.ShopGoods.OrderBy(g => g.Id).ToArray();
                // The first goods that is listed and in stock but costs more than the balance, so
                // price alone blocks it.
                int dear = System.Array.FindIndex(goods, g => g.Price > coins && !g.Down && g.Stock > 0);
                int down = System.Array.FindIndex(goods, g => g.Down);
                int soldOut = System.Array.FindIndex(goods, g => g.Stock == 0);
                // Each case opens the goods, checks the disabled button and the reason text, then
                // returns.
                foreach (var (row, text) in new[] { (dear, "红币不足"), (down, "已下架"), (soldOut, "已兑完") })
                {
                    string screen = OpenGoods(run, row + 1, 1);
                    Assert.Contains("  button UIButton \"disabled\"", screen);
                    Assert.Contains(Label("changLabel", text), screen);
                    run.Run("tap UIViewHBGoodsDetailsPanel.OnReturnClickHandler");
                    // The wait lets the page close before the next goods opens.
                    run.Run("wait 1");
                }
            }
        }

        [Fact]
        public void ExchangeTakesCoinsAndStockAndClosesTheOrderPages()
        {
            User user;
            int coins;
            using (AppRun run = OpenWallet(true, out user, out coins))
            {
                ServerData data = run.Server.Data;
                ShopGoods goods = data.ShopGoods[0];
                int stock = goods.Stock;
                // Two units of the first goods, then the first address in the selection list.
                OpenGoods(run, 1, 2);
                run.Run("tap UIViewHBGoodsDetailsPanel.OnClickSureHandler");
                run.Run("tap UIViewItemAddressList#1.OnClickItemHandler");
                Address address = data.Addresses.First(a => a.UserId == user.Id && a.Default);
                // The order page must show the user's default address, which implies the default
                // sits in row 1.
                Assert.Contains(Label("address", address.Text), run.Run("show"));
                run.Run("tap UIViewHBGoodsInfortionPanel.OnClickSureHandler");
                string screen = run.Run("show");
                Assert.Contains(Label("TipsLabel", "红币兑换商品成功"), screen);
                // The balance drops by twice the price; a price of 50 takes 100 coins.
                Assert.Contains(Label("myCoinNum", coins - 2 * goods.Price), screen);
                lock (data)
                {
                    Assert.Equal(stock - 2, goods.Stock);
                    ShopOrder order = data.ShopOrders.Last();
                    // The newest order must carry the user, the goods, quantity 2 and the chosen
                    // address's name and text.
                    Assert.Equal((user.Id, goods.Id, 2, address.Name, address.Text), (order.UserId, order.GoodsId, order.Num, order.Name, order.Address));
                }

                // Confirming the success tip closes the order, address selection and goods detail
                // pages together.
                run.Run("tap UIViewCommonTips.OnSureClick");
                run.Run("wait 1");
                screen = run.Run("show");
                Assert.DoesNotContain("UIViewHBGoodsInfortionPanel", screen);
                Assert.DoesNotContain("UIViewSelectAddressPanel", screen);
                Assert.DoesNotContain("UIViewHBGoodsDetailsPanel", screen);

                run.Run("tap UIViewMyCoinPanel.OnClickDetailHandler");
                // The newest history row is the exchange: "兑换" plus the title, and minus the total
                // cost.
                Assert.Contains(Label("content", "兑换" + goods.Title) + "\n" + Label("changNum", "[008f89]-" + 2 * goods.Price),
                    View(run.Run("show"), "UIViewItemCoinDetailList#1"));
            }
        }

        [Fact]
        public void ExchangeTheServerRefusesShowsTheFailure()
        {
            User user;
            int coins;
            using (AppRun run = OpenWallet(true, out user, out coins))
            {
                ShopGoods goods = run.Server.Data.ShopGoods[0];
                OpenGoods(run, 1, 1);
                run.Run("tap UIViewHBGoodsDetailsPanel.OnClickSureHandler");
                run.Run("tap UIViewItemAddressList#1.OnClickItemHandler");
                lock (run.Server.Data)
                {
                    // Stock is cleared after the pages are open, so the client still allows the
                    // order and the server refuses it.
                    goods.Stock = 0;
                }
                run.Run("tap UIViewHBGoodsInfortionPanel.OnClickSureHandler");
                string screen = run.Run("show");
                Assert.Contains(Label("TipsLabel", "红币兑换商品失败"), screen);
                // A refused exchange leaves the balance unchanged and creates no order for the
                // user now.
                Assert.Contains(Label("myCoinNum", coins), screen);
                Assert.DoesNotContain(run.Server.Data.ShopOrders, o => o.UserId == user.Id && o.MinutesAgo <= 0);
            }
        }

        [Fact]
        public void AddressListSetsTheDefaultDeletesAndEdits()
        {
            User user;
            int coins;
            using (AppRun run = OpenWallet(false, out user, out coins))
            {
                ServerData data = run.Server.Data;
                // Opens the first goods that the user can afford, that is in stock and that is
                // listed, as a 1-based row.
                OpenGoods(run, data.ShopGoods.FindIndex(g => g.Price <= coins && g.Stock > 0 && !g.Down) + 1, 1);
                run.Run("tap UIViewHBGoodsDetailsPanel.OnClickSureHandler");
                // OrderByDescending on the bool puts the default first, so addresses[0] is the
                // current default and addresses[1] the next one.
                Address[] addresses = data.Addresses.Where(a => a.UserId == user.Id).OrderByDescending(a => a.Default).ToArray();
                string screen = run.Run("show");
                Assert.Contains(Label("userName", addresses[0].Name) + "\n" + Label("userPhone", addresses[0].Phone), View(screen, "UIViewItemAddressList#1"));
                Assert.Contains(Label("defaultLabel", "默认地址") + "\n  defaultButton UIButton \"disabled\"", View(screen, "UIViewItemAddressList#1"));
                Assert.Contains(Label("defaultLabel", "设为默认"), View(screen, "UIViewItemAddressList#2"));

                // Making row 2 the default moves it to row 1.
                run.Run("tap UIViewItemAddressList#2.OnClickSetDefaultHandler");
                screen = run.Run("show");
                Assert.Contains(Label("userName", addresses[1].Name), View(screen, "UIViewItemAddressList#1"));
                Assert.Contains(Label("defaultLabel", "默认地址"), View(screen, "UIViewItemAddressList#1"));

                // Row 2 is now the former default; deleting it also removes it from the server
                // data.
                run.Run("tap UIViewItemAddressList#2.OnClickDeleteHandler");
                screen = run.Run("show");
                Assert.DoesNotContain("UIViewItemAddressList#2", screen);
                Assert.DoesNotContain(data.Addresses, a => a.Id == addresses[0].Id);

                run.Run("tap UIViewItemAddressList#1.OnClickEditorHandler");
                Assert.Contains("  addressInput UIInput \"" + addresses[1].Text + "\"", run.Run("show"));
                // Text with spaces and "&" is typed as one value.
                run.Run("type UIViewEditorAddressPanel.addressInput 南京市秦淮区夫子庙1号 & 2号");
                run.Run("tap UIViewEditorAddressPanel.OnClickSureHandler");
                run.Run("wait 1");
                screen = run.Run("show");
                Assert.Contains(Label("address", "南京市秦淮区夫子庙1号 & 2号"), View(screen, "UIViewItemAddressList#1"));
                // After saving, the order page shows the edited address. The server object held in
                // addresses[1] has the new text.
                Assert.Contains("UIViewHBGoodsInfortionPanel#1", screen);
                Assert.Contains(Label("address", "南京市秦淮区夫子庙1号 & 2号"), View(screen, "UIViewHBGoodsInfortionPanel#1"));
                Assert.Equal("南京市秦淮区夫子庙1号 & 2号", addresses[1].Text);
            }
        }

        [Fact]
        public void NewAddressNeedsEveryFieldThenOpensTheOrder()
        {
            User user;
            int coins;
            using (AppRun run = OpenWallet(true, out user, out coins))
            {
                OpenGoods(run, 1, 1);
                run.Run("tap UIViewHBGoodsDetailsPanel.OnClickSureHandler");
                run.Run("tap UIViewSelectAddressPanel.OnClickNewAddressHandler");
                // Each tuple holds an input name, the value to type and the tip expected while
                // that field is still empty, in the order the panel checks them.
                var fields = new[] { ("userNameInput", "李四", "联系人不能为空"), ("telephoneInput", "13700000000", "电话不能为空"), ("zipcodeInput", "100000", "邮编不能为空"), ("addressInput", "北京市东城区长安街1号", "地址不能为空") };
                // Each round submits, expects the tip for the first empty field, dismisses it and
                // fills that field; after four rounds every field is set.
                foreach (var (input, text, tip) in fields)
                {
                    run.Run("tap UIViewEditorAddressPanel.OnClickSureHandler");
                    Assert.Contains(Label("TipsLabel", tip), run.Run("show"));
                    run.Run("tap UIViewCommonTips.OnSureClick");
                    run.Run("wait 1");
                    run.Run("type UIViewEditorAddressPanel." + input + " " + text);
                }
                run.Run("tap UIViewEditorAddressPanel.OnClickSureHandler");
                run.Run("wait 1");
                string screen = run.Run("show");
                Assert.DoesNotContain("UIViewEditorAddressPanel", screen);
                Assert.Contains(Label("userName", "李四") + "\n" + Label("telephone", "13700000000") + "\n" + Label("zipcode", "100000") + "\n" + Label("address", "北京市东城区长安街1号"),
                    View(screen, "UIViewHBGoodsInfortionPanel#1"));
                // The new address is appended, so Last() is the one just saved.
                Address added = run.Server.Data.Addresses.Last();
                Assert.Equal((user.Id, "李四", "13700000000", "100000", "北京市东城区长安街1号"), (added.UserId, added.Name, added.Phone, added.Zipcode, added.Text));
            }
        }

        [Fact]
        public void ExchangeHistoryListsTheExchangesAndOpensTheDetails()
        {
            User user;
            int coins;
            using (AppRun run = OpenWallet(true, out user, out coins))
            {
                // Single requires the chosen user to have exactly one order.
                ShopOrder order = run.Server.Data.ShopOrders.Single(o => o.UserId == user.Id);
                ShopGoods goods = run.Server.Data.ShopGoodsById(order.GoodsId);
                run.Run("tap UIViewMyCoinPanel.OnClickExchangeHistoryHandler");
                // The row price comes from the order, not from the goods.
                Assert.Equal("  image UITexture \"" + run.Server.BaseUrl + goods.Image + "\"\n" + Label("title", goods.Title) + "\n" + Label("jiage", order.Price) + "\n"
                    + Label("num", "[808080ff]已兑换[e03e3fff]" + order.Num + "[808080ff]个"), View(run.Run("show"), "UIViewExchangeHistoryList#1").TrimEnd());

                run.Run("tap UIViewExchangeHistoryList#1.OnClickItemHandler");
                // Details show unpadded date parts, so 9:05:07 appears as 9:5:7.
                System.DateTime t = run.Server.Now.AddMinutes(-order.MinutesAgo);
                string details = View(run.Run("show"), "UIViewExchangeDetailsPanel#1");
                Assert.Contains(Label("goodsName", goods.Title) + "\n" + Label("price", order.Price) + "\n" + Label("num", order.Num) + "\n"
                    + Label("exchangeTime", t.Year + "-" + t.Month + "-" + t.Day + " " + t.Hour + ":" + t.Minute + ":" + t.Second) + "\n"
                    + Label("userName", order.Name) + "\n" + Label("telephone", order.Phone) + "\n" + Label("zipcode", order.Zipcode) + "\n" + Label("address", order.Address), details);

                // Returning to the index closes the details and leaves the wallet page open.
                run.Run("tap UIViewExchangeDetailsPanel.OnClickReturnIndexHandler");
                run.Run("wait 1");
                string screen = run.Run("show");
                Assert.DoesNotContain("UIViewExchangeDetailsPanel", screen);
                Assert.Contains("UIViewMyCoinPanel#1", screen);

                // Removing the only order and pulling down to refresh must bring up the empty
                // sign.
                run.Server.Data.ShopOrders.Remove(order);
                run.Run("drag UIViewExchangeHistoryPanel.ScrollView down");
                screen = run.Run("show");
                Assert.Contains("  nullTrans Transform", screen);
                Assert.DoesNotContain("UIViewExchangeHistoryList#1", screen);
            }
        }

        [Fact]
        public void ExchangeHistoryWithoutExchangesShowsTheEmptySign()
        {
            User user;
            int coins;
            using (AppRun run = OpenWallet(false, out user, out coins))
            {
                // A user without orders sees the empty sign and no history rows.
                run.Run("tap UIViewMyCoinPanel.OnClickExchangeHistoryHandler");
                string screen = run.Run("show");
                Assert.Contains("  nullTrans Transform", screen);
                Assert.DoesNotContain("UIViewExchangeHistoryList#1", screen);
            }
        }
    }
}
