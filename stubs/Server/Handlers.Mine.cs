// Stand-in for the app server's actions of 我的: the memos, the system messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>EMemoRequestType of um's t.</summary>
        const int MemoSeek = 0;
        const int MemoAdd = 1;
        const int MemoUpdate = 2;
        const int MemoDelete = 3;

        /// <summary>
        /// um: t Seek lists n of my memos, newest first, older than time (0: from the newest); Add writes one, Update
        /// changes memo i, Delete removes it. The reply's l holds the memos listed or the one changed.
        /// </summary>
        JsonNode Memos(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            int type = r.Int("t");
            List<Memo> mine = Data.Memos.Where(m => m.UserId == r.User.Id).OrderBy(m => m.MinutesAgo).ThenByDescending(m => m.Id).ToList();
            List<Memo> list;
            bool more = false;
            if (type == MemoSeek)
            {
                long before = r.Long("time");
                List<Memo> older = mine.Where(m => before == 0 || Millis(m.MinutesAgo) < before).ToList();
                int num = r.Int("n", 10);
                list = older.Take(num).ToList();
                more = older.Count > num;
            }
            else
            {
                Memo memo = type == MemoAdd ? new Memo
                {
                    Id = Data.Memos.Count == 0 ? 1 : Data.Memos.Max(m => m.Id) + 1,
                    UserId = r.User.Id,
                    MinutesAgo = MinutesAgoNow(),
                } : mine.Find(m => m.Id == r.Int("i"));
                if (memo == null || (type != MemoAdd && type != MemoUpdate && type != MemoDelete))
                {
                    return Common(ResultCode.OperateFailed);
                }
                if (type == MemoDelete)
                {
                    Data.Memos.Remove(memo);
                }
                else
                {
                    memo.Title = Uri.UnescapeDataString(r.Str("tit"));
                    memo.Content = Uri.UnescapeDataString(r.Str("c"));
                }
                if (type == MemoAdd)
                {
                    Data.Memos.Add(memo);
                }
                list = new List<Memo> { memo };
            }
            JsonObject msg = Msg(59);
            msg["l"] = Items(list, m => new JsonObject
            {
                ["id"] = m.Id,
                ["tit"] = m.Title,
                ["c"] = m.Content,
                ["time"] = Millis(m.MinutesAgo),
            });
            msg["t"] = type;
            msg["m"] = more;
            return msg;
        }
    
        /// <summary>The system messages of a category that the user gets, newest first.</summary>
        List<NewsMessage> MessagesOf(User user, int category)
        {
            return Data.NewsMessages.Where(m => m.Category == category && (m.UserId == 0 || m.UserId == user.Id))
                .OrderBy(m => m.MinutesAgo).ThenByDescending(m => m.Id).ToList();
        }

        /// <summary>gi: the message categories, each with its newest message and the number the user has not seen.</summary>
        JsonNode NewsCategories(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            JsonObject msg = Msg(127);
            msg["lri"] = Items(Data.NewsCategories.OrderBy(c => c.Order), c =>
            {
                List<NewsMessage> messages = MessagesOf(r.User, c.Id);
                NewsMessage newest = messages.FirstOrDefault();
                return new JsonObject
                {
                    ["id"] = c.Id,
                    ["title"] = c.Title,
                    ["image"] = r.Url(c.Image),
                    ["description"] = newest?.Content ?? string.Empty,
                    ["pubdate"] = newest == null ? string.Empty : Stamp(Ago(newest.MinutesAgo)),
                    ["num"] = messages.Count(m => !m.ReadBy.Contains(r.User.Id)),
                };
            });
            return msg;
        }

        /// <summary>
        /// gif: num messages of category type, newest first, older than message id (0: from the newest); the user has now
        /// seen them, and the 我的消息 count goes down.
        /// </summary>
        JsonNode NewsMessages(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            bool more;
            List<NewsMessage> page = Page(MessagesOf(r.User, r.Int("type")), m => m.Id, r.Int("id"), r.Int("num", 10), out more);
            foreach (NewsMessage m in page.Where(m => !m.ReadBy.Contains(r.User.Id)))
            {
                m.ReadBy.Add(r.User.Id);
                r.User.Counters.News = Math.Max(0, r.User.Counters.News - 1);
            }
            JsonObject msg = Msg(58);
            msg["list"] = Items(page, m => new JsonObject
            {
                ["id"] = m.Id,
                ["type"] = m.Type,
                ["title"] = m.Title,
                ["content"] = m.Content,
                ["time"] = Millis(m.MinutesAgo),
                ["parameter"] = m.Parameter,
                // the app puts http:// before it
                ["url"] = m.Url.Length == 0 ? string.Empty : new Uri(r.Host).Authority + m.Url,
            });
            msg["hasmore"] = more;
            return msg;
        }
    }
}
