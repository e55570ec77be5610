namespace E
{
    /// <summary>
    /// 关注/粉丝列表
    /// </summary>
    public enum EAttentionPanelType
    {
        Attention,
        Fans,
    }
}
