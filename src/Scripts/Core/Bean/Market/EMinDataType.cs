namespace E
{
    /// <summary>
    /// 分时数据: 当日, 往前1~4日(getDayMindeals 的 minType)
    /// </summary>
    public enum EMinDataType
    {
        // 须连续: UICtrlGoodsMarket 在 Now..FourDay 之间逐个切换
        Now = 0,
        OneDay = 1,
        TwoDay = 2,
        ThreeDay = 3,
        FourDay = 4,
    }
}
