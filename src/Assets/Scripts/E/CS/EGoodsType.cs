namespace E
{
    /// <summary>
    /// 商品类型(GoodsMarketInfo.type): 普通商品, 指数, 重点指数
    /// </summary>
    public enum EGoodsType
    {
        Normal,
        Index,
        KeyIndex,
    }
}
