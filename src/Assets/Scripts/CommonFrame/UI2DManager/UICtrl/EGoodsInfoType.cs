namespace E
{
    /// <summary>
    /// 列表右栏的显示类型, 点击后按 (x + 1) % 5 切换: 1.涨跌幅 2.涨跌 3.换手率 4.市值 5.成交额
    /// </summary>
    public enum EGoodsInfoType
    {
        // 第一项涨跌幅在各界面叫法不同, 取同一个值(见 UICtrlGoodsInfo/UICtrlCangpin.GoodsInfoTypeClick)
        TopdownRate = 0,
        TopDown = TopdownRate,
        Tendency = TopdownRate,
        CompanyProfile = TopdownRate,
        Topdown = 1,
        ChangeRate = 2,
        Value = 3,
        DealPrice = 4,
    }
}
