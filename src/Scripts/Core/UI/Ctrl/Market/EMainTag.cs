/*
 * NONE is zero, the default of an unset field, meaning no tab.
 */
namespace E
{
    /// <summary>
    /// 底部主页签
    /// </summary>
    public enum EMainTag
    {
        NONE,
        SelfOption,
        Market,
        Information,
        Message,
        Mine,
        Comment,
        Bar,
    }
}
