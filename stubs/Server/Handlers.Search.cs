// Stand-in for the app server's search (sa): goods, users, announcements, posts and bars whose names hold the searched text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>SearchType values of PK_CS_Search's t.</summary>
        static class SearchType
        {
            public const int SearchAll = 0;
            public const int Goods = 1;
            public const int User = 2;
            public const int EArticle = 3;
            public const int Dongtai = 4;
            public const int Bar = 5;
            public const int BarPosts = 6;
            public const int BarDongtai = 7;
        }

        const int Announcement = 1;

        /// <summary>
        /// The 行情 home search (SearchAll) answers goods, users and announcements; the 贴吧 search (Bar) bars, users and
        /// bar posts (in al); every other type pages its own list: page p of n items.
        /// </summary>
        JsonNode Search(Request r)
        {
            string text = Uri.UnescapeDataString(r.Str("sc"));
            int type = r.Int("t");
            int page = r.Int("p");
            int num = r.Int("n", 15);
            bool home = type == SearchType.SearchAll;
            bool bar = type == SearchType.Bar;
            bool more;
            JsonObject msg = Msg(48);
            msg["t"] = type;
            msg["sc"] = text;
            msg["gl"] = SearchPage(home || type == SearchType.Goods, Data.Goods.Where(g => Holds(text, g.Name, g.Code)).OrderBy(g => g.Id), GoodsItem, page, num, out more);
            msg["gm"] = more;
            msg["ul"] = SearchPage(home || bar || type == SearchType.User, Data.Users.Where(u => Holds(text, u.Name)).OrderBy(u => u.Id), u => SearchUserItem(r, u), page, num, out more);
            msg["um"] = more;
            msg["al"] = home || type == SearchType.EArticle
                ? SearchPage(true, Data.Articles.Where(a => a.Classify == Announcement && Holds(text, a.Title)).OrderBy(a => a.MinutesAgo).ThenByDescending(a => a.Id), SearchArticleItem, page, num, out more)
                : SearchPage(bar || type == SearchType.BarDongtai, SearchPosts(text).Where(p => p.BarId != 0), SearchPostItem, page, num, out more);
            msg["am"] = more;
            msg["dtl"] = SearchPage(type == SearchType.Dongtai, SearchPosts(text), p => PostItem(r, p), page, num, out more);
            msg["dtm"] = more;
            msg["tbl"] = SearchPage(bar || type == SearchType.BarPosts, Data.Bars.Where(b => Holds(text, b.Name)).OrderBy(b => b.Id), b => BarItem(r, b), page, num, out more);
            msg["tbm"] = more;
            return msg;
        }

        static bool Holds(string text, params string[] fields)
        {
            return text.Length > 0 && fields.Any(f => f != null && f.Contains(text, StringComparison.OrdinalIgnoreCase));
        }

        IEnumerable<Post> SearchPosts(string text)
        {
            return Data.Posts.Where(p => Holds(text, p.Title, p.Content)).OrderBy(p => p.MinutesAgo).ThenByDescending(p => p.Id);
        }

        static JsonArray SearchPage<T>(bool wanted, IEnumerable<T> matches, Func<T, JsonNode> item, int page, int num, out bool more)
        {
            List<T> all = wanted ? matches.ToList() : new List<T>();
            more = all.Count > (page + 1) * num;
            return Items(all.Skip(page * num).Take(num), item);
        }

        /// <summary>A user as a search row: the search tile shows summary as the name.</summary>
        JsonNode SearchUserItem(Request r, User u)
        {
            JsonObject item = UserItem(r, u);
            item["summary"] = u.Name;
            return item;
        }

        /// <summary>An announcement as a search row (SearchArticleItem: its title travels as summary).</summary>
        JsonNode SearchArticleItem(Article a)
        {
            return SearchRow(a.Id, a.Title, a.Source, a.MinutesAgo, a.Notice, a.Description, a.Classify, Data.CommentsOn(ContentArticle, a.Id).Count);
        }

        /// <summary>A bar post as a search row.</summary>
        JsonNode SearchPostItem(Post p)
        {
            return SearchRow(p.Id, p.Title, Data.BarById(p.BarId)?.Name, p.MinutesAgo, p.DzpId, p.Content, p.Type, Data.CommentsOn(p.Type, p.Id).Count);
        }

        JsonObject SearchRow(int id, string title, string source, double minutesAgo, int dzpid, string description, int classify, int comments)
        {
            return new JsonObject
            {
                ["id"] = id,
                ["summary"] = title,
                ["source"] = source ?? string.Empty,
                ["pubdate"] = Stamp(Ago(minutesAgo)),
                ["dzpid"] = dzpid,
                ["description"] = description,
                ["articleclassify"] = classify,
                ["num"] = comments,
            };
        }
    }
}
