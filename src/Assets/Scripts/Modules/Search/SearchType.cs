namespace E
{
    /// <summary>
    /// 搜索类型(sa 的 t)
    /// </summary>
    public enum SearchType
    {
        /// <summary>
        /// The implicit values 0 to 7 go out as the request type, so reordering members changes
        /// them.
        /// </summary>
        SearchAll,
        Goods,
        User,
        EArticle,
        Dongtai,
        Bar,
        BarPosts,
        BarDongtai,
    }
}
