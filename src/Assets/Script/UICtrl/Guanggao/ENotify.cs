/*
 * Holds the string keys used as Messenger message names. Each constant's text equals its own
 * identifier, so a name logged or matched reads the same as in code.
 */
namespace E
{
    /// <summary>
    /// Messenger 消息名
    /// </summary>
    public static class ENotify
    {
        public const string OnUpdateFullGaunggaoInfo = "OnUpdateFullGaunggaoInfo";
        public const string OnUpdateFullGGInfo = "OnUpdateFullGGInfo";
        public const string OnUpdateProfitSelfGoodsInfo = "OnUpdateProfitSelfGoodsInfo";
        public const string OnUpdateStubSpriteMessage = "OnUpdateStubSpriteMessage";
    }
}
