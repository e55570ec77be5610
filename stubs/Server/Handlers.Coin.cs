// Stand-in for the app server's red-coin actions: the wallet and sign-in, the coin history, the shop's goods, delivery
// addresses and exchanges.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>Interlocutioncomment values of the coin message (portal 78).</summary>
        const int CoinNone = 0;
        const int CoinSignIn = 4;
        const int CoinExchange = 6;

        /// <summary>
        /// Moves a user's red coins by change and appends the movement to the user's coin history (sign-in, tips, exchanges).
        /// </summary>
        CoinRecord ChangeCoins(User user, int change, string title, string content = "")
        {
            user.Coins += change;
            CoinRecord record = new CoinRecord
            {
                Id = Data.CoinRecords.Count == 0 ? 1 : Data.CoinRecords.Max(c => c.Id) + 1,
                UserId = user.Id,
                Title = title,
                Content = content,
                Change = change,
                MinutesAgo = MinutesAgoNow(),
            };
            Data.CoinRecords.Add(record);
            return record;
        }

        /// <summary>The coin message: the change, the user's new total and a tip to show (empty for none).</summary>
        static JsonObject CoinMessage(User user, int type, int change, string tips)
        {
            JsonObject msg = Msg(78);
            msg["num"] = change;
            msg["money"] = user.Coins;
            msg["tips"] = tips;
            msg["type"] = type;
            return msg;
        }

        double MinutesAgoNow()
        {
            return (Now - DateTime.Now).TotalMinutes;
        }

        JsonNode MyCoin(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            JsonObject msg = Msg(77);
            msg["issignin"] = r.User.SignedToday;
            msg["num"] = r.User.Coins;
            return msg;
        }

        /// <summary>Once a day: the sign-in coins go to the user and into the history.</summary>
        JsonNode SignIn(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            if (r.User.SignedToday)
            {
                return CoinMessage(r.User, CoinNone, 0, "今天已经签到过了");
            }
            r.User.SignedToday = true;
            ChangeCoins(r.User, Data.SignInCoins, "每日签到");
            return CoinMessage(r.User, CoinSignIn, Data.SignInCoins, "签到成功,红币+" + Data.SignInCoins);
        }

        /// <summary>The shop's goods by id, num a page; page counts from 1 and comes back as asked.</summary>
        JsonNode ShopGoodsList(Request r)
        {
            int num = Math.Max(1, r.Int("num", 16));
            int page = Math.Max(1, r.Int("page", 1));
            List<ShopGoods> all = Data.ShopGoods.OrderBy(g => g.Id).ToList();
            JsonObject msg = Msg(100);
            msg["l"] = Items(all.Skip((page - 1) * num).Take(num), g => ShopGoodsItem(r, g));
            msg["hasmore"] = all.Count > page * num;
            msg["page"] = page;
            return msg;
        }

        JsonObject ShopGoodsItem(Request r, ShopGoods g)
        {
            return new JsonObject
            {
                ["id"] = g.Id,
                ["title"] = g.Title,
                ["content"] = g.Content,
                ["tips"] = g.Tips,
                ["money"] = g.Price,
                ["url2"] = r.Url(g.Image),
                ["url"] = r.Url(g.DetailImage),
                ["url3"] = r.Url(g.SoldOutImage),
                ["isdown"] = g.Down,
                ["luckdraw"] = g.Stock <= 0,
            };
        }

        /// <summary>The user's coin movements, newest first; id is the last one the client has (0 = first page).</summary>
        JsonNode CoinHistory(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            IEnumerable<CoinRecord> records = Data.CoinRecords.Where(c => c.UserId == r.User.Id)
                .OrderBy(c => c.MinutesAgo).ThenByDescending(c => c.Id);
            bool more;
            List<CoinRecord> page = Page(records, c => c.Id, r.Int("id"), r.Int("num", 10), out more);
            JsonObject msg = Msg(90);
            msg["list"] = Items(page, c => new JsonObject
            {
                ["id"] = c.Id,
                ["labe"] = c.Title,
                ["content"] = c.Content,
                ["mtime"] = Millis(c.MinutesAgo),
                ["mnum"] = c.Change,
            });
            msg["hasmore"] = more;
            return msg;
        }

        /// <summary>
        /// Exchanges num of a shop goods for coins, sent to the address in the form; refused (num 0) when the goods is down,
        /// short of stock or costs more than the user has.
        /// </summary>
        JsonNode Exchange(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            ShopGoods goods = Data.ShopGoodsById(r.Int("gid"));
            int num = r.Int("info.num");
            JsonObject result = Msg(101);
            if (goods == null || goods.Down || num <= 0 || num > goods.Stock || goods.Price * num > r.User.Coins)
            {
                result["num"] = 0;
                return result;
            }
            goods.Stock -= num;
            ChangeCoins(r.User, -goods.Price * num, "兑换", goods.Title);
            Data.ShopOrders.Add(new ShopOrder
            {
                Id = Data.ShopOrders.Count == 0 ? 1 : Data.ShopOrders.Max(o => o.Id) + 1,
                UserId = r.User.Id,
                GoodsId = goods.Id,
                Price = goods.Price,
                Num = num,
                Name = r.Str("info.username"),
                Phone = r.Str("info.telephone"),
                Zipcode = r.Str("info.zipcode"),
                Address = r.Str("info.adress"),
                MinutesAgo = MinutesAgoNow(),
            });
            result["num"] = num;
            return new JsonArray { CoinMessage(r.User, CoinExchange, -goods.Price * num, string.Empty), result };
        }

        /// <summary>The user's exchanges, newest first; eid is the last one the client has (0 = first page).</summary>
        JsonNode ExchangeHistory(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            IEnumerable<ShopOrder> orders = Data.ShopOrders.Where(o => o.UserId == r.User.Id)
                .OrderBy(o => o.MinutesAgo).ThenByDescending(o => o.Id);
            bool more;
            List<ShopOrder> page = Page(orders, o => o.Id, r.Int("eid"), r.Int("num", 10), out more);
            JsonObject msg = Msg(102);
            msg["list"] = Items(page, o =>
            {
                ShopGoods goods = Data.ShopGoodsById(o.GoodsId) ?? new ShopGoods();
                // the client pages on id and tells rows apart by eid: both are the exchange's
                return new JsonObject
                {
                    ["id"] = o.Id,
                    ["eid"] = o.Id,
                    ["goodsid"] = o.GoodsId,
                    ["title"] = goods.Title,
                    ["money"] = o.Price,
                    ["num"] = o.Num,
                    ["url2"] = r.Url(goods.Image),
                    ["url"] = r.Url(goods.DetailImage),
                    ["createTime"] = Millis(o.MinutesAgo),
                    ["username"] = o.Name,
                    ["telephone"] = o.Phone,
                    ["zipcode"] = o.Zipcode,
                    ["adress"] = o.Address,
                };
            });
            msg["hasmore"] = more;
            return msg;
        }

        /// <summary>The user's addresses, the default first (type 0 list, 1 added, 2 edited, 3 deleted).</summary>
        JsonObject AddressList(User user, int type)
        {
            JsonObject msg = Msg(131);
            msg["type"] = type;
            msg["adrs"] = Items(Data.Addresses.Where(a => a.UserId == user.Id).OrderByDescending(a => a.Default).ThenBy(a => a.Id), a => new JsonObject
            {
                ["id"] = a.Id,
                ["username"] = a.Name,
                ["telephone"] = a.Phone,
                ["zipcode"] = a.Zipcode,
                ["adress"] = a.Text,
                ["isdefault"] = a.Default,
            });
            return msg;
        }

        JsonNode Addresses(Request r)
        {
            return r.User == null ? Common(ResultCode.Unlogin) : AddressList(r.User, 0);
        }

        Address UserAddress(Request r, string key)
        {
            int id = r.Int(key);
            return Data.Addresses.Find(a => a.Id == id && a.UserId == r.User.Id);
        }

        JsonNode SetDefaultAddress(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            Address chosen = UserAddress(r, "id");
            if (chosen == null)
            {
                return Common(ResultCode.OperateFailed);
            }
            foreach (Address a in Data.Addresses.Where(a => a.UserId == r.User.Id))
            {
                a.Default = a == chosen;
            }
            return AddressList(r.User, 0);
        }

        JsonNode DeleteAddress(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            Address gone = UserAddress(r, "id");
            if (gone == null)
            {
                return Common(ResultCode.OperateFailed);
            }
            Data.Addresses.Remove(gone);
            return AddressList(r.User, 3);
        }

        /// <summary>adress.id 0 adds an address (the first one becomes the default), else edits that one.</summary>
        JsonNode SaveAddress(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            Address address;
            if (r.Int("adress.id") == 0)
            {
                address = new Address
                {
                    Id = Data.Addresses.Count == 0 ? 1 : Data.Addresses.Max(a => a.Id) + 1,
                    UserId = r.User.Id,
                    Default = !Data.Addresses.Any(a => a.UserId == r.User.Id),
                };
                Data.Addresses.Add(address);
            }
            else
            {
                address = UserAddress(r, "adress.id");
                if (address == null)
                {
                    return Common(ResultCode.OperateFailed);
                }
            }
            address.Name = Uri.UnescapeDataString(r.Str("adress.username"));
            address.Phone = Uri.UnescapeDataString(r.Str("adress.telephone"));
            address.Zipcode = Uri.UnescapeDataString(r.Str("adress.zipcode"));
            address.Text = Uri.UnescapeDataString(r.Str("adress.adress"));
            return AddressList(r.User, r.Int("adress.id") == 0 ? 1 : 2);
        }
    }
}
