namespace E
{
    /// <summary>
    /// K线数据类型(KDealData.dataType): 分时, 五日, 日K, 周K, 月K
    /// </summary>
    public enum EKDealData
    {
        None,
        Min,
        FiveMin,
        Daily,
        Week,
        Month,
    }
}
