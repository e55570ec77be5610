/*
 * Four public string fields with no behavior; each is null until assigned.
 */
namespace E
{
    /// <summary>
    /// 网页内分享的内容
    /// </summary>
    public class UniWebInfo
    {
        public string title;
        public string content;
        public string image;
        public string url;
    }
}
