/*
 * Members take implicit values from None = 0 to HotPosts = 14. Inserting or reordering a member
 * shifts the number of every later one.
 */
namespace E
{
    /// <summary>
    /// 动态列表类型(gdtl 的 t)
    /// </summary>
    public enum EDongtaiType
    {
        None,
        New,
        V,
        GuanZhu,
        Day,
        Week,
        Month,
        My,
        User,
        GetComment,
        Tome,
        MeLike,
        SelfGoodComm,
        BarSquare,
        HotPosts,
    }
}
