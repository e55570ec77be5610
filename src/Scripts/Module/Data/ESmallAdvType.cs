/*
 * Values run from 0 (Index) to 7 (Dav) in listed order.
 */
namespace E
{
    /// <summary>
    /// 小广告位(EActivity.bigtype); 全屏广告时为链接类型
    /// </summary>
    public enum ESmallAdvType
    {
        Index,
        Self,
        Dongtai,
        MyActivity,
        MyCoin,
        Article,
        Url,
        Dav,
    }
}
