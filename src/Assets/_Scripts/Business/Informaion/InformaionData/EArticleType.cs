namespace E
{
    /// <summary>
    /// 文章类容 V是活动详细
    /// </summary>
    public enum EArticleType
    {
        Notice,
        V
    }
}
