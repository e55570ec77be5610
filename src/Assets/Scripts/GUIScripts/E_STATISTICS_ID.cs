namespace E
{
    /// <summary>
    /// 统计数据(statisticsData)的类型
    /// </summary>
    public enum E_STATISTICS_ID
    {
        // 转发, 与 UICtrlGoodsMarket.OnShareClickHandler 的 SendStatiticsData(11, ...) 一致
        ButtonClickForward = 11,
    }
}
