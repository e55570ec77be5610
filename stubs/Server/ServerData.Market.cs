// Stand-in for the app server's database, market part: goods profiles and events, price alerts, the quotation board's order.
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace StandIn
{
    public partial class ServerData
    {
        public List<Warning> Warnings { get; set; } = new List<Warning>();
    }

    public partial class Goods
    {
        /// <summary>The goods' profile (F10).</summary>
        public GoodsProfile F10 { get; set; } = new GoodsProfile();
        /// <summary>Stub-sprite events (印枝), newest first.</summary>
        public List<GoodsSprite> Sprites { get; set; } = new List<GoodsSprite>();
        /// <summary>Ids of the articles announcing this goods.</summary>
        public List<int> Announcements { get; set; } = new List<int>();
        /// <summary>How often its quote has been served: each serving of an open exchange moves the quote one step.</summary>
        [JsonIgnore]
        public int Ticks { get; set; }
    }

    public partial class User
    {
        /// <summary>The user's order of the quotation board's exchange cards, empty for the default.</summary>
        public List<DzpOrder> DzpOrder { get; set; } = new List<DzpOrder>();
    }

    public class GoodsProfile
    {
        public string Intro { get; set; } = string.Empty;
        public List<string> Images { get; set; } = new List<string>();
        public Dictionary<string, string> Para { get; set; } = new Dictionary<string, string>();
    }

    public class GoodsSprite
    {
        public int DaysAgo { get; set; }
        public string Time { get; set; }
        public string Type { get; set; }
        public string Info { get; set; }
        /// <summary>An NGUI colour tag "[rrggbb]": the rows put it before the text, the goods list reads the digits.</summary>
        public string Color { get; set; }
    }

    /// <summary>A price alert of a user on a goods (PreWarning).</summary>
    public class Warning
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int GoodsId { get; set; }
        public double TopPrice { get; set; }
        public double DownPrice { get; set; }
        public double TopRate { get; set; }
        public double DownRate { get; set; }
        /// <summary>Bits: 1 in the app, 2 by text message.</summary>
        public int Type { get; set; }
        /// <summary>0 active, 1 closed (it went off).</summary>
        public int State { get; set; }
    }

    public class DzpOrder
    {
        public int DzpId { get; set; }
        public int Order { get; set; }
        public bool Show { get; set; }
    }
}
