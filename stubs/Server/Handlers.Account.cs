// Stand-in for the app server's account actions: a user's own and other users' info.
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>A user's info (another user's page, PK_SC_GetUserInfo).</summary>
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
    }
}
