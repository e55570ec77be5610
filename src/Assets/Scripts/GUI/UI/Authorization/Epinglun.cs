namespace E
{
    /// <summary>
    /// 商品行情界面下方的页签: 评论, F10, 公告
    /// </summary>
    public enum Epinglun
    {
        None,
        Pinglun,
        F10,
        Announcement,
    }
}
