namespace E
{
    /// <summary>
    /// 红币商城列表: 商品, 兑换记录, 收货地址
    /// </summary>
    public enum HBGoodsType
    {
        GoodsList,
        HistoryList,
        AddressList,
    }
}
