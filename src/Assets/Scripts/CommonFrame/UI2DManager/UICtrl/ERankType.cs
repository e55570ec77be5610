/*
 * Declares list sort orders: Normal is 0, then one Ascend/Descend pair for each of five columns,
 * running 1 to 10.
 */
namespace E
{
    /// <summary>
    /// 列表排序方式
    /// </summary>
    public enum ERankType
    {
        Normal,
        PriceAscend,
        PriceDescend,
        ZhangdieAscend,
        ZhangdieDescend,
        ChangeRateAscend,
        ChangeRateDescend,
        ValueAscend,
        ValueDescend,
        DealAscend,
        DealDescend,
    }
}
