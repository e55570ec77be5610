// Stand-in for the app server's account actions: SMS codes, register, reset password, a user's info, follows and fans,
// introduction, avatar and feedback.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        const int SmsResendSeconds = 180;
        const int AttentionFollow = 1;
        const int PortalAttentionList = 51;
        const int PortalFansList = 52;

        static readonly Random SmsRandom = new Random();

        /// <summary>registerSendSnscode / changePassWordSendSnscode: a new code for the phone, printed as the SMS the user reads.</summary>
        JsonNode SendSmsCode(Request r)
        {
            string phone = r.Str("telephone");
            bool registered = Data.UserByPhone(phone) != null;
            if (r.Action == "registerSendSnscode" && registered)
            {
                return Common(ResultCode.PhoneRegistered);
            }
            if (r.Action != "registerSendSnscode" && !registered)
            {
                return Common(ResultCode.PhoneNotRegistered);
            }
            string code = SmsRandom.Next(100000, 1000000).ToString();
            Data.SmsCodes[phone] = code;
            Console.Error.WriteLine("SMS to " + phone + ": 您的验证码是" + code);
            JsonObject msg = Msg(4);
            msg["time"] = SmsResendSeconds;
            return msg;
        }

        bool IsSmsCode(string phone, string code)
        {
            string sent;
            return Data.SmsCodes.TryGetValue(phone, out sent) && sent == code;
        }

        JsonNode Register(Request r)
        {
            string phone = r.Str("user.telephonenum");
            string name = Uri.UnescapeDataString(r.Str("user.username"));
            string password = r.Str("user.password");
            if (phone.Length == 0 || name.Length == 0 || password.Length == 0)
            {
                return Common(ResultCode.OperateFailed);
            }
            if (Data.UserByPhone(phone) != null)
            {
                return Common(ResultCode.PhoneRegistered);
            }
            if (!IsSmsCode(phone, r.Str("snscode")))
            {
                return Common(ResultCode.SnsCodeError);
            }
            Data.SmsCodes.Remove(phone);
            User user = new User
            {
                Id = Data.Users.Max(u => u.Id) + 1,
                Phone = phone,
                Password = password,
                Name = name,
                Image = r.Int("image"),
            };
            Data.Users.Add(user);
            Data.Sessions[r.Uid] = user.Id;
            r.User = user;
            return LoginMessages(r, user, r.Bool("iscloselogin"));
        }

        JsonNode VerifySmsCode(Request r)
        {
            return Common(IsSmsCode(r.Str("telephone"), r.Str("snscode")) ? ResultCode.CheckSnsCodeSuccess : ResultCode.SnsCodeError);
        }

        JsonNode ChangePassword(Request r)
        {
            User user = Data.UserByPhone(r.Str("telephone"));
            string password = r.Str("passWord");
            if (user == null)
            {
                return Common(ResultCode.PhoneNotRegistered);
            }
            if (password.Length == 0 || password != r.Str("repassWord"))
            {
                return Common(ResultCode.OperateFailed);
            }
            if (!IsSmsCode(user.Phone, r.Str("snscode")))
            {
                return Common(ResultCode.SnsCodeError);
            }
            Data.SmsCodes.Remove(user.Phone);
            user.Password = password;
            return Common(ResultCode.ChangePasswordSuccess);
        }

        JsonObject UserInfoMessage(Request r, User u)
        {
            JsonObject msg = Msg(49);
            msg["userinfo"] = UserItem(r, u);
            return msg;
        }

        /// <summary>gum: a user as the requesting user sees them; the requesting user's own account info comes with their own, less the
        /// price alerts, which change only on login, an add or a delete.</summary>
        JsonNode GetUserInfo(Request r)
        {
            User user = Data.UserById(r.Int("ui"));
            if (user == null)
            {
                return Common(ResultCode.OperateFailed);
            }
            return user == r.User ? LoginMessages(r, user, false, false) : UserInfoMessage(r, user);
        }

        /// <summary>aoc: follow (1) or unfollow (2) a user; the user's and the follower's new counts, then whether they are followed now.</summary>
        JsonNode Attention(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            User target = Data.UserById(r.Int("ui"));
            if (target == null || target == r.User)
            {
                return Common(ResultCode.OperateFailed);
            }
            Data.Follow(r.User, target.Id, r.Int("aoc") == AttentionFollow);
            JsonObject msg = Msg(53);
            msg["ui"] = target.Id;
            msg["aoc"] = r.User.Follows.Contains(target.Id);
            return new JsonArray { UserInfoMessage(r, target), UserInfoMessage(r, r.User), msg };
        }

        /// <summary>
        /// gal: whom a user follows (attentionOrfans 1) or their fans (2), latest follow first; id is the last row's attentionid. My own
        /// fans are seen now.
        /// </summary>
        JsonNode AttentionList(Request r)
        {
            User owner = Data.UserById(r.Int("ui"));
            bool following = r.Int("attentionOrfans") == AttentionFollow;
            List<KeyValuePair<int, User>> rows = new List<KeyValuePair<int, User>>();
            if (owner != null && following)
            {
                rows.AddRange(owner.Follows.Select(id => new KeyValuePair<int, User>(Data.FollowId(owner.Id, id), Data.UserById(id))));
            }
            else if (owner != null)
            {
                rows.AddRange(Data.Users.Where(f => f.Follows.Contains(owner.Id)).Select(f => new KeyValuePair<int, User>(Data.FollowId(f.Id, owner.Id), f)));
                if (owner == r.User)
                {
                    owner.Seen.Fans.UnionWith(rows.Select(row => row.Value.Id));
                }
            }
            int cursor = r.Int("id");
            int num = r.Int("num", 20);
            List<KeyValuePair<int, User>> after = rows.Where(row => row.Value != null && (cursor == 0 || row.Key < cursor)).OrderByDescending(row => row.Key).ToList();
            JsonObject msg = Msg(following ? PortalAttentionList : PortalFansList);
            msg["list"] = Items(after.Take(num), row =>
            {
                JsonObject item = UserItem(r, row.Value);
                item["attentionid"] = row.Key;
                return item;
            });
            msg["ui"] = r.Int("ui");
            msg["hasmore"] = after.Count > num;
            return msg;
        }

        /// <summary>userintroduction: the user's new introduction; the user's info comes back with it.</summary>
        JsonNode Introduction(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            r.User.Intro = r.Str("jianjie");
            return LoginMessages(r, r.User, false);
        }

        /// <summary>chooseImage: one of the built-in head images in place of the uploaded one.</summary>
        JsonNode ChooseImage(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            r.User.Image = r.Int("num");
            r.User.Avatar = string.Empty;
            return LoginMessages(r, r.User, false);
        }

        JsonNode AddFeedback(Request r)
        {
            string content = Uri.UnescapeDataString(r.Str("content"));
            if (content.Length == 0)
            {
                return Common(ResultCode.OperateFailed);
            }
            Data.Feedbacks.Add(new Feedback { UserId = r.User?.Id ?? 0, Content = content });
            return Common(ResultCode.FeedbackSuccess);
        }
    }
}
