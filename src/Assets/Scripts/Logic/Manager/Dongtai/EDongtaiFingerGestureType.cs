/*
 * Four tab values; New is 0 and the rest count up.
 */
namespace E
{
    /// <summary>
    /// 动态首页当前的页签(滑动手势切换用)
    /// </summary>
    public enum EDongtaiFingerGestureType
    {
        New,
        ConcernedPeople,
        HuiAsked,
        HotDynamics,
    }
}
