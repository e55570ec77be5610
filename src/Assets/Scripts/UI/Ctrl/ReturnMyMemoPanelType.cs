/*
 * None is the default; the other four name memo operations.
 */
namespace E
{
    /// <summary>
    /// 备忘录操作完成后返回的界面状态
    /// </summary>
    public enum ReturnMyMemoPanelType
    {
        None,
        Add,
        Update,
        Delete,
        Up,
    }
}
