// Stand-in for the app server's comment table: comments on any content (article, V article, comment, goods, post,
// question, answer...), stored against the content's EContentType and id, with their author and time.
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
            return Comments.Where(c => c.Type == type && c.OrderId == id).OrderBy(c => c.MinutesAgo).ThenByDescending(c => c.Id).ToList();
        }
    }

    public class Comment
    {
        public int Id { get; set; }
        /// <summary>EContentType of the commented content.</summary>
        public int Type { get; set; }
        /// <summary>Id of the commented content.</summary>
        public int OrderId { get; set; }
        public int UserId { get; set; }
        public string Content { get; set; }
        public int MinutesAgo { get; set; }
        /// <summary>The comment answered (the client's md), 0 for none.</summary>
        public int ReplyTo { get; set; }
        /// <summary>Sent as a question-and-answer comment (the client's answer flag).</summary>
        public bool Interlocution { get; set; }
    }
}
