// Stand-in for the app server's account records: SMS codes sent, feedback received and the order of follows.
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace StandIn
{
    public partial class ServerData
    {
        /// <summary>The last SMS code sent to a phone (register, reset password), until it is used.</summary>
        [JsonIgnore]
        public Dictionary<string, string> SmsCodes { get; } = new Dictionary<string, string>();

        /// <summary>Feedback texts received (addFeedback), oldest first.</summary>
        [JsonIgnore]
        public List<Feedback> Feedbacks { get; } = new List<Feedback>();

        /// <summary>Follow ids ("follower_followed" -> id), growing with each follow; the seeded follows come first.</summary>
        readonly Dictionary<string, int> _followIds = new Dictionary<string, int>();
        int _lastFollowId;

        /// <summary>The id of a follow (the list cursor attentionid): a later follow has a greater id.</summary>
        public int FollowId(int follower, int followed)
        {
            if (_lastFollowId == 0)
            {
                foreach (User user in Users)
                {
                    foreach (int id in user.Follows)
                    {
                        _followIds[user.Id + "_" + id] = ++_lastFollowId;
                    }
                }
            }
            int followId;
            if (!_followIds.TryGetValue(follower + "_" + followed, out followId))
            {
                followId = ++_lastFollowId;
                _followIds[follower + "_" + followed] = followId;
            }
            return followId;
        }

        public void Follow(User user, int followed, bool follow)
        {
            if (follow && !user.Follows.Contains(followed))
            {
                FollowId(user.Id, followed);
                user.Follows.Add(followed);
            }
            else if (!follow)
            {
                user.Follows.Remove(followed);
                _followIds.Remove(user.Id + "_" + followed);
            }
        }
    }

    public class Feedback
    {
        public int UserId { get; set; }
        public string Content { get; set; }
    }
}
