// Stand-in for the app server's red-coin records: each user's coin history, delivery addresses and shop exchanges.
using System.Collections.Generic;

namespace StandIn
{
    public partial class ServerData
    {
        /// <summary>Coins a daily sign-in gives.</summary>
        public int SignInCoins { get; set; }
        public List<CoinRecord> CoinRecords { get; set; } = new List<CoinRecord>();
        public List<Address> Addresses { get; set; } = new List<Address>();
        public List<ShopOrder> ShopOrders { get; set; } = new List<ShopOrder>();

        public ShopGoods ShopGoodsById(int id)
        {
            return ShopGoods.Find(g => g.Id == id);
        }
    }

    /// <summary>One movement of a user's red coins (EMyCoinDetailInfo): a sign-in, a tip, an exchange...</summary>
    public class CoinRecord
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Title { get; set; }
        public string Content { get; set; } = string.Empty;
        /// <summary>Coins gained (positive) or spent (negative).</summary>
        public int Change { get; set; }
        /// <summary>Minutes before the server's start; negative for records made while it runs.</summary>
        public double MinutesAgo { get; set; }
    }

    /// <summary>A delivery address of a user.</summary>
    public class Address
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Zipcode { get; set; }
        public string Text { get; set; }
        public bool Default { get; set; }
    }

    /// <summary>An exchange of shop goods for red coins, with the address it goes to.</summary>
    public class ShopOrder
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int GoodsId { get; set; }
        /// <summary>Coins paid for one.</summary>
        public int Price { get; set; }
        public int Num { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Zipcode { get; set; }
        public string Address { get; set; }
        public double MinutesAgo { get; set; }
    }
}
