// Stand-in for the app server's database, comments: each stored against a content (EContentType + id).
using System.Collections.Generic;

namespace StandIn
{
    public partial class ServerData
    {
        public List<Comment> Comments { get; set; } = new List<Comment>();
    }

    public class Comment
    {
        public int Id { get; set; }
        public int Type { get; set; }
        public int ContentId { get; set; }
        public int UserId { get; set; }
        public string Content { get; set; }
        public int MinutesAgo { get; set; }
        public int Likes { get; set; }
    }
}
