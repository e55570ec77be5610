namespace E
{
    /// <summary>
    /// 分享内容(si)的类型
    /// </summary>
    public static class ENoticeType
    {
        // 商品, 与 UICtrlGoodsMarket.OnShareClickHandler 的 SendGetArticleContent(4, ...) 一致
        public const int Stock = 4;
    }
}
