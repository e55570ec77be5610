/*
 * Lists message categories, numbered 0 to 6 in declaration order.
 */
namespace E
{
    /// <summary>
    /// 我的消息类型
    /// </summary>
    public enum EMyMessageType
    {
        Message,
        Notices,
        Goods,
        DavArtical,
        Interlocution,
        Answer,
        other,
    }
}
