namespace E
{
    /// <summary>
    /// 内容的打赏状态(评论列表的 state, 动态的 send)
    /// </summary>
    public enum DashangState
    {
        // 未知: CommentData.GetDashangState 没有记录时返回
        UnDashang = 0,
        IsDashang = 1,
        Gone = 2,
        // 不能打赏: 文章界面叫 NotDashang, 动态界面叫 NoDashang, 提示相同
        NoDashang = 3,
        NotDashang = NoDashang,
    }
}
