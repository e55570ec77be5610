// Stand-in for the app server's records of 我的: each user's memos.
using System.Collections.Generic;

namespace StandIn
{
    public partial class ServerData
    {
        public List<Memo> Memos { get; set; } = new List<Memo>();
    }

    /// <summary>A memo of a user (EMyMemoInfo).</summary>
    public class Memo
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Title { get; set; } = string.Empty;
        public string Content { get; set; }
        /// <summary>Minutes before the server's start; negative for memos written while it runs.</summary>
        public double MinutesAgo { get; set; }
    }
}
