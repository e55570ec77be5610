namespace E
{
    /// <summary>
    /// 贴吧列表类型(gtbl 的 t)
    /// </summary>
    public enum BarPosts
    {
        /// <summary>
        /// Members take the values 0 to 4 in this order; reordering changes the value each one
        /// carries.
        /// </summary>
        BarSqueue,
        BarHot,
        BarHome,
        FollowBar,
        RecomHotBar,
    }
}
