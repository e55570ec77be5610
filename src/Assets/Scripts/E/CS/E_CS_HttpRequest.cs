/*
 * Builds outgoing HTTP requests, one class per server action. Each constructor sets the inherited
 * action string, the caller fills the public fields, and Encode adds them as form entries through
 * AddFormDic under the server's key names, which often differ from the field names. Free-text
 * bodies for comments, articles, posts and feedback pass through WriteUTF first. Several boolean
 * choices are sent as the codes 1 and 2. Encode reads the fields at the moment it runs, so they
 * must be set before it is called.
 */
namespace E
{
    /// <summary>
    /// 采纳答案
    /// </summary>
    public class PK_CS_AcceptAnswerInfo : BaseHttpRequest
    {
        public PK_CS_AcceptAnswerInfo()
        {
            this.action = "adoptans";
        }

        /// <summary>
        /// 问题ID
        /// </summary>
        public int questionId;

        /// <summary>
        /// 回答ID
        /// </summary>
        public int answerId;

        /// <summary>
        /// Sends questionId under the key qid and answerId under aid.
        /// </summary>
        public override void Encode()
        {
            this.AddFormDic("qid", this.questionId.ToString());
            this.AddFormDic("aid", this.answerId.ToString());
        }

    }

    /// <summary>
    /// 添加评论
    /// </summary>
    public class PK_CS_AddComment : BaseHttpRequest
    {
        public PK_CS_AddComment()
        {
            this.action = "addComment";
        }

        public int orderid;
        public int type;
        public string content;
        /// <summary>
        /// 盈亏工具 id
        /// </summary>
        public int md;

        /// <summary>
        /// 是否是互动评论
        /// </summary>
        public bool interlocution;

        public override void Encode()
        {
            this.AddFormDic("orderid", this.orderid.ToString());
            this.AddFormDic("content", this.WriteUTF(this.content));
			this.AddFormDic("type", this.type.ToString());
            // md is added only when it is non-zero, so a zero value means the md entry is left out
            // of the form entirely.
            if (this.md != 0)
            {
                this.AddFormDic("md", this.md.ToString());
            }

            // interlocution goes through bool.ToString, which sends True or False rather than a
            // 1/2 code.
            this.AddFormDic("answer", this.interlocution.ToString());
        }
    }

    /// <summary>
    /// 发表大V文章
    /// </summary>
    public class PK_CS_AddDaVArtical : BaseHttpRequest
    {
        public PK_CS_AddDaVArtical()
        {
            this.action = "addDaVArtical";
        }

        public string content;

        public override void Encode()
        {
            this.AddFormDic("content", this.WriteUTF(this.content));
        }
    }

    /// <summary>
    /// 添加动态
    /// </summary>
    public class PK_CS_AddDongtai : BaseHttpRequest
    {
        public PK_CS_AddDongtai()
        {
            this.action = "adt";
        }

        /// <summary>
        /// 动态内容
        /// </summary>
        public string c;

        public override void Encode()
        {
            this.AddFormDic("c", this.WriteUTF(this.c));
        }


    }

    /// <summary>
    /// 添加预警
    /// </summary>
    public class PK_CS_AddEarlyWaringAction : BaseHttpRequest
    {
        public PK_CS_AddEarlyWaringAction()
        {
            this.action = "addorupdateEarlyWaring";
        }

        /// <summary>
        /// Every field has a default, so any value left unset is still sent: numbers as 0 and
        /// telephone as an empty string.
        /// </summary>
        public int goodsId = 0;

        public float aftertopprice = 0;

        public float afterdownprice = 0;

        public float top = 0;

        public float down = 0;


        public string telephone = string.Empty;

        public int type = 0;

        /// <summary>
        /// Always adds all seven entries, including the zero defaults, so the server cannot tell an
        /// unset limit from a real 0.
        /// </summary>
        public override void Encode()
        {
            this.AddFormDic("goodsId", this.goodsId.ToString());
            this.AddFormDic("aftertopprice", this.aftertopprice.ToString());
            this.AddFormDic("afterdownprice", this.afterdownprice.ToString());
            this.AddFormDic("top", this.top.ToString());
            this.AddFormDic("down", this.down.ToString());
            this.AddFormDic("telephone", this.telephone);
            this.AddFormDic("type", this.type.ToString());


        }


    }

    /// <summary>
    /// 添加反馈
    /// </summary>
    public class PK_CS_AddFeedback : BaseHttpRequest
    {
        public PK_CS_AddFeedback()
        {
            this.action = "addFeedback";
        }


        public string content;
        public override void Encode()
        {
            this.AddFormDic("content", this.WriteUTF(this.content));
        }
    }

    /// <summary>
    /// 添加工作证明
    /// </summary>
    public class PK_CS_AddIntroduction : BaseHttpRequest
    {
        public PK_CS_AddIntroduction()
        {
            this.action = "userintroduction";
        }

        public string content;
        public int userid;


        /// <summary>
        /// Sends the text under the key jianjie without WriteUTF, unlike the other text requests
        /// here. UserInfo reads the same key back into introduction.
        /// </summary>
        public override void Encode()
        {
            this.AddFormDic("jianjie", this.content);
            this.AddFormDic("id", this.userid.ToString());
        }
    }

    /// <summary>
    /// 添加统计张数
    /// </summary>
    public class PK_CS_AddNewStatistics : BaseHttpRequest
    {
        public PK_CS_AddNewStatistics()
        {
            this.action = "addstatistic";
        }

        public int type;
        public int type1;

        public int type2;
        /// <summary>
        /// id defaults to -1 and is sent as rid, so a request that never sets it carries -1.
        /// </summary>
        public int id = -1;

        public string uid;

        public string keyword;
        /// <summary>
        /// uid and keyword are strings added as they are, with no WriteUTF.
        /// </summary>
        public override void Encode()
        {
            this.AddFormDic("type", this.type.ToString());
            this.AddFormDic("rid", this.id.ToString());
            this.AddFormDic("type1", this.type1.ToString());
            this.AddFormDic("type2", this.type2.ToString());
            this.AddFormDic("userid", this.uid);
            this.AddFormDic("keyword", this.keyword);
        }


    }




    /// <summary>
    /// 添加悬赏金额
    /// </summary>
    public class PK_CS_AddQuestionCoinInfo : BaseHttpRequest
    {
        public PK_CS_AddQuestionCoinInfo()
        {
            this.action = "addmoney";
        }

        /// <summary>
        /// 问题Id
        /// </summary>
        public int qid;

        /// <summary>
        /// H币数
        /// </summary>
        public int num;

        public override void Encode()
        {
            this.AddFormDic("qid", this.qid.ToString());
            this.AddFormDic("num", this.num.ToString());
        }
    }

    /// <summary>
    /// 统计运营数据请求
    /// </summary>
    public class PK_CS_AddStatisticsData : BaseHttpRequest
    {
        public PK_CS_AddStatisticsData()
        {
            this.action = "statisticsData";
        }

        /// <summary>
        /// 统计类型
        /// （1入口和渠道数据统计）
        /// （2金刚区数据统计）
        /// （3专题页）
        /// （4动态）
        /// （5经纪行）
        /// （6资讯类型）
        /// （7提问）
        /// （8回答）
        /// （9笔记）
        /// （10锁期）
        /// （11盈亏）
        /// </summary>
        public int type;

        /// <summary>
        /// 标签ID
        /// </summary>
        public int idfy;

        /// <summary>
        /// 展示类型
        /// （1横行入口类）
        /// （2竖列入口类）
        /// （3金刚区类）
        /// （4专题类）
        /// （5动态类）
        /// （6经纪行类）
        /// （7资讯类）
        /// （8提问第一页的提问类）
        /// （9提问第一页的回答类）
        /// （10博客类）
        /// （11锁期类）
        /// （12盈亏）
        /// </summary>
        public int step;

        public override void Encode()
        {
            this.AddFormDic("type", this.type.ToString());
            this.AddFormDic("idfy", this.idfy.ToString());
            this.AddFormDic("step", this.step.ToString());
        }
    }

    /// <summary>
    /// 关注
    /// </summary>
    public class PK_CS_Attention : BaseHttpRequest
    {
        public PK_CS_Attention()
        {
            this.action = "aoc";
        }

        /// <summary>
        /// 对方UID
        /// </summary>
        /// <value>The u.</value>
        public int ui;
        public bool aoc;

        /// <summary>
        /// true becomes 1 and false becomes 2, so following user 42 sends aoc=1 and ui=42.
        /// </summary>
        public override void Encode()
        {
            var aoc1 = this.aoc ? 1 : 2;
			this.AddFormDic("aoc", aoc1.ToString());
			this.AddFormDic("ui", this.ui.ToString());
        }
    }

    /// <summary>
    /// 添加个人吧的关注
    /// </summary>
    public class PK_CS_BarAttention : BaseHttpRequest
    {
        public int userid;

        public int barid;

        public bool aoc;

        public PK_CS_BarAttention()
        {
            this.action = "attbarorcancle";
        }

        /// <summary>
        /// Uses the same 1/2 encoding of aoc as PK_CS_Attention, plus the user and bar ids.
        /// </summary>
        public override void Encode()
        {
            var aoc1 = this.aoc ? 1 : 2;
            this.AddFormDic("aoc", aoc1.ToString());
            this.AddFormDic("userid", this.userid.ToString());
            this.AddFormDic("barid", this.barid.ToString());
        }
    }

    /// <summary>
    /// 个人吧发言
    /// </summary>
    public class PK_CS_BarPosts : BaseHttpRequest
    {
        public PK_CS_BarPosts()
        {
            this.action = "gtbl";
        }

        public BarPosts barType;
        public int barId;
        public int page;

        /// <summary>
        /// barType is sent as its enum integer under t, with the bar id as id and the page number
        /// as p.
        /// </summary>
        public override void Encode()
        {
            this.AddFormDic("id", this.barId.ToString());
            this.AddFormDic("t", ((int)this.barType).ToString());
            this.AddFormDic("p", this.page.ToString());
        }
    }

    /// <summary>
    /// 新品介绍
    /// </summary>
    public class PK_CS_BuyNewGoodsInfo : BaseHttpRequest
    {
        public PK_CS_BuyNewGoodsInfo()
        {
            this.action = "getNewGoodsInfoList";
        }

        /// <summary>
        /// Adds no entries, so the request carries only its action name.
        /// </summary>
        public override void Encode()
        {
        }


    }

    /// <summary>
    /// 赞／取消赞
    /// </summary>
    public class PK_CS_CancelOrPointPrise : BaseHttpRequest
    {
        public PK_CS_CancelOrPointPrise()
        {
            this.action = "cancelOrPointPrise";
        }

        public int id;

        public bool isLike;

        public EContentType pt = EContentType.Comment;

        /// <summary>
        /// isLike maps to type 1 for like and 2 for unlike. pt sends the content kind as its enum
        /// integer and stays Comment unless the caller changes it.
        /// </summary>
        public override void Encode()
        {
            var likeInt = this.isLike ? 1 : 2;
            this.AddFormDic("id", this.id.ToString());
            this.AddFormDic("type", likeInt.ToString());

            this.AddFormDic("pt", ((int)this.pt).ToString());

        }
    }

    /// <summary>
    /// 收藏文章
    /// </summary>
    public class PK_CS_ChangeCollectArticle : BaseHttpRequest
    {
        public PK_CS_ChangeCollectArticle()
        {
            this.action = "collectArticle";
        }

        public int ArticleId;

        public int Collect;

        public override void Encode()
        {
            this.AddFormDic("articleId", this.ArticleId.ToString());
            this.AddFormDic("collect", this.Collect.ToString());
        }
    }

    /// <summary>
    /// 收藏笔记
    /// </summary>
    public class PK_CS_ChangeCollectDav : BaseHttpRequest
    {
        public PK_CS_ChangeCollectDav()
        {
            this.action = "collectionAndCancelDavArtical";
        }

        public int davArticalId;
        public int type;
        public override void Encode()
        {
            this.AddFormDic("davArticalId", this.davArticalId.ToString());
            this.AddFormDic("type", this.type.ToString());
        }
    }

    /// <summary>
    /// 收藏问答
    /// </summary>
    public class PK_CS_ChangeCollectInterlocution : BaseHttpRequest
    {
        public PK_CS_ChangeCollectInterlocution()
        {
            // Uses the same action name as PK_CS_ChangeCollectArticle. The two differ only in
            // sending qid instead of articleId.
            this.action = "collectArticle";
        }

        public int qid;

        public int Collect;

        public override void Encode()
        {
            this.AddFormDic("qid", this.qid.ToString());
            this.AddFormDic("collect", this.Collect.ToString());
        }
    }

    /// <summary>
    /// 修改密码请求
    /// </summary>
    public class PK_CS_ChangePassword : BaseHttpRequest
    {
        public PK_CS_ChangePassword()
        {
            this.action = "ChangePassword";
        }

        public string passWord;
        public string repassWord;
        public string telephone;
        public string snscode;

        /// <summary>
        /// Calls ToString on each string field, so all four must be set; a null field throws
        /// NullReferenceException during Encode.
        /// </summary>
        public override void Encode()
        {
            this.AddFormDic("passWord", this.passWord.ToString());
            this.AddFormDic("repassWord", this.repassWord.ToString());
            this.AddFormDic("telephone", this.telephone.ToString());
            this.AddFormDic("snscode", this.snscode.ToString());
        }
    }

    /// <summary>
    /// 涨幅榜
    /// </summary>
    public class PK_CS_ChangeRateRanking : BaseHttpRequest
    {
        public PK_CS_ChangeRateRanking()
        {
            this.action = "getChangeRateRanking";
        }

        public int dzpid;

        public override void Encode()
        {
            this.AddFormDic("dzpid", this.dzpid.ToString());
        }
    }

    /// <summary>
    /// 添加／删除自选
    /// </summary>
    public class PK_CS_ChangeSelfOption : BaseHttpRequest
    {
        public PK_CS_ChangeSelfOption()
        {
            this.action = "addordeleteoptional";

            // This is the only request here that also attaches a response object, a
            // PK_SC_ChangeSelfOption.
            this.response = new PK_SC_ChangeSelfOption();
        }

        public int Goodsid;

        public int State;

        /// <summary>
        /// Sends Goodsid under goodsId and State under addordelete.
        /// </summary>
        public override void Encode()
        {
            this.AddFormDic("goodsId", this.Goodsid.ToString());
            this.AddFormDic("addordelete", this.State.ToString());
        }
    }

    public class PK_CS_ChooseUserImage : BaseHttpRequest
    {
        public PK_CS_ChooseUserImage()
        {
            this.action = "chooseImage";
        }
        public int num;

        public override void Encode()
        {
            this.AddFormDic("num", this.num.ToString());
        }
    }

    /// <summary>
    /// 获取自定义话题
    /// </summary>
    public class PK_CS_CustomTopic : BaseHttpRequest
    {
        public PK_CS_CustomTopic()
        {
            this.action = "getdiy";
        }

        public int id;

        /// <summary>
        /// Sends id under the key aid.
        /// </summary>
        public override void Encode()
        {
            this.AddFormDic("aid", this.id.ToString());
        }
    }
}
