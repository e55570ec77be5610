// Stand-in for the app server's records of 我的: each user's memos, the system message categories and their messages,
// when each like of a post was given.
using System.Collections.Generic;

namespace StandIn
{
    public partial class ServerData
    {
        public List<Memo> Memos { get; set; } = new List<Memo>();
        public List<NewsCategory> NewsCategories { get; set; } = new List<NewsCategory>();
        public List<NewsMessage> NewsMessages { get; set; } = new List<NewsMessage>();
        public List<LikeRecord> LikeRecords { get; set; } = new List<LikeRecord>();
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

    /// <summary>A category of system messages (我的消息), a row of the 行情 home's message list.</summary>
    public class NewsCategory
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Image { get; set; } = string.Empty;
        public int Order { get; set; }
    }

    /// <summary>A system message (EMyMessageInfo) of a category, to every user or to one.</summary>
    public class NewsMessage
    {
        public int Id { get; set; }
        public int Category { get; set; }
        /// <summary>The one user it is sent to, 0 for every user.</summary>
        public int UserId { get; set; }
        /// <summary>EMyMessageType: what 查看 opens (parameter: an article, goods, V article or question id; url: a web page).</summary>
        public int Type { get; set; }
        public string Title { get; set; } = string.Empty;
        public string Content { get; set; }
        public int Parameter { get; set; }
        public string Url { get; set; } = string.Empty;
        public int MinutesAgo { get; set; }
        /// <summary>The users who have seen it.</summary>
        public List<int> ReadBy { get; set; } = new List<int>();
    }

    /// <summary>When a user's like of a post (in the post's LikedBy) was given; a later like has a greater id.</summary>
    public class LikeRecord
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int PostId { get; set; }
        /// <summary>Minutes before the server's start; negative for likes first seen while it runs.</summary>
        public double MinutesAgo { get; set; }
    }
}
