namespace E
{
    /// <summary>
    /// 内容类型(文章、大V文章、评论、商品、动态、问答...), 与服务器往来的 type
    /// </summary>
    public enum EContentType
    {
        // 未设置: mainLinkType 为 0 / default 时表示没有上级链接
        None = 0,
        Empty = 0,
        // 1~4 与 ECommentType 以及 SendGetArticleContent 的 1 文章、2 大V、4 商品一致
        Artical = 1,
        DavArtical = 2,
        Comment = 3,
        Goods = 4,
        Dongtai = 5,
        Interlocution = 6,
        Answer = 7,
        Topic = 8,
        Reference = 9,
        DataColotection = 10,
        UserSelf = 11,
        OtherUser = 12,
        Attention = 13,
        Fans = 14,
    }
}
