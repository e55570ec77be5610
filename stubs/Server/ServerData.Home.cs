// Stand-in for the app server's database, the 行情 home's part: investment reference articles and the likes of every content type.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace StandIn
{
    public partial class ServerData
    {
        /// <summary>投资参考 articles (investment).</summary>
        public List<Article> Investment { get; set; } = new List<Article>();

        /// <summary>Likes: "pt:id" (EContentType and id of the liked content) -> ids of the users who like it.</summary>
        [JsonIgnore]
        public Dictionary<string, List<int>> Likes { get; } = new Dictionary<string, List<int>>();

        /// <summary>The users who like content pt/id; a post's list is its own LikedBy, seeded from the data file.</summary>
        public List<int> LikedBy(int pt, int id)
        {
            string key = pt + ":" + id;
            List<int> users;
            if (!Likes.TryGetValue(key, out users))
            {
                Post post = Posts.Find(p => p.Type == pt && p.Id == id);
                users = post != null ? post.LikedBy : new List<int>();
                Likes[key] = users;
            }
            return users;
        }

        /// <summary>The like count of content pt/id: its seeded likes and those in the store.</summary>
        public int LikeCount(int pt, int id)
        {
            Post post = Posts.Find(p => p.Type == pt && p.Id == id);
            int seeded = post?.Likes ?? 0;
            if (pt == ContentInterlocution)
            {
                seeded = Questions.Find(q => q.Id == id)?.Likes ?? 0;
            }
            else if (pt == ContentAnswer)
            {
                seeded = Questions.SelectMany(q => q.Answers).FirstOrDefault(a => a.Id == id)?.Likes ?? 0;
            }
            else if (pt == ContentComment)
            {
                seeded = Comments.Find(c => c.Id == id)?.Likes ?? 0;
            }
            return seeded + LikedBy(pt, id).Count;
        }

        /// <summary>EContentType values of comments, questions and answers.</summary>
        public const int ContentComment = 3;
        public const int ContentInterlocution = 6;
        public const int ContentAnswer = 7;
    }
}
