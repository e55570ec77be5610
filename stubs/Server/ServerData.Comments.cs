// Stand-in for the app server's database, comments: each stored against a content (EContentType + id), with its author and time.
using System.Collections.Generic;
using System.Linq;

namespace StandIn
{
    public partial class ServerData
    {
        public List<Comment> Comments { get; set; } = new List<Comment>();

        /// <summary>The comments on a content, newest first.</summary>
        public List<Comment> CommentsOn(int type, int id)
        {
            return Comments.Where(c => c.Type == type && c.ContentId == id).OrderBy(c => c.MinutesAgo).ThenByDescending(c => c.Id).ToList();
        }
    }

    public class Comment
    {
        public int Id { get; set; }
        /// <summary>EContentType of the commented content.</summary>
        public int Type { get; set; }
        public int ContentId { get; set; }
        public int UserId { get; set; }
        public string Content { get; set; }
        public double MinutesAgo { get; set; }
        public int Likes { get; set; }
        /// <summary>In 问答, the writer of the comment a reply answers (listed with that comment's content), 0 for none.</summary>
        public int UpUserId { get; set; }
    }
}
