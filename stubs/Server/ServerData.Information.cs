// Stand-in for the app server's database, information side: custom topics, tips (打赏) and what a user collected.
using System.Collections.Generic;

namespace StandIn
{
    public partial class ServerData
    {
        public List<CustomTopic> CustomTopics { get; set; } = new List<CustomTopic>();
        public List<Tip> Tips { get; set; } = new List<Tip>();
    }

    public partial class User
    {
        /// <summary>Collected article ids (我的收藏).</summary>
        public List<int> CollectedArticles { get; set; } = new List<int>();

        /// <summary>Collected V article (post) ids.</summary>
        public List<int> CollectedPosts { get; set; } = new List<int>();
    }

    public partial class Article
    {
        /// <summary>Its author takes no tips (该内容不能被打赏).</summary>
        public bool NoTip { get; set; }
    }

    public partial class Post
    {
        public bool NoTip { get; set; }
    }

    /// <summary>A custom topic: the special banner (activity) of that id lists these topics under its title.</summary>
    public class CustomTopic
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public List<int> Topics { get; set; } = new List<int>();
    }

    /// <summary>Coins one user gave the author of a content (EContentType + id).</summary>
    public class Tip
    {
        public int Id { get; set; }
        public int Type { get; set; }
        public int ContentId { get; set; }
        public int UserId { get; set; }
        public int Coins { get; set; }
        /// <summary>Minutes before the server's start; negative for tips given while it runs.</summary>
        public double MinutesAgo { get; set; }
    }
}
