/*
 * Four sort orders: by price or by count, each ascending or descending.
 */
namespace E
{
    /// <summary>
    /// 分价表排序方式
    /// </summary>
    public enum EpriceType
    {
        PriceAscend,
        PriceDescend,
        CountAscend,
        CountDescend,
    }
}
