// Stand-in for the app server's market actions: quotes that move a step each time they are served, the day's minute line,
// K lines, deals and everything derived from them, computed from a goods' stored quote; self-select, price alerts, board order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>Minute points of a trading day: every 5 minutes of 9:30-11:30 and 13:00-15:00.</summary>
        const int DayPoints = 48;
        const int KDays = 60;
        const int KWeeks = 30;
        const int KMonths = 12;
        const int DealsPerDay = DayPoints;

        /// <summary>One step of a quote, in thousandths of yesterday's close; also the daily moves of the K line, in tenths of a percent.</summary>
        static readonly int[] Steps = { 3, -2, 1, 4, -3, -1, 2, -4, 5, -2, 1, -1, 3 };
        static readonly int[] Volumes = { 7, 3, 12, 5, 9, 2, 15, 6, 4, 11, 8, 1 };

        /// <summary>Moves the quote of a goods of an open exchange one step, within the exchange's 10% limit.</summary>
        void Tick(Goods g)
        {
            Exchange exchange = Data.ExchangeById(g.DzpId);
            if (exchange == null || !exchange.Open)
            {
                return;
            }
            int step = Steps[(g.Ticks++ + g.Id) % Steps.Length];
            double price = Round2(g.Recent + g.YdClose * step / 1000.0);
            g.Recent = Math.Clamp(price, Round2(g.YdClose * 0.9), Round2(g.YdClose * 1.1));
            g.Top = Math.Max(g.Top, g.Recent);
            g.Bottom = Math.Min(g.Bottom, g.Recent);
            g.DealCount += Volumes[g.Ticks % Volumes.Length] * Math.Max(1, g.DealCount / 10000);
        }

        JsonObject TickedGoodsItem(Goods g)
        {
            Tick(g);
            return GoodsItem(g);
        }

        /// <summary>A bar of a trading day, days before today (0 = today's quote).</summary>
        sealed class DayBar
        {
            public DateTime Day;
            public double Open, High, Low, Close, PrevClose;
            public int Amount;
        }

        /// <summary>Daily bars, today first: today from the quote, earlier closes walked back from yesterday's close.</summary>
        List<DayBar> DailyBars(Goods g, int count)
        {
            List<DayBar> bars = new List<DayBar>();
            double close = g.YdClose;
            DateTime day = Now.Date;
            bars.Add(new DayBar { Day = day, Open = g.Open, High = g.Top, Low = g.Bottom, Close = g.Recent, PrevClose = g.YdClose, Amount = g.DealCount });
            for (int k = 1; k < count; k++)
            {
                day = PreviousTradingDay(day);
                int move = Steps[(k + g.Id) % Steps.Length];
                double prev = Round2(close / (1 + move / 100.0));
                double open = Round2(prev * (1 + Steps[(k + g.Id + 5) % Steps.Length] / 1000.0));
                bars.Add(new DayBar
                {
                    Day = day,
                    Open = open,
                    Close = close,
                    PrevClose = prev,
                    High = Round2(Math.Max(open, close) * 1.01),
                    Low = Round2(Math.Min(open, close) * 0.99),
                    Amount = g.DealCount * (6 + Volumes[(k + g.Id) % Volumes.Length]) / 10,
                });
                close = prev;
            }
            return bars;
        }

        static DateTime PreviousTradingDay(DateTime day)
        {
            do
            {
                day = day.AddDays(-1);
            }
            while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday);
            return day;
        }

        /// <summary>Bars of size days each (a week 5, a month 20), newest first.</summary>
        List<DayBar> JoinBars(List<DayBar> daily, int size)
        {
            List<DayBar> joined = new List<DayBar>();
            for (int start = 0; start + size <= daily.Count; start += size)
            {
                List<DayBar> part = daily.GetRange(start, size);
                joined.Add(new DayBar
                {
                    Day = part[part.Count - 1].Day,
                    Open = part[part.Count - 1].Open,
                    Close = part[0].Close,
                    PrevClose = part[part.Count - 1].PrevClose,
                    High = part.Max(b => b.High),
                    Low = part.Min(b => b.Low),
                    Amount = part.Sum(b => b.Amount),
                });
            }
            return joined;
        }

        /// <summary>The minute line of a day's bar: from its open to its close, every point within the day's high and low.</summary>
        List<JsonObject> MinutePoints(Goods g, DayBar bar)
        {
            List<JsonObject> points = new List<JsonObject>();
            double sum = 0;
            for (int i = 0; i < DayPoints; i++)
            {
                double line = bar.Open + (bar.Close - bar.Open) * i / (DayPoints - 1);
                double wiggle = i == 0 || i == DayPoints - 1 ? 0 : (bar.High - bar.Low) * Steps[(i + g.Id) % Steps.Length] / 20.0;
                double price = Round2(Math.Clamp(line + wiggle, bar.Low, bar.High));
                sum += price;
                points.Add(new JsonObject
                {
                    ["pricechangeratio"] = Round2(price - bar.PrevClose),
                    ["transactionprice"] = price,
                    ["transactioncount"] = bar.Amount / DayPoints * Volumes[(i + g.Id) % Volumes.Length] / 7,
                    ["mean"] = Round2(sum / (i + 1)),
                    ["date"] = Millis(PointTime(bar.Day, i)),
                });
            }
            return points;
        }

        static DateTime PointTime(DateTime day, int i)
        {
            return i < DayPoints / 2 ? day.AddHours(9.5).AddMinutes(5 * i) : day.AddHours(13).AddMinutes(5 * (i - DayPoints / 2));
        }

        /// <summary>Today's deals, one a minute point, newest first; the id counts from the first deal of the day.</summary>
        List<JsonObject> Deals(Goods g)
        {
            List<JsonObject> points = MinutePoints(g, DailyBars(g, 1)[0]);
            List<JsonObject> deals = new List<JsonObject>();
            for (int i = 0; i < DealsPerDay; i++)
            {
                deals.Add(new JsonObject
                {
                    ["id"] = i + 1,
                    ["goodsid"] = g.Id,
                    ["dealtime"] = points[i]["date"].GetValue<long>(),
                    ["dealprice"] = points[i]["transactionprice"].GetValue<double>(),
                    ["dealcount"] = points[i]["transactioncount"].GetValue<int>(),
                });
            }
            deals.Reverse();
            return deals;
        }

        static double DealPrice(JsonObject deal)
        {
            return deal["dealprice"].GetValue<double>();
        }

        static int DealCount(JsonObject deal)
        {
            return deal["dealcount"].GetValue<int>();
        }

        /// <summary>The goods a request names by the key, or null.</summary>
        Goods AskedGoods(Request r, string key)
        {
            return Data.GoodsById(r.Int(key));
        }

        JsonNode AllGoodsByDzp(Request r)
        {
            int dzpid = r.Int("dzpid");
            JsonObject msg = Msg(9);
            msg["goods"] = Items(Data.Goods.Where(g => g.DzpId == dzpid && g.Type == 0), TickedGoodsItem);
            return msg;
        }

        /// <summary>The goods named in id ("12_15_40").</summary>
        JsonNode GoodsMarketInfoById(Request r)
        {
            List<Goods> goods = new List<Goods>();
            foreach (string part in r.Str("id").Split('_', StringSplitOptions.RemoveEmptyEntries))
            {
                int id;
                Goods g = int.TryParse(part, out id) ? Data.GoodsById(id) : null;
                if (g != null)
                {
                    goods.Add(g);
                }
            }
            JsonObject msg = Msg(9);
            msg["goods"] = Items(goods, TickedGoodsItem);
            return msg;
        }

        /// <summary>The minute line of today (minType 0) or of minType trading days before.</summary>
        JsonNode MinuteData(Request r)
        {
            Goods g = AskedGoods(r, "goodsid");
            if (g == null)
            {
                return new JsonArray();
            }
            int type = Math.Clamp(r.Int("minType"), 0, 4);
            DayBar bar = DailyBars(g, type + 1)[type];
            JsonObject msg = Msg(8);
            msg["num"] = DayPoints;
            msg["ydclosingprice"] = bar.PrevClose;
            msg["goodsid"] = g.Id;
            msg["type"] = type;
            msg["data"] = Items(MinutePoints(g, bar), p => p);
            return msg;
        }

        JsonNode KDaily(Request r)
        {
            return KData(AskedGoods(r, "gd"), 3, 1, KDays);
        }

        JsonNode KWeek(Request r)
        {
            return KData(AskedGoods(r, "goodsid"), 4, 5, KWeeks);
        }

        JsonNode KMonth(Request r)
        {
            return KData(AskedGoods(r, "goodsid"), 5, 20, KMonths);
        }

        /// <summary>K bars (dataType: EKDealData Daily 3, Week 4, Month 5) of size days each, oldest first.</summary>
        JsonNode KData(Goods g, int dataType, int size, int count)
        {
            if (g == null)
            {
                return new JsonArray();
            }
            List<DayBar> bars = size == 1 ? DailyBars(g, count) : JoinBars(DailyBars(g, size * count), size);
            bars.Reverse();
            Func<DayBar, int, double> average = (b, n) =>
            {
                List<DayBar> last = bars.Take(bars.IndexOf(b) + 1).Reverse().Take(n).ToList();
                return Round2(last.Average(o => o.Close));
            };
            JsonObject msg = Msg(2);
            msg["goodsId"] = g.Id;
            msg["datas"] = Items(bars, b => new JsonObject
            {
                ["five"] = average(b, 5),
                ["ten"] = average(b, 10),
                ["thirty"] = average(b, 30),
                ["openprice"] = b.Open,
                ["topprice"] = b.High,
                ["lowprice"] = b.Low,
                ["closeprice"] = b.Close,
                ["avgprice"] = Round2((b.Open + b.High + b.Low + b.Close) / 4),
                ["changerate"] = g.Stock > 0 ? Round2(b.Amount * 100.0 / g.Stock) : 0,
                ["topdown"] = Round2(b.Close - b.PrevClose),
                ["topdownrate"] = b.PrevClose > 0 ? Round2((b.High - b.Low) / b.PrevClose * 100) : 0,
                ["amout"] = b.Amount,
                ["totalprice"] = Round2(b.Amount * (b.Open + b.Close) / 2),
                ["type"] = size,
                ["date"] = Millis(b.Day),
                ["dataType"] = dataType,
            });
            return msg;
        }

        /// <summary>The order book: five levels a price step (a thousandth of the price, at least 0.01) around the last price.</summary>
        JsonNode ThreeLevel(Request r)
        {
            Goods g = AskedGoods(r, "goodsId");
            if (g == null)
            {
                return new JsonArray();
            }
            double step = Math.Max(0.01, Round2(g.Recent / 1000));
            JsonObject info = new JsonObject { ["goodsId"] = g.Id };
            for (int level = 1; level <= 5; level++)
            {
                info["buyprice" + level] = Round2(g.Recent - step * level);
                info["sellprice" + level] = Round2(g.Recent + step * level);
                info["buycount" + level] = Volumes[(level + g.Ticks) % Volumes.Length] * 10;
                info["sellcount" + level] = Volumes[(level + g.Ticks + 3) % Volumes.Length] * 10;
            }
            JsonObject msg = Msg(26);
            msg["info"] = info;
            return msg;
        }

        /// <summary>Today's deals, newest first; id is the last deal the client has (0 = the newest page).</summary>
        JsonNode DealList(Request r)
        {
            Goods g = AskedGoods(r, "goodsId");
            List<JsonObject> deals = g == null ? new List<JsonObject>() : Deals(g);
            bool more;
            List<JsonObject> page = Page(deals, d => d["id"].GetValue<int>(), r.Int("id"), r.Int("num", 50), out more);
            JsonObject msg = Msg(33);
            msg["infos"] = Items(page, d => d);
            msg["hasmore"] = more;
            return msg;
        }

        /// <summary>
        /// Today's deals of at least count (成交量≥count); a negative count asks for a turnover of at least -count (成交额≥).
        /// Buy and sell count the deals at a higher and a lower price than the deal before.
        /// </summary>
        JsonNode BigDeals(Request r)
        {
            Goods g = AskedGoods(r, "goodsId");
            if (g == null)
            {
                return new JsonArray();
            }
            int count = r.Int("count");
            List<JsonObject> deals = Deals(g);
            List<JsonObject> big = deals.Where(d => count >= 0 ? DealCount(d) >= count : DealPrice(d) * DealCount(d) >= -count).ToList();
            Func<JsonObject, int> side = d =>
            {
                int before = deals.IndexOf(d) + 1;
                return before < deals.Count ? Math.Sign(DealPrice(d) - DealPrice(deals[before])) : 0;
            };
            int buy = big.Count(d => side(d) > 0), sell = big.Count(d => side(d) < 0);
            JsonObject msg = Msg(89);
            msg["yescloseprice"] = g.YdClose;
            msg["buy"] = buy;
            msg["sell"] = sell;
            msg["bd"] = new JsonObject
            {
                ["bigcount"] = big.Sum(DealCount),
                ["totalcount"] = deals.Sum(DealCount),
                ["bigprice"] = Round2(big.Sum(d => DealPrice(d) * DealCount(d))),
                ["totalprice"] = Round2(deals.Sum(d => DealPrice(d) * DealCount(d))),
            };
            // a buy goes out with a negative count, as the big-trade rows read it
            msg["infos"] = Items(big, d =>
            {
                JsonObject deal = (JsonObject)d.DeepClone();
                deal["dealcount"] = side(d) > 0 ? -DealCount(d) : DealCount(d);
                return deal;
            });
            return msg;
        }

        /// <summary>Today's volume at each price, with its share of the day's volume in percent.</summary>
        JsonNode PricePoints(Request r)
        {
            Goods g = AskedGoods(r, "goodsId");
            List<JsonObject> deals = g == null ? new List<JsonObject>() : Deals(g);
            int total = Math.Max(1, deals.Sum(DealCount));
            JsonObject msg = Msg(83);
            msg["list"] = Items(deals.GroupBy(DealPrice).OrderByDescending(p => p.Key), p => new JsonObject
            {
                ["price"] = p.Key,
                ["dealcount"] = p.Sum(DealCount),
                ["rate"] = Round2(p.Sum(DealCount) * 100.0 / total),
            });
            return msg;
        }

        /// <summary>
        /// The money that came in and out on a day: the turnover of the day's rising minutes is inflow, of the falling ones outflow;
        /// deals of at least twice the average volume are the main funds, the others retail.
        /// </summary>
        static double[] Flows(List<JsonObject> points)
        {
            double[] flows = new double[4];
            double average = points.Average(p => p["transactioncount"].GetValue<int>());
            for (int i = 1; i < points.Count; i++)
            {
                double price = points[i]["transactionprice"].GetValue<double>();
                int count = points[i]["transactioncount"].GetValue<int>();
                int side = price >= points[i - 1]["transactionprice"].GetValue<double>() ? 0 : 1;
                int main = count >= 2 * average ? 0 : 2;
                flows[main + side] += Round2(price * count);
            }
            return flows;
        }

        /// <summary>Five trading days of main and retail inflow and outflow, today first.</summary>
        JsonNode MovementCapital(Request r)
        {
            Goods g = AskedGoods(r, "gid");
            JsonObject msg = Msg(108);
            msg["list"] = Items(g == null ? new List<DayBar>() : DailyBars(g, 5), b =>
            {
                double[] f = Flows(MinutePoints(g, b));
                double all = Math.Max(1, f.Sum());
                return new JsonObject
                {
                    ["handletime"] = b.Day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    ["mainin"] = Round2(f[0]),
                    ["maininrate"] = Round2(f[0] * 100 / all),
                    ["mainout"] = -Round2(f[1]),
                    ["mainoutrate"] = Round2(f[1] * 100 / all),
                    ["minin"] = Round2(f[2]),
                    ["mininrate"] = Round2(f[2] * 100 / all),
                    ["minout"] = -Round2(f[3]),
                    ["minoutrate"] = Round2(f[3] * 100 / all),
                };
            });
            return msg;
        }

        /// <summary>Today's inflow and outflow of a goods, and how many goods of its exchange rise, fall, stand and are suspended.</summary>
        JsonNode MarketMentCapital(Request r)
        {
            Goods g = AskedGoods(r, "gid");
            if (g == null)
            {
                return new JsonArray();
            }
            List<Goods> goods = Data.Goods.Where(o => o.DzpId == g.DzpId && o.Type == 0).ToList();
            double[] f = Flows(MinutePoints(g, DailyBars(g, 1)[0]));
            JsonObject msg = Msg(96);
            msg["list"] = new JsonArray
            {
                new JsonObject
                {
                    ["dzpid"] = g.DzpId,
                    ["top"] = goods.Count(o => o.Recent > o.YdClose),
                    ["down"] = goods.Count(o => o.Recent < o.YdClose),
                    ["stop"] = goods.Count(o => o.Recent == 0),
                    ["ping"] = goods.Count(o => o.Recent != 0 && o.Recent == o.YdClose),
                    ["type"] = g.Type,
                    ["out"] = -Round2(f[1] + f[3]),
                    ["in"] = Round2(f[0] + f[2]),
                },
            };
            return msg;
        }

        JsonNode StubSprites(Request r)
        {
            Goods g = AskedGoods(r, "goodsid");
            JsonObject msg = Msg(99);
            msg["list"] = Items(g == null ? new List<GoodsSprite>() : g.Sprites, s => new JsonObject
            {
                ["time"] = SpriteTime(s),
                ["type"] = s.Type,
                ["info"] = s.Info,
                ["color"] = s.Color,
            });
            return msg;
        }

        string SpriteTime(GoodsSprite s)
        {
            return Now.Date.AddDays(-s.DaysAgo).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " " + s.Time;
        }

        JsonNode F10Info(Request r)
        {
            Goods g = AskedGoods(r, "a");
            if (g == null)
            {
                return new JsonArray();
            }
            JsonObject para = new JsonObject();
            foreach (KeyValuePair<string, string> row in g.F10.Para)
            {
                para[row.Key] = row.Value;
            }
            JsonObject msg = Msg(36);
            msg["goodsid"] = g.Id;
            msg["imgs"] = Items(g.F10.Images, s => JsonValue.Create(r.Url(s)));
            msg["intro"] = g.F10.Intro;
            msg["para"] = para;
            return msg;
        }

        /// <summary>The articles announcing a goods, newest first.</summary>
        JsonNode GoodsAnnouncements(Request r)
        {
            Goods g = AskedGoods(r, "a");
            List<Article> articles = g == null ? new List<Article>()
                : Data.Articles.Where(a => g.Announcements.Contains(a.Id)).OrderBy(a => a.MinutesAgo).ToList();
            JsonObject msg = Msg(35);
            msg["list"] = Items(articles, a => ArticleItem(r, a, a.Notice));
            msg["goodsid"] = g?.Id ?? 0;
            return msg;
        }

        /// <summary>Adds (1) or deletes (2) a goods of the user's self-select; the reply is the user's new list.</summary>
        JsonNode ChangeSelfOption(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            Goods g = AskedGoods(r, "goodsId");
            if (g == null)
            {
                return Common(ResultCode.OperateFailed);
            }
            r.User.Options.Remove(g.Id);
            if (r.Int("addordelete") == 1)
            {
                r.User.Options.Add(g.Id);
            }
            return SelfOptionList(r.User);
        }

        JsonObject SelfOptionList(User u)
        {
            JsonObject options = Msg(5);
            options["goods"] = Items(u.Options.Select(Data.GoodsById).Where(g => g != null), GoodsItem);
            return options;
        }

        /// <summary>Sets the user's alert on a goods (one a goods: a new one replaces it); the reply is the user's alerts.</summary>
        JsonNode AddWarning(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            Goods g = AskedGoods(r, "goodsId");
            if (g == null)
            {
                return Common(ResultCode.OperateFailed);
            }
            Warning w = Data.Warnings.Find(o => o.UserId == r.User.Id && o.GoodsId == g.Id && o.State == 0);
            if (w == null)
            {
                w = new Warning { Id = Data.Warnings.Select(o => o.Id).DefaultIfEmpty(0).Max() + 1, UserId = r.User.Id, GoodsId = g.Id };
                Data.Warnings.Add(w);
            }
            w.TopPrice = Number(r, "aftertopprice");
            w.DownPrice = Number(r, "afterdownprice");
            w.TopRate = Number(r, "top");
            w.DownRate = Number(r, "down");
            w.Type = r.Int("type");
            return WarningList(r.User);
        }

        static double Number(Request r, string key)
        {
            double value;
            return double.TryParse(r.Str(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        JsonNode DeleteWarning(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            Data.Warnings.RemoveAll(w => w.UserId == r.User.Id && w.Id == r.Int("id"));
            return WarningList(r.User);
        }

        JsonObject WarningList(User u)
        {
            Func<Warning, JsonNode> item = w =>
            {
                Goods g = Data.GoodsById(w.GoodsId);
                return new JsonObject
                {
                    ["id"] = w.Id,
                    ["goodsId"] = w.GoodsId,
                    ["goodsName"] = g?.Name ?? string.Empty,
                    ["dzpId"] = g?.DzpId ?? 0,
                    ["aftertopprice"] = w.TopPrice,
                    ["afterdownprice"] = w.DownPrice,
                    ["top"] = w.TopRate,
                    ["down"] = w.DownRate,
                    ["type"] = w.Type,
                    ["warnState"] = w.State,
                };
            };
            List<Warning> mine = Data.Warnings.Where(w => w.UserId == u.Id).OrderBy(w => w.Id).ToList();
            JsonObject msg = Msg(12);
            msg["warns"] = Items(mine.Where(w => w.State == 0), item);
            msg["cancelwarns"] = Items(mine.Where(w => w.State != 0), item);
            return msg;
        }

        /// <summary>Stores the board's order of exchange cards for the user (a guest's is answered, not kept).</summary>
        JsonNode ChangeDzpOrder(Request r)
        {
            List<DzpOrder> order = new List<DzpOrder>();
            JsonArray sent = JsonNode.Parse(r.Str("order")) as JsonArray ?? new JsonArray();
            foreach (JsonNode row in sent)
            {
                order.Add(new DzpOrder
                {
                    DzpId = (int)row["dzpid"],
                    Order = (int)row["order"],
                    Show = (bool)row["show"],
                });
            }
            if (r.User != null)
            {
                r.User.DzpOrder = order;
            }
            return DzpOrderMessage(order);
        }

        static JsonObject DzpOrderMessage(List<DzpOrder> order)
        {
            JsonObject msg = Msg(57);
            msg["list"] = Items(order, o => new JsonObject { ["dzpid"] = o.DzpId, ["order"] = o.Order, ["show"] = o.Show });
            return msg;
        }
    }
}
