// Stand-in for the app server's simulated-profit actions: gudr (a user's profit by exchange and goods) and uud (a user's
// trade records: add, edit, delete and list those of a goods; the holdings of an exchange and their removal). Every
// figure is computed from the stored trade records and the goods' current prices.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        const int TradeBuy = 0;
        const int ProfitOk = 1;
        const int ProfitFailed = 2;
        const int ProfitWrongCount = 7;
        const int ProfitIndexGoods = 24;
        const int TradeAdd = 1;
        const int TradeEdit = 2;
        const int TradeDelete = 3;
        const int TradeList = 4;
        const int HoldingList = 5;
        const int HoldingDelete = 6;

        /// <summary>What trade records come to at the current prices.</summary>
        sealed class Position
        {
            public int Held;
            public int BoughtCount;
            public double Bought;
            public double Sold;
            public double Value;
            /// <summary>What the held count cost at the average buying price.</summary>
            public double Cost;
            public double DayProfit;
            /// <summary>False when a sale sells more than was held at its date.</summary>
            public bool Valid = true;

            public double FloatProfit
            {
                get { return Value - Cost; }
            }

            public double AllProfit
            {
                get { return Value + Sold - Bought; }
            }

            public void Add(Position p)
            {
                Held += p.Held;
                BoughtCount += p.BoughtCount;
                Bought += p.Bought;
                Sold += p.Sold;
                Value += p.Value;
                Cost += p.Cost;
                DayProfit += p.DayProfit;
                Valid &= p.Valid;
            }
        }

        DateTime TradeDay(Trade t)
        {
            DateTime day;
            return DateTime.TryParseExact(t.Date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day)
                ? day : Now.Date.AddDays(-t.DaysAgo);
        }

        /// <summary>The position of one goods' trade records; today's trades count in the day's profit at their own price.</summary>
        Position Figures(Goods g, IEnumerable<Trade> trades)
        {
            Position p = new Position();
            int heldBeforeToday = 0;
            double tradedToday = 0;
            foreach (Trade t in trades.OrderBy(TradeDay).ThenBy(t => t.Id))
            {
                int change = t.Type == TradeBuy ? t.Count : -t.Count;
                p.Held += change;
                p.Valid &= p.Held >= 0;
                if (t.Type == TradeBuy)
                {
                    p.BoughtCount += t.Count;
                    p.Bought += t.Price * t.Count;
                }
                else
                {
                    p.Sold += t.Price * t.Count;
                }
                if (TradeDay(t) < Now.Date)
                {
                    heldBeforeToday += change;
                }
                else
                {
                    tradedToday += change * t.Price;
                }
            }
            p.Value = p.Held * g.Recent;
            p.Cost = p.BoughtCount == 0 ? 0 : p.Bought / p.BoughtCount * p.Held;
            p.DayProfit = p.Value - heldBeforeToday * g.YdClose - tradedToday;
            return p;
        }

        /// <summary>
        /// A profit row: of a goods (g set), of an exchange or of all holdings. ProfitGoodsInfo, ProfitDzpInfo, ProfitInfo and
        /// ProfitDealIndex each read their part of these keys; percents are fractions.
        /// </summary>
        static JsonObject ProfitItem(string name, int dzpid, Goods g, Position p)
        {
            double costPrice = p.BoughtCount == 0 ? 0 : p.Bought / p.BoughtCount;
            return new JsonObject
            {
                ["name"] = name,
                ["dzpid"] = dzpid,
                ["goodsid"] = g?.Id ?? 0,
                ["goodsindex"] = g?.Id ?? 0,
                ["value"] = Round2(p.Value),
                ["allValue"] = Round2(p.Value),
                ["count"] = p.Held,
                ["curprice"] = g?.Recent ?? 0,
                ["costprice"] = Round2(costPrice),
                ["dilutioncostprice"] = p.Held == 0 ? 0 : Round2((p.Bought - p.Sold) / p.Held),
                ["floatprofit"] = Round2(p.FloatProfit),
                ["floatprofitpercent"] = p.Cost == 0 ? 0 : Math.Round(p.FloatProfit / p.Cost, 4),
                ["allProfit"] = Round2(p.AllProfit),
                ["allCost"] = Round2(p.Bought),
                ["accumuprofitpercent"] = p.Bought == 0 ? 0 : Math.Round(p.AllProfit / p.Bought, 4),
                ["dayProfit"] = Round2(p.DayProfit),
                ["topdown"] = g == null ? 0 : Math.Sign(Round2(g.Recent - g.YdClose)),
            };
        }

        /// <summary>The goods a user has trade records of, with their positions, by exchange order and goods id.</summary>
        List<KeyValuePair<Goods, Position>> Holdings(int userId, int dzpid = 0)
        {
            return Data.TradesOf(userId)
                .GroupBy(t => t.GoodsId)
                .Select(group => Data.GoodsById(group.Key) is Goods g ? new KeyValuePair<Goods, Position>(g, Figures(g, group)) : default)
                .Where(h => h.Key != null && (dzpid == 0 || h.Key.DzpId == dzpid))
                .OrderBy(h => Data.ExchangeById(h.Key.DzpId)?.Order ?? 0).ThenBy(h => h.Key.Id)
                .ToList();
        }

        static Position Total(IEnumerable<KeyValuePair<Goods, Position>> holdings)
        {
            Position total = new Position();
            foreach (KeyValuePair<Goods, Position> h in holdings)
            {
                total.Add(h.Value);
            }
            return total;
        }

        /// <summary>gudr: the profit of the user asked for (userid 0: the requesting one) by exchange and goods (portal 61).</summary>
        JsonNode ProfitOverview(Request r)
        {
            int userId = r.Int("userid");
            User user = userId == 0 ? r.User : Data.UserById(userId);
            if (user == null)
            {
                return userId == 0 ? Common(ResultCode.Unlogin) : new JsonObject { ["protocolId"] = 61, ["r"] = ProfitFailed };
            }
            List<KeyValuePair<Goods, Position>> holdings = Holdings(user.Id);
            JsonObject msg = Msg(61);
            msg["r"] = ProfitOk;
            msg["dl"] = Items(holdings.GroupBy(h => h.Key.DzpId), e =>
                ProfitItem(Data.ExchangeById(e.Key)?.Name ?? string.Empty, e.Key, null, Total(e)));
            msg["gl"] = Items(holdings, h => ProfitItem(h.Key.Name, h.Key.DzpId, h.Key, h.Value));
            msg["ai"] = ProfitItem(string.Empty, 0, null, Total(holdings));
            return msg;
        }

        /// <summary>uud: the requesting user's trade records and holdings, by rt.</summary>
        JsonNode ProfitTrades(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            int rt = r.Int("rt");
            switch (rt)
            {
                case TradeAdd:
                case TradeEdit:
                    return SaveTrade(r, rt);
                case TradeDelete:
                    return DeleteTrades(r);
                case TradeList:
                    return TradeReply(r, rt, Data.GoodsById(r.Int("gi")) == null ? ProfitFailed : ProfitOk);
                case HoldingList:
                    return ExchangeHoldings(r);
                case HoldingDelete:
                    List<Trade> holding = Data.TradesOf(r.User.Id, r.Int("gi"));
                    Data.Trades.RemoveAll(holding.Contains);
                    return TradeReply(r, rt, holding.Count == 0 ? ProfitFailed : ProfitOk);
                default:
                    return Unserved(r);
            }
        }

        /// <summary>Portal 60 for rt: on success the goods' trade records newest first, and its position for an edit or a list.</summary>
        JsonObject TradeReply(Request r, int rt, int result)
        {
            JsonObject msg = Msg(60);
            msg["r"] = result;
            msg["rt"] = rt;
            if (result == ProfitOk)
            {
                List<Trade> trades = Data.TradesOf(r.User.Id, r.Int("gi"));
                msg["li"] = Items(trades.OrderByDescending(TradeDay).ThenByDescending(t => t.Id), TradeItem);
                Goods g = Data.GoodsById(r.Int("gi"));
                if (rt == TradeEdit || rt == TradeList)
                {
                    msg["udt"] = ProfitItem(g.Name, g.DzpId, g, Figures(g, trades));
                }
            }
            return msg;
        }

        JsonObject TradeItem(Trade t)
        {
            return new JsonObject
            {
                ["id"] = t.Id,
                ["goodsId"] = t.GoodsId,
                ["goodsName"] = Data.GoodsById(t.GoodsId)?.Name ?? string.Empty,
                ["time"] = TradeDay(t).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                ["type"] = t.Type,
                ["count"] = t.Count,
                ["price"] = t.Price,
            };
        }

        /// <summary>rt 1 adds a trade, rt 2 changes trade id; refused for an index, a price or count below one, a sale of more than is held.</summary>
        JsonNode SaveTrade(Request r, int rt)
        {
            Goods g = Data.GoodsById(r.Int("gi"));
            if (g == null)
            {
                return TradeReply(r, rt, ProfitFailed);
            }
            if (g.Type != 0)
            {
                return TradeReply(r, rt, ProfitIndexGoods);
            }
            Trade trade = new Trade
            {
                Id = rt == TradeAdd ? Data.Trades.Select(t => t.Id).DefaultIfEmpty(0).Max() + 1 : r.Int("id"),
                UserId = r.User.Id,
                GoodsId = g.Id,
                Type = r.Int("dt"),
                Count = r.Int("c"),
                Date = Uri.UnescapeDataString(r.Str("ti")),
                Share = r.Bool("is"),
            };
            double price;
            List<Trade> trades = Data.TradesOf(r.User.Id, g.Id);
            Trade old = trades.Find(t => t.Id == trade.Id);
            if (!double.TryParse(r.Str("p"), NumberStyles.Float, CultureInfo.InvariantCulture, out price) || price <= 0
                || trade.Count < 1 || (rt == TradeEdit) != (old != null)
                || !DateTime.TryParseExact(trade.Date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
            {
                return TradeReply(r, rt, ProfitFailed);
            }
            trade.Price = price;
            trades.Remove(old);
            trades.Add(trade);
            if (!Figures(g, trades).Valid)
            {
                return TradeReply(r, rt, ProfitWrongCount);
            }
            Data.Trades.Remove(old);
            Data.Trades.Add(trade);
            return TradeReply(r, rt, ProfitOk);
        }

        /// <summary>rt 3: removes the goods' trades whose ids are joined by "_"; refused when that leaves a sale of more than is held.</summary>
        JsonNode DeleteTrades(Request r)
        {
            Goods g = Data.GoodsById(r.Int("gi"));
            HashSet<string> ids = new HashSet<string>(r.Str("ids").Split('_', StringSplitOptions.RemoveEmptyEntries));
            List<Trade> trades = Data.TradesOf(r.User.Id, r.Int("gi"));
            List<Trade> removed = trades.Where(t => ids.Contains(t.Id.ToString())).ToList();
            if (g == null || removed.Count == 0 || !Figures(g, trades.Except(removed)).Valid)
            {
                return TradeReply(r, TradeDelete, ProfitFailed);
            }
            Data.Trades.RemoveAll(removed.Contains);
            return TradeReply(r, TradeDelete, ProfitOk);
        }

        /// <summary>rt 5: the requesting user's goods rows of exchange id, and the exchange's figures.</summary>
        JsonNode ExchangeHoldings(Request r)
        {
            Exchange e = Data.ExchangeById(r.Int("id"));
            if (e == null)
            {
                return TradeReply(r, HoldingList, ProfitFailed);
            }
            List<KeyValuePair<Goods, Position>> holdings = Holdings(r.User.Id, e.Id);
            JsonObject msg = Msg(60);
            msg["r"] = ProfitOk;
            msg["rt"] = HoldingList;
            msg["gli"] = Items(holdings, h => ProfitItem(h.Key.Name, h.Key.DzpId, h.Key, h.Value));
            msg["udt"] = ProfitItem(e.Name, e.Id, null, Total(holdings));
            return msg;
        }
    }
}
