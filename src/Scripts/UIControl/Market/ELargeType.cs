/*
 * Four sort keys, each with an ascending then a descending value, numbered 0 to 7.
 */
namespace E
{
    /// <summary>
    /// 大单列表排序方式
    /// </summary>
    public enum ELargeType
    {
        TimeAscend,
        TimeDescend,
        PriceAscend,
        PriceDescend,
        CountAscend,
        CountDescend,
        OverAscend,
        OverDescend,
    }
}
