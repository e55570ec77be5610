/*
 * Static formatting helpers shared by the UI. They turn timestamps into local time and relative
 * labels, scale large numbers to 万 or 亿, split integer and fraction parts, look names up in
 * AppConfig, build sprite names, and take plain text out of HTML. Number formatting uses the
 * invariant culture, so the decimal point does not depend on the device locale. FormatUnit is the
 * common core of GetYi and ProfitGetYi, and GetFirstPara reuses GetHtmlContent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace E
{
    /// <summary>
    /// 通用工具: 时间、数值、名称、图标等的格式化
    /// </summary>
    public static class CommonTools
    {
        /// <summary>
        /// 小于该值的时间戳按秒处理,否则按毫秒处理
        /// </summary>
        private const long SECOND_TIMESTAMP_LIMIT = 100000000000L;

        /// <summary>
        /// 亿 is 10^8 and 万 is 10^4; FormatUnit divides by these values.
        /// </summary>
        private const double YI = 100000000d;
        private const double WAN = 10000d;

        /// <summary>
        /// 数字高亮颜色
        /// </summary>
        private const string NUMBER_COLOR = "[e03e3f]";

        /// <summary>
        /// Matches integers and decimals only: a minus sign or a thousands comma is not part of a
        /// match, so "-1,200" gives the matches "1" and "200".
        /// </summary>
        private static readonly Regex _numberRegex = new Regex(@"\d+(\.\d+)?");
        /// <summary>
        /// Matches &lt;br&gt; in any spacing or self-closing form, and the closing tags of p, div,
        /// li and h1 to h9.
        /// </summary>
        private static readonly Regex _lineBreakRegex = new Regex(@"<\s*br\s*/?\s*>|<\s*/\s*(p|div|li|h\d)\s*>", RegexOptions.IgnoreCase);
        /// <summary>
        /// The \1 backreference makes the closing tag name match the opening one. Singleline lets
        /// the lazy .*? span newlines and stop at the first matching closing tag.
        /// </summary>
        private static readonly Regex _blockRegex = new Regex(@"<\s*(script|style)[^>]*>.*?<\s*/\s*\1\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex _tagRegex = new Regex(@"<[^>]*>", RegexOptions.Singleline);
        /// <summary>
        /// A newline followed by whitespace and one or more further newlines, which covers blank
        /// and whitespace-only lines.
        /// </summary>
        private static readonly Regex _blankLineRegex = new Regex(@"\n\s*\n+");

        #region 时间

        /// <summary>
        /// 服务器时间戳(毫秒,旧数据为秒)转本地时间,精确到秒
        /// </summary>
        public static DateTime getDateTime(long timeStamp)
        {
            // Values below 10^11 in absolute size are taken as seconds. For example, 1700000000
            // becomes 1700000000000 ms, while 1700000000123 is kept as milliseconds.
            long milliseconds = Math.Abs(timeStamp) < SECOND_TIMESTAMP_LIMIT ? timeStamp * 1000 : timeStamp;
            // Drops the sub-second part: 1700000000123 becomes 1700000000000. For negative values
            // the remainder is negative, so they move toward zero.
            milliseconds -= milliseconds % 1000;
            return DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).LocalDateTime;
        }

        /// <summary>
        /// 显示用的相对时间: 刚刚 / N分钟前 / N小时前 / 昨天 HH:mm / MM-dd HH:mm / yyyy-MM-dd
        /// </summary>
        public static string GetDateTime(DateTime time)
        {
            DateTime now = DateTime.Now;
            TimeSpan span = now - time;
            // A time in the future gives a negative span and also reads 刚刚.
            if (span.TotalMinutes < 1)
            {
                return "刚刚";
            }
            if (span.TotalHours < 1)
            {
                // Minutes are truncated, so 59.9 minutes shows 59分钟前.
                return (int)span.TotalMinutes + "分钟前";
            }
            // From one hour up, a time on the same calendar day shows hours: 90 minutes gives
            // 1小时前. If those 90 minutes cross midnight, the yesterday branch applies instead.
            if (time.Date == now.Date)
            {
                return (int)span.TotalHours + "小时前";
            }
            if (time.Date == now.Date.AddDays(-1))
            {
                return "昨天 " + time.ToString("HH:mm", DateTimeFormatInfo.InvariantInfo);
            }
            if (time.Year == now.Year)
            {
                return time.ToString("MM-dd HH:mm", DateTimeFormatInfo.InvariantInfo);
            }
            return time.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// 完整时间: yyyy-MM-dd HH:mm
        /// </summary>
        public static string getDateTimeStr(DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm", DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// 按日期比较(忽略时分秒): a早于b返回-1, 同一天返回0, a晚于b返回1
        /// </summary>
        public static int CompareDate(DateTime a, DateTime b)
        {
            // Math.Sign reduces CompareTo's result to exactly -1, 0 or 1.
            return Math.Sign(a.Date.CompareTo(b.Date));
        }

        #endregion

        #region 数值

        /// <summary>
        /// 金额: 亿 / 万 为单位,保留两位小数
        /// </summary>
        public static string GetYi(double value)
        {
            // Switches to 万 from 10000: 56789.456 gives "5.68万", and 123456789 gives "1.23亿".
            return FormatUnit(value, WAN);
        }

        /// <summary>
        /// 盈亏、价格、数量: 十万以上以万为单位, 亿以上以亿为单位, 其余最多两位小数
        /// </summary>
        public static string ProfitGetYi(double value)
        {
            // Switches to 万 only from 100000: 56789.456 gives "56789.46", and 123456 gives
            // "12.35万".
            return FormatUnit(value, WAN * 10);
        }

        /// <summary>
        /// 以万为单位,保留两位小数
        /// </summary>
        public static string GetWan(double value)
        {
            // Has no thresholds, so 500 gives "0.05万".
            return (value / WAN).ToString("0.00", CultureInfo.InvariantCulture) + "万";
        }

        /// <summary>
        /// 整数部分(向零截断)
        /// </summary>
        public static string GetTRUNC(double value)
        {
            // Goes through decimal so the cut is exact: -3.7 gives "-3", and NaN gives "0" by way
            // of ToDecimal.
            return decimal.Truncate(ToDecimal(value)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 小数部分的数字(最多两位,去掉末尾的0),没有小数时为空串
        /// </summary>
        public static string GetFRACPART(double value)
        {
            // The sign is dropped, so -3.45 is handled like 3.45.
            decimal abs = Math.Abs(ToDecimal(value));
            decimal fraction = abs - decimal.Truncate(abs);
            // Truncates rather than rounds: 3.456 gives 45, and 3.004 gives 0, which returns an
            // empty string.
            int hundredths = (int)decimal.Truncate(fraction * 100);
            if (hundredths == 0)
            {
                return string.Empty;
            }
            // "00" keeps a leading zero and TrimEnd removes a trailing one: 40 gives "4", and 5
            // gives "05".
            return hundredths.ToString("00", CultureInfo.InvariantCulture).TrimEnd('0');
        }

        private static string FormatUnit(double value, double wanFrom)
        {
            double abs = Math.Abs(value);
            // The comparison uses the absolute value, so negatives get the same units and keep
            // their sign in the divided result.
            if (abs >= YI)
            {
                return (value / YI).ToString("0.00", CultureInfo.InvariantCulture) + "亿";
            }
            if (abs >= wanFrom)
            {
                return (value / WAN).ToString("0.00", CultureInfo.InvariantCulture) + "万";
            }
            // 加0.0把-0变成0,避免显示"-0"
            return (Math.Round(value, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture);
        }

        private static decimal ToDecimal(double value)
        {
            // Values decimal cannot hold are clamped instead of cast, because casting NaN, an
            // infinity or an out-of-range double to decimal throws OverflowException.
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                return 0m;
            }
            if (value >= (double)decimal.MaxValue)
            {
                return decimal.MaxValue;
            }
            if (value <= (double)decimal.MinValue)
            {
                return decimal.MinValue;
            }
            return (decimal)value;
        }

        #endregion

        #region 配置名称

        /// <summary>
        /// 交易所(大盘)名称
        /// </summary>
        public static string GetDzpName(int dzpId)
        {
            // A dzpId with no config gives an empty name.
            DzpConfig config = AppConfig.Instance.GetDzpConfigByDzpId(dzpId);
            return config != null ? config.dzpName : string.Empty;
        }

        /// <summary>
        /// 交易所对应的公告分类Id,未配置时公告分类与交易所同号
        /// </summary>
        public static int GetNoticeIdByDzpId(int dzpId)
        {
            List<NoticeConfig> notices = AppConfig.Instance.AllNoticeConfig;
            // The first entry whose dzpId matches wins.
            for (int i = 0; i < notices.Count; i++)
            {
                if (notices[i].dzpId == dzpId)
                {
                    return notices[i].id;
                }
            }
            // With no matching entry, the notice category number is the exchange number itself.
            return dzpId;
        }

        /// <summary>
        /// 公告分类名称
        /// </summary>
        public static string GetNoticeName(int noticeId)
        {
            List<NoticeConfig> notices = AppConfig.Instance.AllNoticeConfig;
            for (int i = 0; i < notices.Count; i++)
            {
                // The first entry with this id wins; an unknown id gives an empty string.
                if (notices[i].id == noticeId)
                {
                    return notices[i].name;
                }
            }
            return string.Empty;
        }

        #endregion

        #region 图标

        /// <summary>
        /// 内置头像的图集名称
        /// </summary>
        public static string GetUserIcon(int code)
        {
            // Code 3 gives "3UserIcon".
            return code + "UserIcon";
        }

        /// <summary>
        /// 大V等级图标
        /// </summary>
        public static string GetVIcon(int dl)
        {
            // Negative levels are clamped: -1 gives "v0", and 2 gives "v2".
            return "v" + Math.Max(dl, 0);
        }

        /// <summary>
        /// 引用内容的小图标
        /// </summary>
        public static string GetSmallLinkSpriteNameByLinkType(EContentType type)
        {
            // Any type not listed here gets link_default.
            switch (type)
            {
                case EContentType.Artical:
                    return "link_article";
                case EContentType.DavArtical:
                    return "link_v";
                case EContentType.Dongtai:
                    return "link_dongtai";
                case EContentType.Interlocution:
                    return "link_question";
                case EContentType.Answer:
                    return "link_answer";
                case EContentType.Comment:
                    return "link_comment";
                case EContentType.Goods:
                    return "link_goods";
                case EContentType.Topic:
                    return "link_topic";
                case EContentType.DataColotection:
                    return "link_data";
                case EContentType.Reference:
                    return "link_reference";
                default:
                    return "link_default";
            }
        }

        #endregion

        #region 文本

        /// <summary>
        /// 去掉html标签,换行标签转为换行,并还原常见转义字符
        /// </summary>
        public static string GetHtmlContent(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return string.Empty;
            }
            // CRLF is normalized to \n so the later newline patterns and the split in GetFirstPara
            // see a single kind of line end.
            string text = content.Replace("\r\n", "\n");
            // Script and style blocks are removed with their content before the generic tag strip;
            // otherwise only their tags would go and the code text would stay.
            text = _blockRegex.Replace(text, string.Empty);
            // Runs before the generic tag strip so breaks and block ends become newlines instead
            // of vanishing: "<p>a</p><p>b</p>" becomes "a\nb\n".
            text = _lineBreakRegex.Replace(text, "\n");
            text = _tagRegex.Replace(text, string.Empty);
            // &amp; is decoded last, so "&amp;lt;" yields "&lt;" rather than "<".
            text = text.Replace("&nbsp;", " ")
                .Replace("&lt;", "<")
                .Replace("&gt;", ">")
                .Replace("&quot;", "\"")
                .Replace("&#39;", "'")
                .Replace("&amp;", "&");
            // Runs of blank lines collapse to one newline before the final trim, so the example
            // above ends as "a\nb".
            text = _blankLineRegex.Replace(text, "\n");
            return text.Trim();
        }

        /// <summary>
        /// 第一段内容
        /// </summary>
        public static string GetFirstPara(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }
            // Only text containing '<' goes through GetHtmlContent, so entities in tag-free text
            // stay encoded.
            string text = html.IndexOf('<') >= 0 ? GetHtmlContent(html) : html;
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                // Blank lines are skipped, and the first non-empty line is returned trimmed; if
                // every line is blank, the result is empty.
                string line = lines[i].Trim();
                if (line.Length > 0)
                {
                    return line;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 文本中的数字标红
        /// </summary>
        public static string SetContentNumberColor(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return string.Empty;
            }
            StringBuilder builder = new StringBuilder();
            int start = 0;
            // Each number is wrapped in the color tag and closed with [-]: "涨3.5%" becomes
            // "涨[e03e3f]3.5[-]%".
            foreach (Match match in _numberRegex.Matches(content))
            {
                // Copies the text between the end of the previous match and the start of this one.
                builder.Append(content, start, match.Index - start);
                builder.Append(NUMBER_COLOR).Append(match.Value).Append("[-]");
                start = match.Index + match.Length;
            }
            // Appends the tail after the last match; with no matches, this copies the whole
            // content.
            builder.Append(content, start, content.Length - start);
            return builder.ToString();
        }

        #endregion
    }
}
