/*
 * Turns JSON objects from the server into public fields for market quotes, rankings, quiz entries,
 * candlestick bars, money-flow figures, profit reports, articles, order-book levels and user
 * profiles. Each class derives from BaseHttpResponse, and most override DecodeJson to pull values
 * by key through the inherited getInt, getFloat, getDouble, getLong, getStr, getBool, getJson and
 * getIntArray helpers. Server keys often differ from the field names they fill. The ranking
 * responses nest a GoodsMarketInfo, which they decode from their "info" sub-object. A few classes
 * compute extra values such as percentage rates or flow totals, so those steps depend on fields
 * decoded earlier in the same call.
 */
using System;
using LitJson;
using UnityEngine;

namespace E
{
    /// <summary>
    /// 商品市场数据相应
    /// </summary>
    public class GoodsMarketInfo : BaseHttpResponse
    {
        /// <summary>
        /// Gets the id of the goods.
        /// </summary>
        /// <value>The id of the goods.</value>
        public int goodsId;

        /// <summary>
        /// Gets the dzpid.
        /// </summary>
        /// <value>The dzpid.</value>
        public int dzpid;

        /// <summary>
        /// 商品的中文名
        /// </summary>
        public string name;

        /// <summary>
        /// 商品的代码
        /// </summary>
        public string code;

        /// <summary>
        /// 昨收价
        /// </summary>
        public float ydclosingprice;

        /// <summary>
        /// 最新价
        /// </summary>
        public float recentprice;

        /// <summary>
        /// 最高价
        /// </summary>
        public float topprice;

        /// <summary>
        /// 最低价
        /// </summary>
        public float bottomprice;

        /// <summary>
        /// 开盘价
        /// </summary>
        public float openingprice;

        /// <summary>
        /// 成交均价
        /// </summary>
        public double dealprice;

        /// <summary>
        /// 成交量
        /// </summary>
        public int dealcount;

        /// <summary>
        /// 涨跌额
        /// </summary>
        public float topdown;

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public EGoodsType type;

        /// <summary>
        /// Gets the totalprice.
        /// </summary>
        /// <value>The totalprice.</value>
        public double totalprice;

        /// <summary>
        /// Gets a value indicating whether this <see cref="E.GoodsMarketInfo"/> is open.
        /// </summary>
        /// <value><c>true</c> if this instance is open; otherwise, <c>false</c>.</value>
        public bool isOpen;

        /// <summary>
        /// Gets the publishprice.
        /// </summary>
        /// <value>The publishprice.</value>
        public float publishprice;

        /// <summary>
        /// Gets the nowprice.
        /// </summary>
        /// <value>The nowprice.</value>
        public float nowprice;

        /// <summary>
        /// Gets the stock.
        /// </summary>
        /// <value>The stock.</value>
        public int stock;

        /// <summary>
        /// Gets the spritstart.
        /// </summary>
        /// <value>The spritstart.</value>
        public string stubspritetime;

        /// <summary>
        /// Gets the color.
        /// </summary>
        /// <value>The color.</value>
        public string color;

        /// <summary>
        /// Gets the info.
        /// </summary>
        /// <value>The info.</value>
        public string info;

        /// <summary>
        /// Gets the showtime.
        /// </summary>
        /// <value>The showtime.</value>
        public int showtime;

        /// <summary>
        /// 涨跌幅
        /// </summary>
        public double TopDownRate;

        /// <summary>
        /// 换手率
        /// </summary>
        public double ChangeRate;

        /// <summary>
        /// Reads every raw field by its server key first and computes the two percentage fields
        /// last. The percentages use ydclosingprice, topdown, dealcount and stock from this same
        /// call, so moving them above those reads would compute from the previous or default
        /// values.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            this.goodsId = getInt(res, "goodsId");
            this.dzpid = getInt(res, "dzpid");
            this.name = getStr(res, "name");
            this.code = getStr(res, "code");
            this.ydclosingprice = getFloat(res, "ydclosingprice");
            this.recentprice = getFloat(res, "recentprice");
            this.topprice = getFloat(res, "topprice");
            this.bottomprice = getFloat(res, "bottomprice");
            this.openingprice = getFloat(res, "openingprice");
            // dealprice and totalprice are read as double, while the other prices are floats.
            this.dealprice = getDouble(res, "dealprice");
            this.dealcount = getInt(res, "dealcount");
            this.topdown = getFloat(res, "topdown");
            // The integer code is cast straight to EGoodsType. C# enum casts do not check that the
            // value names a defined member, so an unknown code is kept as a bare number.
            this.type = (EGoodsType)getInt(res, "type");
            this.totalprice = getDouble(res, "totalprice");
            // The server sends openOrclose as a number. Only exactly 1 sets isOpen to true; 0, 2
            // or any other value leave it false.
            this.isOpen = getInt(res, "openOrclose") == 1;
            this.publishprice = getFloat(res, "publishprice");
            this.nowprice = getFloat(res, "nowprice");
            this.stock = getInt(res, "stock");
            // The three flash-related fields come from the keys sprittime, spritcolor and
            // sprittype, not from keys that match the field names.
            this.stubspritetime = getStr(res, "sprittime");
            this.color = getStr(res, "spritcolor");
            this.info = getStr(res, "sprittype");
            this.showtime = getInt(res, "showtime");
            // Gives the percentage change against yesterday's close, rounded to two decimals. For
            // example, topdown 0.5 and ydclosingprice 10 give 0.5 / 10 * 100 = 5.00. A zero close
            // yields 0, because float division by zero would produce infinity or NaN.
            this.TopDownRate = ydclosingprice == 0 ? 0 : System.Math.Round(this.topdown / this.ydclosingprice * 100, 2);
            // Gives turnover as a percentage of stock, rounded to two decimals. For example, 250
            // traded out of 10000 gives 250 / 10000 * 100 = 2.50. The 1.0f factor forces float
            // division, because int / int would truncate 250 / 10000 to 0. A zero stock yields 0
            // instead of dividing.
            this.ChangeRate = this.stock == 0 ? 0 : System.Math.Round((this.dealcount * 1.0f) / this.stock * 100f, 2);
        }
    }

    /// <summary>
    /// 热度排行相应
    /// </summary>
    public class HotRateInfo : BaseHttpResponse
    {
        /// <summary>
        /// 商品信息
        /// </summary>
        /// <value>The info.</value>
        public GoodsMarketInfo info;

        /// <summary>
        /// 热度
        /// </summary>
        public float hot;

        /// <summary>
        /// Decodes the nested "info" object into a newly created GoodsMarketInfo. A repeated call
        /// therefore replaces the reference instead of updating the earlier instance. The heat
        /// value is then read from the outer key "point", not from a key named hot.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            var json = this.getJson(res, "info");
            this.info = new GoodsMarketInfo();
            this.info.DecodeJson(json);
            this.hot = getFloat(res, "point");
        }
    }

    /// <summary>
    /// 指数竞猜
    /// </summary>
    public class IndexQuizInfo : BaseHttpResponse
    {

        public int id;

        /// <summary>
        /// 1开多， 2开空
        /// </summary>
        public string calculate;

        /// <summary>
        /// 实际点数
        /// </summary>
        public double actual;

        /// <summary>
        /// 品种名称
        /// </summary>
        public string name;

        /// <summary>
        /// 红包
        /// </summary>
        public int hb;

        /// <summary>
        /// 是否已下注
        /// </summary>
        public bool bottompour;

        /// <summary>
        /// 品种ID
        /// </summary>
        public int dzpid;

        /// <summary>
        /// Maps short server keys onto the fields: p into calculate, which stays a string even
        /// though its codes are numeric; now into actual; nowmoney into hb; isbett into bottompour;
        /// and dzpname into name.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            this.calculate = getStr(res, "p");
            this.actual = getDouble(res, "now");
            this.dzpid = getInt(res, "dzpid");
            this.id = getInt(res, "id");
            this.name = getStr(res, "dzpname");
            this.hb = getInt(res, "nowmoney");
            this.bottompour = getBool(res, "isbett");
        }
    }

    /// <summary>
    /// 二级线信息
    /// </summary>
    [SerializeField]
    public class KDealData : BaseHttpResponse
    {

        public float openprice;

        /// <summary>
        /// 最高价
        /// </summary>
        public float topprice;

        /// <summary>
        /// 最低价
        /// </summary>
        public float lowprice;

        /// <summary>
        /// 收盘价
        /// </summary>
        public float closeprice;

        /// <summary>
        /// 均价
        /// </summary>
        public float avgprice;

        /// <summary>
        /// 涨跌幅
        /// </summary>
        public float changerate;

        /// <summary>
        /// 涨跌额
        /// </summary>
        public float topdown;

        /// <summary>
        /// 振幅
        /// </summary>
        public float topdownrate;

        /// <summary>
        /// 成交量
        /// </summary>
        public int amout;

        /// <summary>
        /// 成交额
        /// </summary>
        public double totalprice;

        /// <summary>
        /// 时间类型
        /// </summary>
        public int type;

        /// <summary>
        /// 时间
        /// </summary>
        public long date;

        /// <summary>
        /// 日线，分时线，周线，月线
        /// </summary>
        public EKDealData dataType;
        /// <summary>
        /// DecodeJson fills MA5, MA10 and MA30 from the keys five, ten and thirty, not from keys
        /// named after the fields.
        /// </summary>
        public float MA5, MA10, MA20, MA30, MA60;

        /// <summary>
        /// Fills one bar's prices, volume and time from keys that mostly match the field names. The
        /// volume key keeps the spelling amout, date is read as a long, and dataType is cast from
        /// its integer code to EKDealData without any range check.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            this.openprice = getFloat(res, "openprice");
            this.topprice = getFloat(res, "topprice");
            this.lowprice = getFloat(res, "lowprice");
            this.closeprice = getFloat(res, "closeprice");
            this.avgprice = getFloat(res, "avgprice");
            this.changerate = getFloat(res, "changerate");
            this.topdown = getFloat(res, "topdown");
            this.topdownrate = getFloat(res, "topdownrate");
            this.amout = getInt(res, "amout");
            this.totalprice = getDouble(res, "totalprice");
            this.type = getInt(res, "type");
            this.date = getLong(res, "date");
            this.dataType = (EKDealData)getInt(res, "dataType");
            this.MA5 = getFloat(res, "five");
            this.MA10 = getFloat(res, "ten");
            this.MA30 = getFloat(res, "thirty");
        }
    }

    /// <summary>
    /// 主力资金流动信息
    /// </summary>
    public class MarketMentCapitalInfo : BaseHttpResponse
    {
        public MarketMentCapitalInfo()
        {
        }

        public int dzpid;
        public int top;
        public int down;
        public int stop;
        public int ping;
        public int dealcount;
        public float dealmoney;
        public float marketvalue;
        public float outfllow; //出金
        public float infllow; //入金
        public int type;
        /// <summary>
        /// Returns the total money moved: the outflow magnitude plus the inflow. DecodeJson already
        /// stores both as absolute values, so a server sending out -30 and in 20 yields 30 + 20 =
        /// 50.
        /// </summary>
        public float Fllow
        {
            get
            {
                return Mathf.Abs(this.outfllow) + this.infllow;
            }
        }

        /// <summary>
        /// Reads the counts top, down, stop and ping as integers, then the two flows as magnitudes.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            this.dzpid = getInt(res, "dzpid");
            this.top = getInt(res, "top");
            this.down = getInt(res, "down");
            this.stop = getInt(res, "stop");
            this.ping = getInt(res, "ping");
            this.type = getInt(res, "type");
            // Both flows are stored as magnitudes, so the sign the server puts on out is dropped
            // here. Direction is known only from which field holds the value.
            this.outfllow = Mathf.Abs(getFloat(res, "out"));
            this.infllow = Mathf.Abs(getFloat(res, "in"));
        }
    }

    /// <summary>
    /// 资金流动排行 头5条信息
    /// </summary>
    public class MoneyMoveFiveInfo : BaseHttpResponse
    {
        public MoneyMoveFiveInfo()
        {
        }
        /// <summary>
        /// These initial values apply only until DecodeJson runs, which overwrites each of these
        /// nine fields.
        /// </summary>
        public string time = "2016-05-09";
        //主力
        public float mainoutfllow = -12;
        public float mainoutfllowpercent = (float)0.1;
        public float maininfllow = 20;
        public float maininfllowpercent = (float)0.2;
        //散户
        public float retailinfllow = 30;
        public float retailinfllowpercent = (float)0.3;
        public float retailoutfllow = -40;
        public float retailoutfllowpercent = (float)0.4;

        /// <summary>
        /// These are totals computed by DecodeJson and exposed read-only through Outfllow, Infllow
        /// and AllMoney. They stay zero on an instance that has never been decoded.
        /// </summary>
        private float outfllow;
        private float infllow;
        private float allmoney;

        /// <summary>
        /// outfllow is a sum of two absolute values, so Abs here returns it unchanged.
        /// </summary>
        public float Outfllow
        {
            get
            {
                return Mathf.Abs(this.outfllow);
            }
        }
        public float Infllow
        {
            get
            {
                return this.infllow;
            }
        }
        public float AllMoney
        {
            get
            {
                return this.allmoney;
            }
        }

        /// <summary>
        /// Reads the main and retail flows as magnitudes together with their rates, then builds the
        /// totals from them. The rates are stored as sent, without Abs.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            // Reads the time by indexing the JsonData directly and calling ToString, unlike every
            // other field, which goes through the get helpers.
            this.time = res["handletime"].ToString();
            this.maininfllow = Mathf.Abs(getFloat(res, "mainin"));
            this.maininfllowpercent = getFloat(res, "maininrate");
            this.mainoutfllow = Mathf.Abs(getFloat(res, "mainout"));
            this.mainoutfllowpercent = getFloat(res, "mainoutrate");
            this.retailinfllow = Mathf.Abs(getFloat(res, "minin"));
            this.retailinfllowpercent = getFloat(res, "mininrate");
            this.retailoutfllow = Mathf.Abs(getFloat(res, "minout"));
            this.retailoutfllowpercent = getFloat(res, "minoutrate");
            // Both parts are already non-negative. For example, mainout -12 and minout -40 become
            // 12 + 40 = 52.
            this.outfllow = mainoutfllow + retailoutfllow;
            // For example, mainin 20 and minin 30 give 20 + 30 = 50.
            this.infllow = maininfllow + retailinfllow;
            // Continuing the example, 52 + 50 gives 102. These three totals must follow the four
            // flow reads above, or they would sum stale values.
            this.allmoney = Mathf.Abs(outfllow) + infllow;

        }
    }

    /// <summary>
    /// 新品市场相关信息
    /// </summary>
    public class NewGoodsInfo : BaseHttpResponse
    {
        /// <summary>
        /// 1-80，股票，外汇，贵金属brokersType
        /// </summary>
        public string varieties;
        /// <summary>
        /// 总量
        /// </summary>
        public int totalnum;
        /// <summary>
        /// 发行价
        /// </summary>
        public float publishprice;
        /// <summary>
        /// 申购开始时间
        /// </summary>
        public long applybuydatabegin;
        /// <summary>
        /// 申购截至时间
        /// </summary>
        public long applybuydataend;
        /// <summary>
        /// 委托开始时间
        /// </summary>
        public long appointmentbegin;
        /// <summary>
        /// 委托截至时间
        /// </summary>
        public long appointmentend;
        /// <summary>
        /// 托管开始时间
        /// </summary>
        public long trusteeshipbegin;
        /// <summary>
        /// 托管截至时间
        /// </summary>
        public long trusteeshipend;
        /// <summary>
        /// 上市日期
        /// </summary>
        public long listed;
        /// <summary>
        /// 中签率
        /// </summary>
        public float successrate;
        /// <summary>
        /// 联系电话
        /// </summary>
        public string phonenum;
        /// <summary>
        /// 品种ID
        /// </summary>
        public int dzpid;
        /// <summary>
        /// 商品代码
        /// </summary>
        public string id;



        /// <summary>
        /// Reads the subscription, appointment and trusteeship windows and the listing date as long
        /// values from keys with the same names.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            this.varieties = getStr(res, "varieties");
            this.totalnum = getInt(res, "totalnum");
            this.publishprice = getFloat(res, "publishprice");
            this.applybuydatabegin = getLong(res, "applybuydatabegin");
            this.applybuydataend = getLong(res, "applybuydataend");
            this.appointmentbegin = getLong(res, "appointmentbegin");
            this.appointmentend = getLong(res, "appointmentend");
            this.trusteeshipbegin = getLong(res, "trusteeshipbegin");
            this.trusteeshipend = getLong(res, "trusteeshipend");
            this.listed = getLong(res, "listed");
            this.successrate = getFloat(res, "successrate");
            this.phonenum = getStr(res, "phonenum");
            this.dzpid = getInt(res, "dzpid");
            // The goods code stored in id comes from the key details, not from a key named id.
            this.id = getStr(res, "details");
        }
    }

    /// <summary>
    /// 其他玩家信息
    /// </summary>
    public class OtherUserInfo : BaseHttpResponse
    {



        /// <summary>
        /// 用户ID
        /// </summary>
        public int id;

        /// <summary>
        /// 用户名
        /// </summary>
        public string name;

        /// <summary>
        /// 头像地址
        /// </summary>
        public string img;

        public bool v;


        /// <summary>
        /// Reads id, name, img and v from keys with the same names, with v taken as a boolean.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            this.id = getInt(res, "id");
            this.name = getStr(res, "name");
            this.img = getStr(res, "img");
            this.v = getBool(res, "v");
        }
    }

    /// <summary>
    /// 热门话题
    /// </summary>
    public class PopularTopicInfo : BaseHttpResponse
    {
        public PopularTopicInfo()
        {
        }

        /// <summary>
        /// 博客主键
        /// </summary>
        public int id;
        /// <summary>
        /// 博客大图
        /// </summary>
        public string bigimage;

        /// <summary>
        /// 博客小图
        /// </summary>
        public string smallimage;

        /// <summary>
        /// 博客题目
        /// </summary>
        public string title;

        /// <summary>
        /// 编排序号
        /// </summary>
        public int order;

        /// <summary>
        /// 评论数量
        /// </summary>
        public int commentnum;

        /// <summary>
        /// 浏览量
        /// </summary>
        public int pageviews;
        /// <summary>
        /// 版块名称
        /// </summary>
        public string bname;

        //ture为今天
        public bool istoday;
        //当前日期(时间戳)
        public string pubtime;

        /// <summary>
        /// 博文创建人
        /// </summary>
        public string writer;

        /// <summary>
        /// 博文赏金
        /// </summary>
        public int reward;

        public string writerImg;

        /// <summary>
        /// Maps server keys onto the topic fields: today into istoday, time into pubtime, hb into
        /// reward, username into writer and image into writerImg. The rest come from keys with the
        /// same names.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            
            this.istoday = getBool(res, "today");
            this.pubtime = getStr(res, "time");
            this.id = getInt(res, "id");
            this.bigimage = getStr(res, "bigimage");
            this.smallimage = getStr(res, "smallimage");
            this.title = getStr(res, "title");
            this.order = getInt(res, "order");
            this.commentnum = getInt(res, "commentnum");
            this.pageviews = getInt(res, "pageviews");
            this.reward = getInt(res, "hb");
            this.writer = getStr(res, "username");
            this.writerImg = getStr(res, "image");

        }

        /// <summary>
        /// Overwrites the images, title, order, counts, reward and author fields with those of
        /// info. This instance keeps its own id, bname, istoday and pubtime. info must not be null,
        /// because its fields are read directly.
        /// </summary>
        public void Copy(PopularTopicInfo info)
        {
            this.bigimage = info.bigimage;
            this.smallimage = info.smallimage;
            this.title = info.title;
            this.order = info.order;
            this.commentnum = info.commentnum;
            this.pageviews = info.pageviews;
            this.reward = info.reward;
            this.writer = info.writer;
            this.writerImg = info.writerImg;
        }
    }

    /// <summary>
    /// 预警
    /// </summary>
    public class PreWarning : BaseHttpResponse
    {
        /// <summary>
        /// These fields are private and only DecodeJson assigns them, so the getters below give
        /// callers a read-only view of one decoded warning.
        /// </summary>
        private int id;
        private int goodsId;
        private string goodsName;
        private int dzpId;
        private float aftertopprice;
        private float afterdownprice;
        private float top;
        private float down;
        private int type;
        private int warnState;

        public int Id
        {
            get
            {
                return this.id;
            }
        }

        public int GoodsId
        {
            get
            {
                return this.goodsId;
            }
        }
                public string GoodsName
        {
            get
            {
                return this.goodsName;
            }
        }

        public int DzpId
        {
            get
            {
                return this.dzpId;
            }
        }

        public float Aftertopprice
        {
            get
            {
                return this.aftertopprice;
            }
        }

        public float Afterdownprice
        {
            get
            {
                return this.afterdownprice;
            }
        }

        public float Top
        {
            get
            {
                return this.top;
            }
        }

        public float Down
        {
            get
            {
                return this.down;
            }
        }

        public int Type
        {
            get
            {
                return this.type;
            }
        }

        public int WarnState
        {
            get
            {
                return this.warnState;
            }
        }

        /// <summary>
        /// Reads every private field from a key with the same name, including the camel-case keys
        /// goodsId, goodsName, dzpId and warnState.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            this.id = getInt(res, "id");
            this.goodsId = getInt(res, "goodsId");
            this.goodsName = getStr(res, "goodsName");
            this.dzpId = getInt(res, "dzpId");
            this.aftertopprice = getFloat(res, "aftertopprice");
            this.afterdownprice = getFloat(res, "afterdownprice");
            this.top = getFloat(res, "top");
            this.down = getFloat(res, "down");
            this.type = getInt(res, "type");
            this.warnState = getInt(res, "warnState");
        }
    }

    /// <summary>
    /// 个人盈亏列表返回
    /// </summary>
    public class ProfitDealIndex : BaseHttpResponse
    {

        public string goodsname;
        public int dzpid;
        public int goodsid;
        public int goodsindex;
        public double value;
        public int count;
        /// <summary>
        /// 当前监视价，扣除H币不变
        /// </summary>
        public float curprice;
        /// <summary>
        /// 成本价
        /// </summary>
        public float costprice;
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public float floatprofit;
        /// <summary>
        /// 浮动盈亏率
        /// </summary>
        public float floatprofitpercent;
        /// <summary>
        /// 累计盈亏比例
        /// </summary>
        public float accumuprofitpercent;
        /// <summary>
        /// 累计盈亏额
        /// </summary>
        public float accumuprofit;
        public float dilutioncostprice;

        public float topdown;
        /// <summary>
        /// 暂时没用
        /// </summary>
        public int id;
        /// <summary>
        /// 今日盈亏额
        /// </summary>
        public float dayProfit;
        /// <summary>
        /// Fills the per-goods profit row. name goes to goodsname and allProfit to accumuprofit;
        /// the other keys match their field names. Only the fields assigned here change on each
        /// call.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {

            this.goodsname = getStr(res, "name");
            this.dzpid = getInt(res, "dzpid");
            this.goodsid = getInt(res, "goodsid");
            this.value = getDouble(res, "value");
            this.accumuprofit = getFloat(res, "allProfit");
            this.curprice = getFloat(res, "curprice");
            this.floatprofit = getFloat(res, "floatprofit");
            this.floatprofitpercent = getFloat(res, "floatprofitpercent");
            this.dilutioncostprice = getFloat(res, "dilutioncostprice");
            this.accumuprofitpercent = getFloat(res, "accumuprofitpercent");
            this.dayProfit = getFloat(res, "dayProfit");
        }
    }

    /// <summary>
    /// 历史交易信息
    /// </summary>
    public class ProfitDealInfo : BaseHttpResponse
    {
        /// <summary>
        /// 商品交易Id
        /// </summary>
        public int id;
        public int goodsid;
        public string goodsname;
        public float curprice; // 总资产价值和费用
        public string dealdate;
        public ProfitType dealtype;
        public int dealcount;
        public float dealprice;
        public bool isordelete;

        /// <summary>
        /// Maps goodsId, goodsName, time, count and price onto the deal fields. The type code is
        /// cast to ProfitType without checking that it is a defined member.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            this.id = getInt(res, "id");
            this.goodsid = getInt(res, "goodsId");
            this.goodsname = getStr(res, "goodsName");
            this.dealdate = getStr(res, "time");
            // The cast stores any integer, so code that switches on dealtype has to handle values
            // outside the enum.
            this.dealtype = (ProfitType)getInt(res, "type");
            this.dealcount = getInt(res, "count");
            this.dealprice = getFloat(res, "price");
        }
    }

    /// <summary>
    /// 个人盈亏品种返回
    /// </summary>
    public class ProfitDzpInfo : BaseHttpResponse
    {

        public string dzpname;
        public int dzpid;
        public int goodsid;
        public double value;
        public int count;
        /// <summary>
        /// 当前监视价，扣除H币不变
        /// </summary>
        public float curprice;
        /// <summary>
        /// 成本价
        /// </summary>
        public float costprice;
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double floatprofit;
        /// <summary>
        /// 浮动盈亏率
        /// </summary>
        public float floatprofitpercent;
        /// <summary>
        /// 累计盈亏比例，暂时没用
        /// </summary>
        public float accumulativeprofitpersent;
        public float dilutioncostprice;

        public float topdown;

        public float allValue;
        public float allCost;
        public float allProfit;

        /// <summary>
        /// Reads a per-variety summary, keeping value and floatprofit as doubles and the rest as
        /// floats. The cumulative rate comes from the key accumuprofitpercent, while
        /// ProfitDzpHisInfo fills the same-named field from accumulativeprofitpersent.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {

            this.dzpname = getStr(res, "name");
            this.dzpid = getInt(res, "dzpid");
            this.goodsid = getInt(res, "goodsid");
            this.value = getDouble(res, "value");
            this.count = getInt(res, "count");
            this.curprice = getFloat(res, "curprice");
            this.costprice = getFloat(res, "costprice");
            this.floatprofit = getDouble(res, "floatprofit");
            this.floatprofitpercent = getFloat(res, "floatprofitpercent");
            this.accumulativeprofitpersent = getFloat(res, "accumuprofitpercent");
            this.dilutioncostprice = getFloat(res, "dilutioncostprice");
            this.topdown = getFloat(res, "topdown");
            // allValue, allProfit and allCost are read as plain floats from keys with the same
            // names.
            this.allValue = getFloat(res, "allValue");
            this.allProfit = getFloat(res, "allProfit");
            this.allCost = getFloat(res, "allCost");

        }
    }

    /// <summary>
    /// 历史交易品种信息
    /// </summary>
    public class ProfitDzpHisInfo : BaseHttpResponse
    {
        public string dzpname;
        public int dzpid;
        public int goodsid;
        public double value;
        public int count;
        /// <summary>
        /// 当前监视价，扣除H币不变
        /// </summary>
        public float curprice;
        /// <summary>
        /// 成本价
        /// </summary>
        public float costprice;
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public float floatprofit;
        /// <summary>
        /// 浮动盈亏率
        /// </summary>
        public float floatprofitpercent;
        /// <summary>
        /// 累计盈亏
        /// </summary>
        public float accumulativeprofit;
        /// <summary>
        /// 累计盈亏比例
        /// </summary>
        public float accumulativeprofitpersent;

        /// <summary>
        /// floatprofit is a float here and is read with getFloat, whereas ProfitDzpInfo and
        /// ProfitInfo keep it as a double.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {


            this.dzpname = getStr(res, "name");
            this.dzpid = getInt(res, "dzpid");
            this.goodsid = getInt(res, "goodsid");
            this.value = getDouble(res, "value");
            this.count = getInt(res, "count");
            this.curprice = getFloat(res, "curprice");
            this.costprice = getFloat(res, "costprice");
            this.floatprofit = getFloat(res, "floatprofit");
            this.floatprofitpercent = getFloat(res, "floatprofitpercent");
            this.accumulativeprofit = getFloat(res, "accumulativeprofit");
            this.accumulativeprofitpersent = getFloat(res, "accumulativeprofitpersent");

        }
    }

    /// <summary>
    /// 个人盈亏返回
    /// </summary>
    public class ProfitGoodsInfo : BaseHttpResponse
    {

        public string goodsname;
        public int dzpid;
        public int goodsid;
        public int goodsindex;
        public double value;
        public int count;
        /// <summary>
        /// 当前监视价，扣除H币不变
        /// </summary>
        public float curprice;
        /// <summary>
        /// 成本价
        /// </summary>
        public float costprice;
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public float floatprofit;
        /// <summary>
        /// 浮动盈亏率
        /// </summary>
        public float floatprofitpercent;
        /// <summary>
        /// 累计盈亏比例
        /// </summary>
        public float accumuprofitpercent;
        public float dilutioncostprice;

        /// <summary>
        /// topdown is an int in this class and is read with getInt, unlike the float topdown of the
        /// other profit classes.
        /// </summary>
        public int topdown;

        /// <summary>
        /// Reads the per-goods position from keys with the same names, including goodsindex and
        /// count. The goods name comes from the key name.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {


            this.goodsname = getStr(res, "name");
            this.dzpid = getInt(res, "dzpid");
            this.goodsid = getInt(res, "goodsid");
            this.goodsindex = getInt(res, "goodsindex");
            this.value = getDouble(res, "value");
            this.count = getInt(res, "count");
            this.curprice = getFloat(res, "curprice");
            this.costprice = getFloat(res, "costprice");
            this.floatprofit = getFloat(res, "floatprofit");
            this.floatprofitpercent = getFloat(res, "floatprofitpercent");
            this.dilutioncostprice = getFloat(res, "dilutioncostprice");
            this.accumuprofitpercent = getFloat(res, "accumuprofitpercent");
            this.topdown = getInt(res, "topdown");

        }


    }

    /// <summary>
    /// 个人盈亏返回
    /// </summary>
    public class ProfitInfo : BaseHttpResponse
    {

        public string dzpname;
        public int dzpid;
        public int goodsid;
        public double totalvalue;
        public int count;
        /// <summary>
        /// 当前监视价，扣除H币不变
        /// </summary>
        public float curprice;
        /// <summary>
        /// 成本价
        /// </summary>
        public float costprice;
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double floatprofit;
        /// <summary>
        /// 浮动盈亏率
        /// </summary>
        public float floatprofitpercent;
        /// <summary>
        /// 累计盈亏比例
        /// </summary>
        public float accumulativeprofitpersent;
        public float dilutioncostprice;

        public float topdown;

        public float allValue;
        public float allCost;

        public float accumulativeprofit;
        public float dayProfit;
        /// <summary>
        /// Uses the same keys as ProfitDzpInfo, except that value goes into totalvalue and
        /// allProfit into accumulativeprofit. dayProfit is also read.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {

            this.dzpname = getStr(res, "name");
            this.dzpid = getInt(res, "dzpid");
            this.goodsid = getInt(res, "goodsid");
            this.totalvalue = getDouble(res, "value");
            this.count = getInt(res, "count");
            this.curprice = getFloat(res, "curprice");
            this.costprice = getFloat(res, "costprice");
            this.floatprofit = getDouble(res, "floatprofit");
            this.floatprofitpercent = getFloat(res, "floatprofitpercent");
            this.accumulativeprofitpersent = getFloat(res, "accumuprofitpercent");
            this.dilutioncostprice = getFloat(res, "dilutioncostprice");
            this.topdown = getFloat(res, "topdown");
            this.allValue = getFloat(res, "allValue");
            this.accumulativeprofit = getFloat(res, "allProfit");
            this.allCost = getFloat(res, "allCost");
            this.dayProfit = getFloat(res, "dayProfit");
        }
    }

    /// <summary>
    /// 搜索的文章信息
    /// </summary>
    public class SearchArticleItem : BaseHttpResponse
    {
        /// <summary>
        /// 文章ID
        /// </summary>
        public int Id;
        /// <summary>
        /// 文章标题
        /// </summary>
        public string Title;

        public string Source;

        public string Pubdate;

        public int Dzpid;

        public string Description;

        /// <summary>
        /// 文章分类
        /// </summary>
        public int Articleclassify;

        /// <summary>
        /// 文章排序
        /// </summary>
        public int Num;

        /// <summary>
        /// Reads the article title from the key summary. The other fields come from lowercase keys
        /// that match their names.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            this.Id = getInt(res, "id");
            this.Title = getStr(res, "summary");
            this.Source = getStr(res, "source");
            this.Pubdate = getStr(res, "pubdate");
            this.Dzpid = getInt(res, "dzpid");
            this.Description = getStr(res, "description");
            this.Articleclassify = getInt(res, "articleclassify");
            this.Num = getInt(res, "num");
        }

        /// <summary>
        /// Takes all eight fields from an EArticleItem one by one. item must not be null, because
        /// its members are read directly.
        /// </summary>
        public void Copy(EArticleItem item)
        {
            this.Id = item.Id;
            this.Title = item.Title;
            this.Source = item.Source;
            this.Pubdate = item.Pubdate;
            this.Dzpid = item.Dzpid;
            this.Description = item.Description;
            this.Articleclassify = item.Articleclassify;
            this.Num = item.Num;
        }
    }

    /// <summary>
    /// 涨幅排行相应
    /// </summary>
    public class StrikeRateInfo : BaseHttpResponse
    {
        /// <summary>
        /// 商品信息
        /// </summary>
        public GoodsMarketInfo info;

        /// <summary>
        /// Decodes only the nested info object into a new GoodsMarketInfo. Nothing else is read
        /// from the outer object.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            var json = this.getJson(res, "info");
            this.info = new GoodsMarketInfo();
            this.info.DecodeJson(json);
        }
    }

    /// <summary>
    /// 闪光信息
    ///<param name="id">闪光ID，后台使用</param>
    ///<param name="time">闪光被发布的时间</param>
    ///<param name="type">闪光信息的类型</param>
    ///<param name="info">信息</param>
    ///<param name="color">颜色,是显示图片的颜色，文字是白色的</param>
    /// 
    /// </summary>
    public class StubSprite : BaseHttpResponse
    {
        //闪光ID，后台使用
        public int id;
        //闪光被发布的时间
        public string time;
        //闪光信息的类型
        public string type;
        //信息
        public string info;
        //颜色
        public string color;

        /// <summary>
        /// Reads time, type, info and color as strings from keys with the same names.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {

            this.time = getStr(res, "time");
            this.type = getStr(res, "type");
            this.info = getStr(res, "info");
            this.color = getStr(res, "color");
        }
    }

    /// <summary>
    /// 波动率排行
    /// </summary>
    public class SwingRateInfo : BaseHttpResponse
    {
        /// <summary>
        /// 商品详细信息
        /// </summary>
        /// <value>The info.</value>
        public GoodsMarketInfo info;

        /// <summary>
        /// 波动值
        /// </summary>
        public float changerate;

        /// <summary>
        /// changerate comes from the outer object's topdown key. This is separate from
        /// info.topdown, which is decoded inside the nested GoodsMarketInfo.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            var json = this.getJson(res, "info");
            this.info = new GoodsMarketInfo();
            this.info.DecodeJson(json);
            this.changerate = getFloat(res, "topdown");
        }
    }

    /// <summary>
    /// 三日涨跌回应
    /// </summary>
    public class ThreeDayTopdown : BaseHttpResponse
    {
        public GoodsMarketInfo info;
        public float topdown;

        /// <summary>
        /// The three-day change is the outer topdown. info.topdown belongs to the nested object and
        /// sits at a different level of the JSON.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            var json = this.getJson(res, "info");
            this.info = new GoodsMarketInfo();
            this.info.DecodeJson(json);
            this.topdown = getFloat(res, "topdown");
        }
    }

    /// <summary>
    /// 三档行情
    /// </summary>
    public class ThreeLevelInfo : BaseHttpResponse
    {
        /// <summary>
        /// 股票ID
        /// </summary>
        public int goodsId;

        //买一价
        public float buyprice1;
        //卖一价
        public float sellprice1;
        //买一量
        public int buycount1;
        //卖一量
        public int sellcount1;

        //买二价
        public float buyprice2;
        //卖二价
        public float sellprice2;
        //买二量
        public int buycount2;
        //卖二量
        public int sellcount2;

        //买三价
        public float buyprice3;
        //卖三价
        public float sellprice3;
        //买三量
        public int buycount3;
        //卖三量
        public int sellcount3;


        //买四价
        public float buyprice4;
        //卖四价
        public float sellprice4;
        //买四量
        public int buycount4;
        //卖四量
        public int sellcount4;


        //买五价
        public float buyprice5;
        //卖五价
        public float sellprice5;
        //买五量
        public int buycount5;
        //卖五量
        public int sellcount5;

        /// <summary>
        /// Reads all five price levels first, then the five count levels. Buy and sell keys are
        /// numbered 1 to 5, matching the field suffixes.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            this.goodsId = getInt(res, "goodsId");
            this.buyprice1 = getFloat(res, "buyprice1");
            this.sellprice1 = getFloat(res, "sellprice1");
            this.buyprice2 = getFloat(res, "buyprice2");
            this.sellprice2 = getFloat(res, "sellprice2");
            this.buyprice3 = getFloat(res, "buyprice3");
            this.sellprice3 = getFloat(res, "sellprice3");
            this.buyprice4 = getFloat(res, "buyprice4");
            this.sellprice4 = getFloat(res, "sellprice4");
            this.buyprice5 = getFloat(res, "buyprice5");
            this.sellprice5 = getFloat(res, "sellprice5");

            this.buycount1 = getInt(res, "buycount1");
            this.sellcount1 = getInt(res, "sellcount1");
            this.buycount2 = getInt(res, "buycount2");
            this.sellcount2 = getInt(res, "sellcount2");
            this.buycount3 = getInt(res, "buycount3");
            this.sellcount3 = getInt(res, "sellcount3");
            this.buycount4 = getInt(res, "buycount4");
            this.sellcount4 = getInt(res, "sellcount4");
            this.buycount5 = getInt(res, "buycount5");
            this.sellcount5 = getInt(res, "sellcount5");
        }
    }

    /// <summary>
    /// 图片更新信息
    /// </summary>
    public class UpdateImageInfo : BaseHttpResponse
    {

        /// <summary>
        /// 行情模块
        /// </summary>
        public string quotationImage;

        /// <summary>
        /// 排行模块
        /// </summary>
        public string rankImage;

        /// <summary>
        /// 账户模块
        /// </summary>
        public string accountImage;

        /// <summary>
        /// 直播模块
        /// </summary>
        public string zhiboImage;

        /// <summary>
        /// 首页普通状态
        /// </summary>
        public string shouyeNormal;
       
        /// <summary>
        /// 首页按下状态
        /// </summary>
        public string shouyeUrl;
       
        
        /// <summary>
        /// 专题普通状态
        /// </summary>
        public string selfNormal;

        /// <summary>
        /// 专题按下状态
        /// </summary>
        public string selfUrl;

        /// <summary>
        /// 公告普通状态
        /// </summary>
        public string gonggaoNormal;

        /// <summary>
        /// 公告按下状态
        /// </summary>
        public string gonggaoUrl;

        /// <summary>
        /// 私信普通状态
        /// </summary>
        public string messageNormal;

        /// <summary>
        /// 私信按下状态
        /// </summary>
        public string messageUrl;

        /// <summary>
        /// 我的普通状态
        /// </summary>
        public string mineNormal;

        /// <summary>
        /// 我的按下状态
        /// </summary>
        public string mineUrl;

        /// <summary>
        /// 发表话题弹窗
        /// </summary>
        public string topicImage;
        
        /// <summary>
        /// V弹窗
        /// </summary>
        public string vImage;
        
        /// <summary>
        /// 数据行情评论入口图片
        /// </summary>
        public string dataImage;
       
        /// <summary>
        /// 公告评论入口图片
        /// </summary>
        public string ggImage;
        
        /// <summary>
        /// 我的私信入口图片
        /// </summary>
        public string myMessageImage;

        /// <summary>
        /// 我的红包入口图片
        /// </summary>
        public string myHBImage;
       
        /// <summary>
        /// 我的提问入口图片
        /// </summary>
        public string myAskImage;
        
        /// <summary>
        /// 盈亏引导图片
        /// </summary>
        public string yingkuiImage;
       
        /// <summary>
        /// 大赏入口评论图片
        /// </summary>
        public string dashangImage;
       
        /// <summary>
        /// 备忘录引导图片
        /// </summary>
        public string memoImage;
      
        /// <summary>
        /// 预警引导图片
        /// </summary>
        public string prewarnImage;

        /// <summary>
        /// 评论区点赞区域
        /// </summary>
        public string myLikeImage;
    }

    /// <summary>
    /// 用户信息
    /// </summary>
    public class UserInfo : BaseHttpResponse
    {
        /// <summary>
        /// Gives both lists an empty instance at construction, so attentionList and fensiList can
        /// be added to without a null check. Neither DecodeJson nor Copy touches them, so their
        /// contents survive both calls.
        /// </summary>
        public UserInfo()
        {
            if (this.attentionList == null)
                this.attentionList = new System.Collections.Generic.List<UserInfo>();
            if (this.fensiList == null)
                this.fensiList = new System.Collections.Generic.List<UserInfo>();
        }

        /// <summary>
        /// 关注ID
        /// </summary>
        public int attentionid;

        /// <summary>
        /// 头像
        /// </summary>
        public string image;

        /// <summary>
        /// 昵称
        /// </summary>
        public string username;

        /// <summary>
        /// 是否大V
        /// </summary>
        public bool isdav;

        /// <summary>
        /// 玩家UID
        /// </summary>
        public int userid;

        /// <summary>
        /// 头像选项
        /// </summary>
        public int[] option;

        /// <summary>
        /// 关注数量
        /// </summary>
        public int attentionNum;

        /// <summary>
        /// 粉丝数量
        /// </summary>
        public int fansNum;

        /// <summary>
        /// 是否已关注
        /// </summary>
        public bool isAttation;

        /// <summary>
        /// 动态数量
        /// </summary>
        public int dongtainum;

        /// <summary>
        /// 玩家身份标识（1：散户，2：大v，3：签约分析师）
        /// dl==3是分广
        /// </summary>
        public int dl = 1;
        /// <summary>
        /// DecodeJson fills these from the keys summary, newimage, ar, isself and goodsnum, in that
        /// order.
        /// </summary>
        public string nameSummary;
        public string newImage;
        public bool ar;
        public bool isMySelf;
        public int goodsNum;

        /// <summary>
        /// 关注是否有更多
        /// </summary>
        public bool attentionHasMore;

        /// <summary>
        /// 粉丝是否有更多
        /// </summary>
        public bool fansHasMore;
        
        /// <summary>
        /// DecodeJson fills power, duration and realname from the keys force, old and renzheng.
        /// </summary>
        public int power;
        public int duration;
        public int realname;
        public System.Collections.Generic.List<UserInfo> attentionList;
        public System.Collections.Generic.List<UserInfo> fensiList;

        /// <summary>
        /// 添加工作证明请求返回
        /// </summary>
        public string introduction;
        /// <summary>
        /// Several keys differ from the field names: attentionids gives attentionNum, fansids gives
        /// fansNum, isatttion gives isAttation and jianjie gives introduction. option is read as an
        /// integer array.
        /// </summary>
        public override void DecodeJson(JsonData res)
        {
            
            this.attentionid = getInt(res, "attentionid");
            this.image = getStr(res, "image");
            this.username = getStr(res, "username");
            this.nameSummary = getStr(res, "summary");
            this.isdav = getBool(res, "isdav");
            this.userid = getInt(res, "userid");
            this.option = getIntArray(res, "option");
            this.attentionNum = getInt(res, "attentionids");
            this.fansNum = getInt(res, "fansids");
            this.isAttation = getBool(res, "isatttion");
            this.dongtainum = getInt(res, "dongtainum");
            // dl is overwritten with whatever the response yields, so its initial value of 1
            // applies only to instances that are never decoded.
            this.dl = getInt(res, "dl");
            this.newImage = getStr(res, "newimage");
            this.ar = getBool(res, "ar");
            this.isMySelf = getBool(res, "isself");
            this.goodsNum = getInt(res, "goodsnum");
            this.power = getInt(res, "force");
            this.duration = getInt(res, "old");
            this.realname = getInt(res, "renzheng");
            this.introduction = getStr(res, "jianjie");
        }

        /// <summary>
        /// Copies every decoded scalar from ui. The follower lists and the two has-more flags are
        /// not copied.
        /// </summary>
        public void Copy(UserInfo ui)
        {
            this.attentionid = ui.attentionid;
            this.image = ui.image;
            this.username = ui.username;
            this.nameSummary = ui.nameSummary;
            this.isdav = ui.isdav;
            this.userid = ui.userid;
            // Assigning the array copies only the reference, so afterwards both instances share
            // one option array, and a change through either one shows in both.
            this.option = ui.option;
            this.attentionNum = ui.attentionNum;
            this.fansNum = ui.fansNum;
            this.isAttation = ui.isAttation;
            this.dongtainum = ui.dongtainum;
            this.dl = ui.dl;
            this.newImage = ui.newImage;
            this.ar = ui.ar;
            this.isMySelf = ui.isMySelf;
            this.goodsNum = ui.goodsNum;
            this.power = ui.power;
            this.duration = ui.duration;
            this.realname = ui.realname;
            this.introduction = ui.introduction;
        }
    }
}
