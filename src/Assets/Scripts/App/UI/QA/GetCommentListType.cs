namespace E
{
    /// <summary>
    /// 获取评论列表的条数
    /// </summary>
    public static class GetCommentListType
    {
        // 最新评论: 与其它评论列表首页的 10 条一致
        public const int Latest = 10;
    }
}
