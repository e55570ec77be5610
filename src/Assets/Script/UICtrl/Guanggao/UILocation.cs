namespace E
{
    /// <summary>
    /// 统计数据(statisticsData)的位置类型
    /// </summary>
    public static class UILocation
    {
        // 活动点击, 与 UICtrlItemSpecialBanner/UICtrlItemSmallAdvTexture 的 SendStatiticsData(15, ...) 一致
        public const int Activity = 15;
    }
}
