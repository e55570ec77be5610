// Stand-in for the app server's actions of 我的: the memos.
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
    }
}
