// Stand-in for the app server's account actions: another user's info, following other users.
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>gum: user ui as the requesting user sees them (portal 49).</summary>
        JsonNode GetUserInfo(Request r)
        {
            User user = Data.UserById(r.Int("ui"));
            if (user == null)
            {
                return Common(ResultCode.OperateFailed);
            }
            JsonObject msg = Msg(49);
            msg["userinfo"] = UserItem(r, user);
            return msg;
        }

        /// <summary>aoc 1 follows user ui, 2 unfollows, for the logged-in user.</summary>
        JsonNode FollowUser(Request r)
        {
            User target = Data.UserById(r.Int("ui"));
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            if (target == null || target.Id == r.User.Id)
            {
                return Common(ResultCode.OperateFailed);
            }
            bool follow = r.Int("aoc") == 1;
            r.User.Follows.Remove(target.Id);
            if (follow)
            {
                r.User.Follows.Add(target.Id);
            }
            JsonObject msg = Msg(53);
            msg["ui"] = target.Id;
            msg["aoc"] = follow;
            return msg;
        }
    }
}
