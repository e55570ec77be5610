namespace E
{
    /// <summary>
    /// 打赏记录类型(getsendhbinfo 的 type): 打赏我的, 我打赏的
    /// </summary>
    public enum DashangType
    {
        DashangMe,
        MyDashang,
    }
}
