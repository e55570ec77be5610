// Stand-in for the app server's database, simulated profit: the trade records users keep of their holdings.
using System.Collections.Generic;
using System.Linq;

namespace StandIn
{
    public partial class ServerData
    {
        public List<Trade> Trades { get; set; } = new List<Trade>();

        /// <summary>A user's trade records of one goods (null: of every goods).</summary>
        public List<Trade> TradesOf(int userId, int? goodsId = null)
        {
            return Trades.Where(t => t.UserId == userId && (goodsId == null || t.GoodsId == goodsId)).ToList();
        }
    }

    /// <summary>One simulated buy or sale of a goods (ProfitDealInfo).</summary>
    public class Trade
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int GoodsId { get; set; }
        /// <summary>ProfitType: 0 buy, 1 sale.</summary>
        public int Type { get; set; }
        public double Price { get; set; }
        public int Count { get; set; }
        /// <summary>The trade's day as the client sent it (yyyy-MM-dd); seeded rows give DaysAgo instead.</summary>
        public string Date { get; set; }
        public int DaysAgo { get; set; }
        public bool Share { get; set; }
    }
}
