// Stand-in for the app server's database: the records the server keeps, seeded from data.json and held in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace StandIn
{
    public partial class ServerData
    {
        public AppSettings App { get; set; } = new AppSettings();
        public List<Exchange> Exchanges { get; set; } = new List<Exchange>();
        public List<NoticeTag> Notices { get; set; } = new List<NoticeTag>();
        public List<Goods> Goods { get; set; } = new List<Goods>();
        public List<User> Users { get; set; } = new List<User>();
        public List<Activity> Activities { get; set; } = new List<Activity>();
        public List<Article> Articles { get; set; } = new List<Article>();
        public List<Article> DataCollection { get; set; } = new List<Article>();
        public List<Post> Posts { get; set; } = new List<Post>();
        public List<Question> Questions { get; set; } = new List<Question>();
        public List<Topic> Topics { get; set; } = new List<Topic>();
        public List<NewGoods> NewGoods { get; set; } = new List<NewGoods>();
        public List<Quiz> Quizzes { get; set; } = new List<Quiz>();
        public AreaActivities Area { get; set; } = new AreaActivities();
        public List<SystemNotice> SystemNotices { get; set; } = new List<SystemNotice>();
        public Dictionary<string, string> ShouyeTextures { get; set; } = new Dictionary<string, string>();
        public List<ShopGoods> ShopGoods { get; set; } = new List<ShopGoods>();

        /// <summary>Logged-in sessions: the request's uid -> user id.</summary>
        [JsonIgnore]
        public Dictionary<string, int> Sessions { get; } = new Dictionary<string, int>();

        /// <summary>System notices already delivered to a uid, so each one is shown once.</summary>
        [JsonIgnore]
        public HashSet<string> DeliveredNotices { get; } = new HashSet<string>();

        /// <summary>Analytics posts received (addstatistic, statisticsData), oldest first.</summary>
        [JsonIgnore]
        public List<Statistic> Statistics { get; } = new List<Statistic>();

        static readonly JsonSerializerOptions ReadOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        };

        public static ServerData Load(string path)
        {
            return JsonSerializer.Deserialize<ServerData>(File.ReadAllText(path), ReadOptions);
        }

        public User UserById(int id)
        {
            return Users.Find(u => u.Id == id);
        }

        public User UserByPhone(string phone)
        {
            return Users.Find(u => u.Phone == phone);
        }

        public Goods GoodsById(int id)
        {
            return Goods.Find(g => g.Id == id);
        }

        public Exchange ExchangeById(int id)
        {
            return Exchanges.Find(e => e.Id == id);
        }
    }

    public class AppSettings
    {
        public string Version { get; set; } = "1.0.0";
        public string UpdateText { get; set; } = string.Empty;
        public string DownloadPath { get; set; } = string.Empty;
        public bool Live { get; set; }
        public bool IndexReference { get; set; }
    }

    public class Exchange
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
        public bool Show { get; set; }
        public bool Market { get; set; }
        public bool Rank { get; set; }
        public bool ThreeLevel { get; set; }
        public bool FiveLevel { get; set; }
        public bool Open { get; set; }
        public int IndexGoodsId { get; set; }
    }

    public class NoticeTag
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int DzpId { get; set; }
        public int Order { get; set; }
        public bool Show { get; set; }
    }

    /// <summary>A traded item and its quote of the day.</summary>
    public partial class Goods
    {
        public int Id { get; set; }
        public int DzpId { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        /// <summary>EGoodsType: 0 normal, 1 index, 2 key index.</summary>
        public int Type { get; set; }
        public double YdClose { get; set; }
        public double Open { get; set; }
        public double Top { get; set; }
        public double Bottom { get; set; }
        public double Recent { get; set; }
        /// <summary>Price five minutes ago, for the five-minute rise/fall ranks.</summary>
        public double FiveMinPrice { get; set; }
        public int DealCount { get; set; }
        public int DealCountWeek { get; set; }
        public int Stock { get; set; }
        public double PublishPrice { get; set; }
        public int ClickDay { get; set; }
        public int ClickWeek { get; set; }
        public int CommentWeek { get; set; }
        public int CommentHot { get; set; }
    }

    public partial class User
    {
        public int Id { get; set; }
        public string Phone { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        /// <summary>Built-in head image number.</summary>
        public int Image { get; set; }
        /// <summary>Uploaded head image path on this server, empty for the built-in one.</summary>
        public string Avatar { get; set; } = string.Empty;
        public int Coins { get; set; }
        /// <summary>V level, 0 for an ordinary user.</summary>
        public int Dl { get; set; }
        public int Renzheng { get; set; }
        public bool Ar { get; set; }
        public int Force { get; set; }
        public int RegisterDays { get; set; }
        public string Intro { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
        public bool Answerer { get; set; }
        public bool SignedToday { get; set; }
        /// <summary>Shown in the home page's daily picks (stamps popular).</summary>
        public bool Popular { get; set; }
        public List<int> Options { get; set; } = new List<int>();
        public List<int> Follows { get; set; } = new List<int>();
        /// <summary>What the user has seen in the lists behind the badges; the rest counts as new (PK_SC_NoticeMessage).</summary>
        [JsonIgnore]
        public SeenItems Seen { get; } = new SeenItems();
    }

    /// <summary>
    /// The items a user's lists held when the user last opened them: the comments received, the posts that @ the user, the tips
    /// to the user's content, the fans (their user ids) and the posts of the users followed.
    /// </summary>
    public class SeenItems
    {
        public HashSet<int> Comments { get; } = new HashSet<int>();
        public HashSet<int> ToMe { get; } = new HashSet<int>();
        public HashSet<int> Tips { get; } = new HashSet<int>();
        public HashSet<int> Fans { get; } = new HashSet<int>();
        public HashSet<int> Followed { get; } = new HashSet<int>();
    }

    /// <summary>Banner, start-page activity, splash ad or small ad (EActivity).</summary>
    public class Activity
    {
        public int Id { get; set; }
        /// <summary>banner, special, single, splash or small.</summary>
        public string Slot { get; set; }
        public string Title { get; set; }
        public string Photo { get; set; } = string.Empty;
        public string BigPhoto { get; set; } = string.Empty;
        /// <summary>EActivityType.</summary>
        public int Type { get; set; }
        /// <summary>ESmallAdvType: the slot of a small ad, the link kind of a splash ad.</summary>
        public int SmallType { get; set; }
        public string Param { get; set; } = string.Empty;
        public int BeginDays { get; set; }
        public int EndDays { get; set; }
        /// <summary>Display time of a splash ad.</summary>
        public int Seconds { get; set; }
    }

    public partial class Article
    {
        public int Id { get; set; }
        /// <summary>Notice tag id (information tab).</summary>
        public int Notice { get; set; }
        /// <summary>EInformationType (articleclassify).</summary>
        public int Classify { get; set; }
        public string Title { get; set; }
        public string Source { get; set; }
        public string Description { get; set; }
        public int MinutesAgo { get; set; }
        public int Views { get; set; }
        public string Image { get; set; } = string.Empty;
        public int AuthorId { get; set; }
    }

    /// <summary>A dongtai post (EDongtaiItem).</summary>
    public partial class Post
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int DzpId { get; set; }
        /// <summary>The bar the post is in, 0 for none.</summary>
        public int BarId { get; set; }
        /// <summary>EContentType of the post.</summary>
        public int Type { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Label { get; set; } = string.Empty;
        public double MinutesAgo { get; set; }
        public int Likes { get; set; }
        public int Reads { get; set; }
        public bool Top { get; set; }
        public List<string> Pictures { get; set; } = new List<string>();
        public List<int> LikedBy { get; set; } = new List<int>();
        /// <summary>EContentType and id of the content the post links (4 a goods), 0 for none.</summary>
        public int LinkType { get; set; }
        public int LinkId { get; set; }
    }

    public class Question
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Content { get; set; }
        public int Reward { get; set; }
        public int MinutesAgo { get; set; }
        public int Likes { get; set; }
        public int Reads { get; set; }
        public bool Hot { get; set; }
        public int AcceptedAnswerId { get; set; }
        /// <summary>Answers the asker has seen; the rest show as new in 我的提问.</summary>
        public int SeenAnswers { get; set; }
        /// <summary>Its answers and the replies to them.</summary>
        public List<Answer> Answers { get; set; } = new List<Answer>();
    }

    /// <summary>An answer to a question, or a reply to one of its answers.</summary>
    public class Answer
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Content { get; set; }
        /// <summary>Minutes before the server's start; negative for answers made while it runs.</summary>
        public double MinutesAgo { get; set; }
        public int Likes { get; set; }
        /// <summary>The answer a reply answers, 0 for an answer.</summary>
        public int ReplyTo { get; set; }
        /// <summary>Replies to this answer its writer has seen; the rest show as new in 我的回答.</summary>
        public int SeenReplies { get; set; }
    }

    public class Topic
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public int UserId { get; set; }
        public int Order { get; set; }
        public int MinutesAgo { get; set; }
        public string BigImage { get; set; } = string.Empty;
        public string SmallImage { get; set; } = string.Empty;
        public int Views { get; set; }
        public int Hb { get; set; }
    }

    /// <summary>A new issue: subscription (申购), appointment and deposit (托管) periods, in days from today.</summary>
    public class NewGoods
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public int DzpId { get; set; }
        public int TotalNum { get; set; }
        public double PublishPrice { get; set; }
        public double SuccessRate { get; set; }
        public string Phone { get; set; } = string.Empty;
        public int[] ApplyBuyDays { get; set; }
        public int[] AppointmentDays { get; set; }
        public int[] TrusteeshipDays { get; set; }
        public int? ListedDays { get; set; }
        /// <summary>Its announcement article, 0 for none.</summary>
        public int ArticleId { get; set; }
    }

    /// <summary>An index guess of the home page (IndexQuizInfo).</summary>
    public class Quiz
    {
        public int Id { get; set; }
        public int DzpId { get; set; }
        public int Prize { get; set; }
        public List<int> Long { get; set; } = new List<int>();
        public List<int> Short { get; set; } = new List<int>();
    }

    public class AreaActivities
    {
        public string Title { get; set; } = string.Empty;
        public List<AreaActivity> List { get; set; } = new List<AreaActivity>();
    }

    public class AreaActivity
    {
        public int Id { get; set; }
        public string Image { get; set; }
        public string Link { get; set; }
        /// <summary>Reward text shown on the item, empty for none.</summary>
        public string Reward { get; set; } = string.Empty;
        public int EndDays { get; set; }
    }

    public class SystemNotice
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public bool Enabled { get; set; }
    }

    /// <summary>A red-coin shop item (EHBGoodsInfo).</summary>
    public class ShopGoods
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Tips { get; set; }
        public int Price { get; set; }
        public string Image { get; set; }
        /// <summary>The big picture of the goods page, and the grid's picture once it is sold out.</summary>
        public string DetailImage { get; set; } = string.Empty;
        public string SoldOutImage { get; set; } = string.Empty;
        public int Stock { get; set; }
        /// <summary>Taken off the shop (已下架).</summary>
        public bool Down { get; set; }
    }

    public class Statistic
    {
        public string Action { get; set; }
        public string Uid { get; set; }
        public Dictionary<string, string> Fields { get; set; }
    }
}
