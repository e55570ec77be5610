namespace E
{
    /// <summary>
    /// 排行榜界面打开时滚动到的栏目, 见 UICtrlRankPanel.ResetScrollViewPos
    /// </summary>
    public enum TopRankTag
    {
        // UICtrlMarketIndexPanel 传 1 讨论、2 成交额、3 访问, 对应排行榜中自上而下的第 5、4、6 栏
        LIMITGULE = 1,
        LIMITRED = 2,
        RED = 3,
    }
}
