/*
 * Builds the client's outgoing server requests: each public request method creates a fresh PK_CS_*
 * or Pk_CS_* package, copies its arguments into the package's fields (sometimes renaming them or
 * casting enums to int), and passes it to the inherited SendHttpRequest. Most methods that take an
 * Action store it in the package's MsgBackAction, so the callback travels with that one request.
 * The shared state is small: a static instance slot set in Awake and read through Instance, the
 * inherited _uid exposed through Uid, and a ping timer reset after each heartbeat. Calls through
 * Instance work only after Awake has run, because the slot is null until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
namespace E
{
    /// <summary>
    /// Holds no request logic of its own beyond filling packages; what happens to a package after
    /// SendHttpRequest depends on the base class.
    /// </summary>
    public class HttpNetworkManager : HttpNetworkManagerBase
    {

        /// <summary>
        /// Empty public constructor. The _pingTimer field initializer still runs when the object is
        /// created, so the timer exists before Awake or any send method uses it.
        /// </summary>
        public HttpNetworkManager()
        {

        }

        /// <summary>
        /// Backs Instance. It stays null until an Awake call sets it, and each later Awake on
        /// another object of this class overwrites it, so the last one to wake becomes the shared
        /// instance.
        /// </summary>
        private static HttpNetworkManager _instance = null;
        /// <summary>
        /// Created inline, so SendHeartBeatPackage can call Reset without a null check. The
        /// heartbeat method is the only code in this class that touches it.
        /// </summary>
        protected Timer _pingTimer = new Timer();
        /// <summary>
        /// Stores this in the static slot before calling GetUID, so any code reached from GetUID
        /// that goes through Instance finds this object rather than null.
        /// </summary>
        public void Awake()
        {
            _instance = this;
            GetUID();
        }

        /// <summary>
        /// Returns the raw field with no lazy creation. A call such as Instance.SendLogoutRequest()
        /// made before Awake dereferences null and throws NullReferenceException.
        /// </summary>
        public static HttpNetworkManager Instance
        {
            get { return _instance; }
        }


        /// <summary>
        /// Reads and writes the inherited _uid with no validation, so null or empty values pass
        /// through unchanged.
        /// </summary>
        public string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        //心跳发包
        public void SendHeartBeatPackage()
        {
            // The heartbeat package gets no fields set here, so it carries only what its own type
            // supplies. The timer is reset after the package is handed off, which means it
            // measures time since the last heartbeat send, not since any reply.
            var package = new PK_CS_HeartBeat();
            SendHttpRequest(package);
            _pingTimer.Reset();
        }

        //发送添加自选请求
        public void SendAddSelfOptionRequset(int goodsid)
        {
            // Add and delete share one package type and differ only in State: 1 here, 2 in the
            // delete method below. For example, SendAddSelfOptionRequset(42) sends Goodsid 42 with
            // State 1.
            var package = new PK_CS_ChangeSelfOption();
            package.Goodsid = goodsid;
            package.State = 1;
            SendHttpRequest(package);
        }

        //发送删除自选请求
        public void SendDelSelfOptionRequset(int goodsid)
        {
            var package = new PK_CS_ChangeSelfOption();
            package.Goodsid = goodsid;
            package.State = 2;
            SendHttpRequest(package);
        }

        //发送大宗品请求
        public void SendGetAllGoodsByDzpRequest(int dzpid)
        {
            var package = new PK_CS_GetAllGoodsByDzp();
            package.Dzpid = dzpid;
            SendHttpRequest(package);
        }

        //发送获取全屏广告请求
        public void SendFullGuanggaoRequest()
        {

            var package = new PK_CS_GetFullGuanggaoImage();
            SendHttpRequest(package);
        }

        //发送获取所有指数的请求
        public void SendGetAllMarketIndexGoods(Action action)
        {
            // The Action parameter has no default here, unlike most callback methods, so callers
            // must pass something explicitly, though null still compiles and is stored as is.
            var package = new PK_CS_GetAllMarketIndexGoods();
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        //发送获取某个大商品的所有分时数据请求
        public void SendGetMarketMinData(int goodsid, int type)
        {
            // The two SendGetMarketMinData overloads fill the same package type differently. This
            // one sets MinType and leaves Date at its field default, while the DateTime overload
            // sets Date and leaves MinType at its default. SendGetMarketMinData(5, 1) sends
            // Goodsid 5 with MinType 1, and overload resolution picks by the second argument's
            // type.
            var package = new PK_CS_GetMarketMinData();
            package.Goodsid = goodsid;
            package.MinType = type;
            SendHttpRequest(package);
        }

        //发送获取某个大商品的某一天的的所有分时数据请求
        public void SendGetMarketMinData(int goodsid, DateTime date)
        {
            // A specific day is requested by Date alone; MinType is not set on this path.
            var package = new PK_CS_GetMarketMinData();
            package.Goodsid = goodsid;
            package.Date = date;
            SendHttpRequest(package);
        }

        //获取短信验证码
        public void SendGetPhoneCode(string phoneno)
        {
            // The phone number is copied verbatim. Trimming and format checks, if any, must happen
            // before this call.
            var package = new PK_CS_GetPhoneCode();
            package.PhoneNo = phoneno;
            SendHttpRequest(package);
        }

        //获取品种价量列表
        public void SendGetLargeSingle(int id, int co, Action action = null)
        {
            // The parameter co fills the package's count field. For example, SendGetLargeSingle(3,
            // 20) sends id 3 and count 20.
            var package = new PK_CS_GetLargeSingle();
            package.id = id;
            package.count = co;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        //获取价格点位
        public void SendGetPricePionts( int id)
        {
            var package = new PK_CS_GetPricePionts();
            package.goodsid = id;
            SendHttpRequest(package);
        }

        /// <summary>
        /// Clear runs on a freshly created package, so it matters only if the package type
        /// pre-fills its list. The list is then rebuilt in the caller's order. The Count &gt; 0
        /// guard only skips an empty loop, so an empty input still sends an empty config. A null
        /// list throws at Count before anything is sent.
        /// </summary>
        public void SendHangqingEditInfo(List<DzpEditInfo> dzpedit)
        {
            var package = new PK_CS_HangqingEdit();
            package.dzpEditConfig.Clear();
            if (dzpedit.Count > 0)
            {
              for (int i = 0; i < dzpedit.Count; i++)
              {
                 package.dzpEditConfig.Add(dzpedit[i]);
              }
            }
            SendHttpRequest(package);
        }

        //获取我的e片红活动列表
        public void SendGetDallanorActivity(int t)
        {
            var package = new PK_CS_GetMyDallanorActivity();
            package.type = t;
            SendHttpRequest(package);
        }

        //获取我的消息列表
        public void SendGetMyNewsList()
        {
            var package = new PK_CS_GetMyNewsList();
            SendHttpRequest(package);
        }

        //发送登录请求
        public void SendLoginRequest(string phoneno, string password, bool iscloselogin = false)
        {
            // IsCloseLogin defaults to false. All three fields are set before the send, so the
            // assignment order has no effect.
            var package = new PK_CS_Login();
            package.Password = password;
            package.PhoneNo = phoneno;
            package.IsCloseLogin = iscloselogin;
            SendHttpRequest(package);
        }

        //登出操作
        public void SendLogoutRequest()
        {
            var package = new PK_CS_Logout();
            SendHttpRequest(package);
        }

        //初始化本地状态
        public void SendInitLoginRequest(Action action = null)
        {
            // The optional callback is stored even when null, so a caller that passes nothing gets
            // a package whose MsgBackAction is null.
            var package = new PK_CS_InitLogin();
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        //获取资讯文章
        public void SendGetInformationArticleRequest(int articleid)
        {
            var package = new PK_CS_GetAricleById();
            package.ArticleId = articleid;
            SendHttpRequest(package);
        }
        //改变收藏操作
        public void SendUnCollectArticleRequset(int articleid)
        {
            // For article collection, Collect 0 means uncollect and the sibling method below sends
            // 1 for collect. Both use PK_CS_ChangeCollectArticle and differ only in that value.
            var package = new PK_CS_ChangeCollectArticle();
            package.ArticleId = articleid;
            package.Collect = 0;
            SendHttpRequest(package);
        }

        //改变收藏操作
        public void SendCollectArticleRequset(int articleid)
        {
            var package = new PK_CS_ChangeCollectArticle();
            package.ArticleId = articleid;
            package.Collect = 1;
            SendHttpRequest(package);
        }

        //获取投资参考
        public void SendGetInvestmentReferenceRequest(int id, int num, Action action = null)
        {
            // The parameter names are mapped onto differently named fields: id fills rid and num
            // fills count. For example, (10, 15) sends rid 10 and count 15.
            var package = new PK_CS_InvestmentReference();
            package.MsgBackAction = action;
            package.rid = id;
            package.count = num;
            SendHttpRequest(package);
        }

        //获取资讯文章列表
        public void SendGetNewArticleListRequest(int tag, int type, int count, int index = 0, Action action = null)
        {
            // The parameters are renamed on the way into the package: tag goes to dzpid, type to
            // articleclassify, and index to articleid. For example, (3, 2, 20) sends dzpid 3,
            // articleclassify 2, count 20 and articleid 0, because index defaults to 0.
            // SendGetInformationArticleListRequest uses the same mapping with a different package
            // type.
            var package = new PK_CS_GetNewArticlesList();
            package.MsgBackAction = action;
            package.dzpid = tag;
            package.articleclassify = type;
            package.count = count;
            package.articleid = index;
            SendHttpRequest(package);
        }

        //根据商品id获取行情
        public void SendGetGoodsMarketInfoById(string ids)
        {
            // The ids go as one string in whatever format the caller built. This method does not
            // split or check it.
            var package = new PK_CS_GetGoodsMarketInfoById();
            package.GoodsList = ids;
            SendHttpRequest(package);
        }

        //发送添加刊文
        public void SendAddDavArticle(string content)
        {
            var package = new PK_CS_AddDaVArtical();
            package.content = content;
            SendHttpRequest(package);
        }

        //获取刊文列表（向上）
        public void SendGetDavArticalListUp(int id, int count, Action action = null)
        {
            // The Up and Down list methods fill identical fields (id, and size from count). Only
            // the package type tells the server which direction to page.
            var package = new PK_CS_GetDavArticalListUp();
            package.MsgBackAction = action;
            package.id = id;
            package.size = count;
            SendHttpRequest(package);
        }

        //获取刊文列表（向下）
        public void SendGetDavArticalListDown(int id, int count, Action action = null)
        {
            var package = new PK_CS_GetDavArticalListDown();
            package.MsgBackAction = action;
            package.id = id;
            package.size = count;
            SendHttpRequest(package);
        }

        //获取刊文
        public void SendGetDavArticle(int id)
        {
            var package = new PK_CS_GetDavAricleById();
            package.Id = id;
            SendHttpRequest(package);
        }

        //获取成交档位数据
        public void SendGetDealLevel(int goodsid)
        {
            var package = new PK_CS_GetDealLevelData();
            package.Goodsid = goodsid;
            SendHttpRequest(package);
        }

        //获取首页纹理
        public void SendShouyeTextureRequest(Action action = null)
        {
            var package = new PK_CS_GetShouyeTexture();
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        //获取资讯文章列表
        public void SendGetInformationArticleListRequest(int tag, int type, int count, int index = 0, Action action = null)
        {
            // Same field mapping as SendGetNewArticleListRequest, with PK_CS_GetArticlesList as
            // the package type. Which list the server returns depends on that type alone.
            var package = new PK_CS_GetArticlesList();
            package.MsgBackAction = action;
            package.dzpid = tag;
            package.articleclassify = type;
            package.count = count;
            package.articleid = index;
            SendHttpRequest(package);
        }

       /// <summary>
       /// The parameter order (aftertopprice, afterdownprice, top, down) differs from the
       /// assignment order below. All four are floats, so swapped arguments compile silently.
       /// AddPreWarningRequest(7, 10.5f, 9.5f, 11f, 9f, 1) sets goodsId 7, aftertopprice 10.5,
       /// afterdownprice 9.5, top 11, down 9 and type 1.
       /// </summary>
       public void AddPreWarningRequest(int goodsid, float aftertopprice,float afterdownprice,float  top,float  down, int type)
        {
            var package = new PK_CS_AddEarlyWaringAction();
            package.goodsId = goodsid;
            package.afterdownprice = afterdownprice;
            package.aftertopprice = aftertopprice;
            package.down = down;
            package.top = top;
            package.type = type;
            SendHttpRequest(package);
        }

        public void DelPreWarningrequest(int id)
        {
            // Deletion is keyed by the warning's own id, not by a goods id, so callers need the id
            // of the stored warning.
            var package = new PK_CS_DelEarlyWaringAction();
            package.id = id;
            SendHttpRequest(package);
        }

        //获取新物上市
        public void SendGetNewGoodsInfoRequest(Action action = null)
        {
            var package = new PK_CS_BuyNewGoodsInfo();
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        public void SendGetDetailDataInfoRequest(int goodsid, int id, int num, Action action = null)
        {
            // The parameters map one to one with a case change: goodsid fills goodsId, and id and
            // num fill the fields of the same names.
            var package = new PK_CS_DetailDataInfo();
            package.MsgBackAction = action;
            package.id = id;
            package.goodsId = goodsid;
            package.num = num;
            SendHttpRequest(package);
        }

        //获取日K线数据
        public void SendGetKDealDataRequest(int goodsid)
        {
            // The daily, weekly and monthly K-line requests all set only Goodsid. The period is
            // chosen solely by which package type is created.
            var package = new PK_CS_GetMarketDailyData();
            package.Goodsid = goodsid;
            SendHttpRequest(package);
        }

        //获取周k线数据
        public void SendGetKWeekDealDataRequest(int goodsid)
        {
            var package = new PK_CS_GetMarketWeekData();
            package.Goodsid = goodsid;
            SendHttpRequest(package);
        }

        //获取月k线数据
        public void SendGetKMonthDealDataRequest(int goodsid)
        {
            var package = new PK_CS_GetMarketMonthData();
            package.Goodsid = goodsid;
            SendHttpRequest(package);
        }

        //获取大宗品中的涨跌幅排名列表
        public void SendGetChangerateRankRequest(int dzpid)
        {
            // The four ranking requests below each set only dzpid and pick the ranking by package
            // type. SendRankList instead uses one generic package and passes the ranking kind as a
            // string.
            var package = new PK_CS_ChangeRateRanking();
            package.dzpid = dzpid;
            SendHttpRequest(package);
        }

        public void SendFiveMinTopDownRankInfo(int dzpid)
        {
            var package = new PK_CS_FiveMinTopDownRankInfo();
            package.dzpid = dzpid;
            SendHttpRequest(package);
        }

        public void SendSwingRateRank(int dzpid)
        {
            var package = new PK_CS_SwingRankInfo();
            package.dzpid = dzpid;
            SendHttpRequest(package);
        }

        public void SendStrikeRank(int dzpid)
        {
            var package = new PK_CS_StrikeRankInfo();
            package.dzpid = dzpid;
            SendHttpRequest(package);
        }

        public void SendRankList(int dzpid,string type)
        {
            // The type string is passed through unchanged, so its accepted values are whatever the
            // server recognises.
            var package = new PK_CS_RankInfo();
            package.dzpid = dzpid;
            package.type = type;
            SendHttpRequest(package);
        }

        //发送改变收藏刊文状态
        public void SendUnCollectDavRequset(int articleid)
        {
            // For dav articles, type 2 means uncollect and the sibling method sends 1 for collect.
            // These values differ from the 0/1 Collect values used for ordinary articles.
            var package = new PK_CS_ChangeCollectDav();
            package.davArticalId = articleid;
            package.type = 2;
            SendHttpRequest(package);
        }

        //发送改变收藏刊文状态
        public void SendCollectDavRequset(int articleid)
        {
            var package = new PK_CS_ChangeCollectDav();
            package.davArticalId = articleid;
            package.type = 1;
            SendHttpRequest(package);
        }

        //获取大V动态
        public void SendGetNewDongtaiListRequest(EDongtaiType type, int num, int userid =0,int dzpId = 0,string ti = "[]", string ii = "[]", Action action = null)
        {
            // This is the first-page form: Up is always true here. Ti and Ii default to the
            // literal text "[]", so a call with no cursors sends that string rather than null. For
            // example, (type, 10) sends Num 10, Ui 0, dzpid 0 and both lists as "[]".
            var package = new PK_CS_GetDongtaiList();
            package.T = type;
            package.Num = num;
            package.Ti = ti;
            package.Ii = ii;
            package.Up = true;
            package.Ui = userid;
            package.dzpid = dzpId;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

         //第二页获取大V动态
        public void SendGetMoreDongtaiListRequest(EDongtaiType type, int num, string ti, string ii, int userid = 0,int dzpId = 0, Action action = null,int id = 0)
        {
            // This is the paging form: Up is always false and id is sent. For
            // EDongtaiType.SelfGoodComm the caller's ti and ii are discarded and "[]" is sent
            // instead, so passing cursors for that type has no effect. For any other type they
            // pass through unchanged.
            var package = new PK_CS_GetDongtaiList();
            package.MsgBackAction = action;
            package.T = type;
            package.Num = num;
            if (type == EDongtaiType.SelfGoodComm)
            {
                package.Ti = "[]";
                package.Ii = "[]";
            } 
            else
            {
                package.Ti = ti;
                package.Ii = ii;
            }
            
            package.Up = false;
            package.Ui = userid;
            package.id = id;
            package.dzpid = dzpId;
            SendHttpRequest(package);
        }


        public void SendGetNewBarDongtaiList(BarPosts type,int page,int barid, Action action = null)
        {
            // The New and More bar post methods build identical packages. Which page comes back is
            // decided only by page, barId and barType.
            var package = new PK_CS_BarPosts();
            package.barType = type;
            package.barId = barid;
            package.page = page;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        public void SendGetMoreBarDongtaiList(BarPosts type,int page,int barid, Action action = null)
        {
            var package = new PK_CS_BarPosts();
            package.barType = type;
            package.barId = barid;
            package.page = page;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        //发送添加动态请求
        public void SendAddDongtaiRequest(string msg)
        {
            var package = new PK_CS_AddDongtai();
            package.c = msg;
            SendHttpRequest(package);
        }

        //发送获取单条动态请求
        public void SendGetOneDongtaiRequest(EContentType type, int index)
        {
            var package = new PK_CS_GetDongtai();
            package.T = type;
            package.I = index;
            SendHttpRequest(package);
        }

        //发送获取赞和跌的用户列表请求
        public void SendGetLikeMeInfoRequest(int updown, int id, int num, Action action = null)
        {
            // Updown is a plain int that selects between the two user lists. This method does not
            // range-check it.
            var package = new PK_CS_GetLikeMeInfo();
            package.MsgBackAction = action;
            package.Num = num;
            package.Updown = updown;
            package.Id = id;
            SendHttpRequest(package);
        }

        //发送新问题请求
        public void SendAddNewQuestionRequest(string msg,int coinNum)

        {
            // coinNum fills the package's num field, so the amount travels under that name.
            var package = new PK_CS_WriteNewQuestion();
            package.content = msg;
            package.num = coinNum;
            SendHttpRequest(package);
        }

        //发送写回答请求
        public void SendWriteAnswerRequest(int qid, int aid, string content)
        {
            var package = new PK_CS_WriteAnswer();
            package.qid = qid;
            package.aid = aid;
            package.content = content;
            SendHttpRequest(package);
        }

        //发送获取最新问题
        public void SendGetNewQuestionRequest(int num, int id, Action action = null)
        {
            // SendGetNewQuestionRequest and SendMoreNewQuestionRequest produce identical packages.
            // First page versus next page depends only on the id the caller passes.
            var package = new PK_CS_GetNewQuestion();
            package.MsgBackAction = action;
            package.num = num;
            package.id = id;
            SendHttpRequest(package);
        }

        //发送获取下一页最新问题
        public void SendMoreNewQuestionRequest(int num, int id, Action action = null)
        {
            var package = new PK_CS_GetNewQuestion();
            package.MsgBackAction = action;
            package.num = num;
            package.id = id;
            SendHttpRequest(package);
        }

        //发送问题收藏请求
        public void SendCollectInterlocutionRequset(int qid)
        {
            var package = new PK_CS_ChangeCollectInterlocution();
            package.qid = qid;
            package.Collect = 0;
            SendHttpRequest(package);
        }
        //发送问题取消收藏请求
        public void SendUnCollectInterlocutionRequset(int qid)
        {
            var package = new PK_CS_ChangeCollectInterlocution();
            package.qid = qid;
            package.Collect = 1;
            SendHttpRequest(package);
        }

        //删除问题
        public void SendDeleteQuestionRequest(int qid, Action action = null)
        {
            var package = new PK_CS_DeleteQutetion();
            package.MsgBackAction = action;
            package.qid = qid;
            SendHttpRequest(package);
        }

        //添加问题分数请求
        public void SendAddCoinRequest(int qid, int num, Action action = null)
        {
            var package = new PK_CS_AddQuestionCoinInfo();
            package.qid = qid;
            package.num = num;
            SendHttpRequest(package);

        }
        //发送获取热门问题
        public void SendGetHotQuestionRequest(int num,long time, Action action = null)
        {
            // time is a long and is copied as is. Its unit and epoch are whatever the caller and
            // server agree on.
            var package = new PK_CS_ShouyeHotAnswer();
            package.MsgBackAction = action;
            package.num = num;
            package.time = time;
            SendHttpRequest(package);
        }

        //发送获取问答系统文章
        public void SendGetInterlocutionArticle(int questionId, int id, int num,bool isanswer,Action action =null)
        {
            // isanswer is stored in the field iswaibu; the names differ but the value passes
            // through unchanged.
            var package = new PK_CS_GetInterlocutionArticle();
            package.MsgBackAction = action;
            package.qid = questionId;
            package.num = num;
            package.id = id;
            package.iswaibu = isanswer;
            SendHttpRequest(package);
        }

        //发送获取个人中心的消息
        public void SendGetMyMessageInfoRequest(int id, int num, int type=0, Action action = null)
        {
            // type defaults to 0, so callers that omit it send 0.
            var package = new PK_CS_GetMyMessageInfo();
            package.MsgBackAction = action;
            package.Id = id;
            package.Num = num;
            package.type = type;
            SendHttpRequest(package);
        }

        //发送获取备忘录列表
        public void SendGetMyMemoListRequest(int num, long time, Action action = null)
        {
            // Uses the same Pk_CS_GetMyMemoInfo package as SendOneMemoRequest, but fixes
            // MemoUpdateType to Memo_Seek, which is what marks this as a list query. MemoId, Title
            // and Content stay at their defaults.
            var package = new Pk_CS_GetMyMemoInfo();
            package.MsgBackAction = action;
            package.Time = time;
            package.Num = num;
            package.MemoUpdateType = EMemoRequestType.Memo_Seek;
            SendHttpRequest(package);
        }

        //发送获取个人中心红日币的列表
        public void SendGetMyCoinDetail(int id, int num, Action action = null)
        {
            var package = new PK_CS_GetMyCoinDetailInfo();
            package.MsgBackAction = action;
            package.id = id;
            package.num = num;
            SendHttpRequest(package);
        }

        //发送获取个人中心整问题列表
        public void SendGetMyQuestionList(int num, int id, Action action = null)
        {
            var package = new PK_CS_GetMyQuestionInfo();
            package.MsgBackAction = action;
            package.num = num;
            package.questionId = id;
            SendHttpRequest(package);
        }

        //发送获取个人中回答与采纳的问题列表
        public void SendGetMyAnswerList(int num, int aid, Action action = null)
        {
            var package = new PK_CS_GetMyAnswerInfo();
            package.MsgBackAction = action;
            package.num = num;
            package.aid = aid;
            SendHttpRequest(package);
        }

        //发送获取自己的现有红日币
        public void SendGetMyCoin(Action action = null)
        {
            var package = new PK_CS_GetMyCoinInfo();
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        //发送采纳回答
        public void SendAcceptAnswerRequest(int questionId, int answerId, Action action = null)
        {
            var package = new PK_CS_AcceptAnswerInfo();
            package.questionId = questionId;
            package.answerId = answerId;
            SendHttpRequest(package);
        }
        //发送签到
        public void SendSigninRequest(Action action = null)
        {
            var package = new PK_CS_RegisterInfo();
            SendHttpRequest(package);
        }

        //发送备忘录操作
        public void SendOneMemoRequest(EMemoRequestType type, int id,string title, string content)
        {
            // The caller-chosen type decides the memo operation. Time and Num are left unset here,
            // unlike the list query, which sets them.
            var package = new Pk_CS_GetMyMemoInfo();
            package.MemoUpdateType = type;
            package.MemoId = id;
            package.Title = title;
            package.Content = content;

            SendHttpRequest(package);
        }

        //发送初始化请求
        public void SendGetInitConfigRequest()
        {
            var package = new PK_CS_Init();
            SendHttpRequest(package);
        }

        //发送获取通知列表
        public void SendGetUserNoticeInfoRequest()
        {
            var package = new PK_CS_IsHaveUnseeData();
            SendHttpRequest(package);
        }

        //发送获取知识文章和刊文
        public void SendGetArticleContent(int type, int id, Action action = null)
        {
            var package = new PK_CS_GetArticleContent();
            package.type = type;
            package.id = id;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        //发送搜索请求
        public void SendSearchRequest(string text, int page, int num, SearchType type, Action action =null)
        {
            // The fields use short names: page fills p, num fills n and type fills t. For example,
            // ("abc", 1, 20, type) sends searchText "abc", p 1 and n 20.
            var package = new PK_CS_Search();
            package.MsgBackAction = action;
            package.searchText = text;
            package.p = page;
            package.n = num;
            package.t = type;
            SendHttpRequest(package);
        }

        //发送获取用户信息请求
        public void SendGetUserInfoRequest(int ui)
        {
            var package = new PK_CS_GetUserInfo();
            package.ui = ui;
            SendHttpRequest(package);
        }



        //发送首页行情请求
        public void SendShouyeHangqing()
        {
            var package = new PK_CS_HangqingIndex();
            SendHttpRequest(package);
        }

        //关注/取消关注请求
        public void SendAttentionRequest(int userid, bool isAttention)
        {
            // aoc carries the direction: true for follow, false for unfollow. The same package
            // type handles both.
            var package = new PK_CS_Attention();
            package.ui = userid;
            package.aoc = isAttention;
            SendHttpRequest(package);
        }

        //吧关注/取消关注请求
        public void SendBarAttentionRequest(int userid,int barid, bool isAttention)
        {
            // As with user attention, aoc sets the direction; barid names the bar and userid the
            // acting user.
            var package = new PK_CS_BarAttention();
            package.userid = userid;
            package.aoc = isAttention;
            package.barid = barid;
            SendHttpRequest(package);
        }

        //发送获取关注/粉丝列表
        public void SendGetAttentionListRequest(int userid, int attentionOrfans, int id, int num, Action action = null)
        {
            // attentionOrfans is an int flag choosing between the two lists, and id with num pages
            // through it.
            var package = new PK_CS_GetAttentionList();
            package.MsgBackAction = action;
            package.ui = userid;
            package.attentionOrfans = attentionOrfans;
            package.id = id;
            package.num = num;
            SendHttpRequest(package);
        }

        public void SendStampsPopular(int i,Action action = null)
        {
            var package = new PK_CS_GetStampsPopular();
            package.MsgBackAction = action;
            package.index = i;
            SendHttpRequest(package);
        }

        public void SendPopularTopic()
        {
            var package = new PK_CS_PopularTopic();
            SendHttpRequest(package);
        }

        public void SendGetTopicsList(int id,int num, Action action = null)
        {
            var package = new PK_CS_GetHotTopicsList();
            package.id = id;
            package.MsgBackAction = action;
            package.num = num;
            SendHttpRequest(package);
        }

        public void SendCustomTopicRequest(int id)
        {
            var package = new PK_CS_CustomTopic();
            package.id = id;
            SendHttpRequest(package);
        }

        public void SendGetIndexQuizInfo(int id, int num, Action action = null)
        {
            var package = new PK_CS_GetIndexQuiz();
            package.id = id;
            package.num = num;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        public void SendGetStubSpriteInfoRequest(int num)
        {
            // The num parameter is written into the package's id field.
            var package = new PK_CS_GetStubSpriteInfo();
            package.id = num;
            SendHttpRequest(package);
        }
        //发送获取盈亏报名信息
        public void SendGetProfitInfoRequest(int profitrequestType, int goodsId,float price,int count, string time, int dealtype,int id,bool ishare ,Action action = null)
        {
            // All nine arguments are copied one to one with no validation. time travels as a
            // string, so its format is up to the caller.
            var package = new PK_CS_GetProfitInfo();
            package.MsgBackAction = action;
            package.profitrequestType = profitrequestType;
            package.goodsId = goodsId;
            package.price = price;
            package.count = count;
            package.time = time;
            package.dealtype = dealtype;
            package.id = id;
            package.ishare = ishare;
            SendHttpRequest(package);
        }

        //发送获取盈亏成交列表
        public void SendGetGoodsDealListRequest(int type,int goodsid)
        {
            var package = new PK_CS_GetGoodsDealList();
            package.profitrequestType = type;
            package.goodsId =goodsid;
            SendHttpRequest(package);
        }

        //发送获取盈亏商品信息
        public void SendProfitGoodsInfoRequest(int id = 0,Action action = null)
        {
            var package = new PK_CS_GetProfitGoodsInfo();
            package.id = id;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        public void SendGetProfitGoodsInfoOfDzpRequest( EProfitResquestType type, int dzpid, int goodsid, Action action = null)
        {
            // The EProfitResquestType enum is cast to int, so the server receives the enum's
            // underlying number.
            var package = new PK_CS_GetProfitGoodsInfoOfDzp();
            package.MsgBackAction = action;
            package.dzpid = dzpid;
            package.goodsid = goodsid;
            package.type = (int)type;
            SendHttpRequest(package);
        }

        //发送删除盈亏成交记录
        public void SendProfitDealdeleteRequest(int type, int goodsid, string ids,Action action = null)
        {
            // ids is sent as one string, so the caller formats multiple record ids into it.
            var package = new PK_CS_GoodsDealDelete();
            package.profitrequestType  = type;
            package.goodsId = goodsid;
            package.ids = ids;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        //发送获取小广告信息
        public void SendGetSmallAdvInfoRequest(ESmallAdvType type)
        {
            // The ESmallAdvType value is cast to int before sending.
            var package = new PK_CS_GetSmallAdv();
            package.type = (int)type;
            SendHttpRequest(package);
        }

        //发送获取广告留言评论列表
        public void SendGetOpenCommentListRequest(EContentType type, int id, EContentType maintype, int mainid, bool isUpComment = false,bool ishotComment = false)
        {
            // Both content types are cast to int. isUpComment and isHotComment default to false,
            // so a plain call asks for neither.
            var package = new PK_CS_GetOpenComment();
            package.type = (int)type;
            package.id = id;
            package.maintype = (int)maintype;
            package.mainid = mainid;
            package.isUpComment = isUpComment;
            package.isHotComment = ishotComment;
            SendHttpRequest(package);
        }

        //发送获取头像|赞踩等列表
        public void SendHeadImageRequest(int orderId, EContentType type, int id, int num, Action action = null)
        {
            // type becomes orderType as an int; orderId, id and num are copied directly.
            var package = new PK_CS_GetHeadImageList();
            package.orderId = orderId;
            package.orderType = (int)type;
            package.id = id;
            package.num = num;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        //发送获取打赏列表
        public void GetDashangInfoRequest(EContentType type, int id)
        {
            var package = new PK_CS_GetDashangInfo();
            package.type = (int)type;
            package.id = id;
            SendHttpRequest(package);
        }

        //发送打赏
        public void SendDashangContent(EContentType type, int id,int hb)
        {
            // hb is written into the hongbi field, so the amount travels under that name.
            var package = new PK_CS_SendDashangContent();
            package.type = (int)type;
            package.id = id;
            package.hongbi = hb;
            SendHttpRequest(package);
        }

        public void SendDataCollectionRequest(int id, int num, Action action = null)
        {
            var package = new PK_CS_DataCollectionAction();
            package.id = id;
            package.num = num;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        public void SendGetDaShangMeInfo( DashangType type, int id, int num, int upordown, Action action = null)
        {
            // DashangType is cast to int; upordown is a plain int selecting direction.
            var package = new PK_CS_SendGetDaShangMeInfo();
            package.type = (int)type;
            package.id = id;
            package.num= num;
            package.upordown = upordown;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        public void GetUpdateHBGoods(int num, int page ,Action action = null)
        {
            // t is always 0 here, so this method only ever requests that one kind; num and page
            // come from the caller.
            var package = new PK_CS_GetUpdateHBGoods();
            package.t = 0;
            package.num = num;
            package.page = page;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        public void EditorAddressInfo(string username,string telephone,string zipcode,string address, int id = 0)
        {
            // id defaults to 0, so a call without it sends 0. The four strings are copied without
            // checks.
            var package = new PK_CS_EditorAddressInfo();
            package.username = username;
            package.telephone = telephone;
            package.zipcode = zipcode;
            package.address = address;
            package.id = id;
            SendHttpRequest(package);
        }

        public void DeleteAddressRequest(int id)
        {
            var package = new PK_CS_DeleteAddressRequest();
            package.id = id;
            SendHttpRequest(package);
        }

        public void SendExchangeGoods(EHBGoodsInfo data)
        {
            // The caller's EHBGoodsInfo object is assigned directly to package.data.
            var package = new PK_CS_Exchange();
            package.data = data;
            SendHttpRequest(package);
        }

        public void GetMyAddress()
        {
            var package = new PK_CS_GetMyAddress();
            SendHttpRequest(package);
        }

        public void OnClickSetDefaultHandler(int id)
        {
            // Sends only the address id to mark as default; nothing here updates local address
            // state.
            var package = new PK_CS_SetDefaultAddress();
            package.id = id;
            SendHttpRequest(package);

        }

        public void GetMyExchangHistory(int eid,int num,Action action = null)
        {
            // eid and num page through the history; the callback travels with the package.
            var package = new PK_CS_GetMyExchangHistory();
            package.eid = eid;
            package.num = num;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        //发送修改用户头像
        public void SendChangeUserImage(int imageId)
        {
            // imageId is written into the package's num field.
            var package = new PK_CS_ChooseUserImage();
            package.num = imageId;
            SendHttpRequest(package);
        }

        //发送获取活动请求
        public void SendGetActivityRequest()
        {
            var package = new PK_CS_GetActivity();
            SendHttpRequest(package);
        }

        //发送添加意见请求
        public void SendAddFeedbackRequest(string content)
        {
            var package = new PK_CS_AddFeedback();
            package.content = content;
            SendHttpRequest(package);
        }


        //发送添加推荐人
        public void SendAddIntroduction(int userid, string content)
        {
            var package = new PK_CS_AddIntroduction();
            package.userid = userid;
            package.content = content;
            SendHttpRequest(package);
        }

        //发送获取修改密码验证码请求
        public void SendChangePassWordPhoneCode(string telephone)
        {
            var package = new PK_CS_GetChangePassWordPhoneCode();
            package.PhoneNo = telephone;
            SendHttpRequest(package);
        }

        //发送获取红币兑换验证码
        public void SendExchangeCoinPhoneCode(string telephone)
        {
            var package = new PK_CS_GetExchangeCoinPhoneCode();
            package.PhoneNo = telephone;
            SendHttpRequest(package);
        }

        //发送验证码验证
        public void SendVerificatoinSnscodeRequest(string telephone,string code)
        {
            var package = new PK_CS_VerificationSnscodeAction();
            package.telephone = telephone;
            package.snscode = code;
            SendHttpRequest(package);
        }

        //发送修改密码
        public void SendChangePasswordRequest(string telephone,string code, string pass1, string pass2)
        {
            // Both password strings are sent as given; this method does not compare pass1 with
            // pass2.
            var package = new PK_CS_ChangePassword();
            package.telephone = telephone;
            package.snscode = code;
            package.passWord  = pass1;
            package.repassWord = pass2;
            SendHttpRequest(package);
        }

        //是否有新的文章刊文通知
        public void SendIsHaveMoreInformationArticleListRequest(int type, int count, int index = 0)
        {
            // Same field mapping as the article list methods (type to articleclassify, index to
            // articleid, defaulting to 0), but no dzpid is sent.
            var package = new PK_CS_IsHasNewArtical();
            package.articleclassify = type;
            package.count = count;
            package.articleid = index;
            SendHttpRequest(package);
        }

        // 是否有新刊文
        public void SendIsHaveMoreDavArticleRequest(int id)
        {
            var package = new PK_CS_IsHaveNewDavAricle();
            package.Id = id;
            SendHttpRequest(package);
        }

        //发送获取资金异动
        public void SendGetMovementCapital(int goodsid)
        {
            var package = new PK_CS_GetMovementCapital();
            package.id = goodsid;
            SendHttpRequest(package);
        }

        //发送获取大宗品资金异动
        public void SendGetMarketMentCapital(int dzpid, int goodsid)
        {
            var package = new PK_CS_GetMarketMentCapital();
            package.goodsid = goodsid;
            SendHttpRequest(package);
        }

        //发送增加评论请求
        public void SendAddArticleCommentRequest(EContentType type, int articalid, string comment, int md = 0,bool isInterlocution = false ,Action action = null)
        {
            // articalid fills orderid and the enum becomes an int. md defaults to 0 and
            // interlocution to false, so a plain article comment sends both defaults.
            var package = new PK_CS_AddComment();
            package.type = (int)type;
            package.orderid = articalid;
            package.content = comment;
            package.md = md;
            package.interlocution = isInterlocution;
            package.MsgBackAction = action;
            SendHttpRequest(package);
        }

        //发送获取评论列表请求
        public void SendGetCommentsRequest(EContentType type, int articalid, int id, int num, bool isreturn, Action action = null)
        {
            // isReturn has no default here, so every caller must choose it; id and num page
            // through the comments.
            var package = new PK_CS_GetComment();
            package.MsgBackAction = action;
            package.type = (int)type;
            package.orderid = articalid;
            package.id = id;
            package.num = num;
            package.isReturn = isreturn;
            SendHttpRequest(package);
        }

        //发送取消点赞| 点赞请求
        public void SendCancelOrPointPraise(int id,bool isLike , EContentType type)
        {
            // isLike true requests a like and false a cancel; the content type is stored in pt
            // without a cast.
            var package = new PK_CS_CancelOrPointPrise();
            package.id = id;
            package.isLike = isLike;
            package.pt = type;
            SendHttpRequest(package);
        }

        //发送系统通知请求
        public void SendSystemNotification()
        {
            var package = new PK_CS_GetSysNotification();
            SendHttpRequest(package);
        }

        //发送统计请求
        public void SendNewStatistics(ENewStatisticsType type, int btype, int contype, int id, string uid, string key = null)
        {
            // btype fills type1 and contype fills type2, while type is cast into type. key
            // defaults to null, so keyword is null unless given. For example, (t, 1, 2, 9, uid)
            // sends type1 1, type2 2, id 9 and keyword null.
            var package = new PK_CS_AddNewStatistics();
            package.type = (int)type;
            package.id = id;
            package.uid = uid;
            package.type1 = btype;
            package.type2 = contype;
            package.keyword = key;
            SendHttpRequest(package);
        }

        //发送统计数据
        public void SendStatiticsData(int type, int idfy, int step)
        {
            // All three ints are copied unchanged into same-named fields.
            var package = new PK_CS_AddStatisticsData();
            package.type = type;
            package.idfy = idfy;
            package.step = step;
            SendHttpRequest(package);
        }

        public void SendGetGoodsInformation(int goodsid)
        {
            var package = new PK_CS_GetGoodsInformation();
            package.goodsid = goodsid;
            SendHttpRequest(package);
        }

        public void SendGetF10Information(int goodsid)
        {
            var package = new PK_CS_GetF10Info();
            package.goodsid = goodsid;
            SendHttpRequest(package);
        }

        //检测更新
        public void GetUpdateApp()
        {
            // Reads ProjectID from AppManager.Instance at call time, so AppManager must already be
            // set up when this runs.
            var package = new PK_CS_GetUpdateApp();
            package.versionCode = AppManager.Instance.ProjectID;
            SendHttpRequest(package);
        }
    }


}
