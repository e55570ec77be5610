/*
 * Event names kept as constants equal to their own names, so senders and listeners share one
 * spelling and a typo fails to compile.
 */
namespace E
{
    /// <summary>
    /// Messenger 消息名
    /// </summary>
    public static class CommandEnum
    {
        public const string AndroidReturnEvent = "AndroidReturnEvent";
        public const string OnGoodsInfoChange = "OnGoodsInfoChange";
        public const string OnUpdateProfitGoodsInfo = "OnUpdateProfitGoodsInfo";
        public const string SwipeRightEvent = "SwipeRightEvent";
        public const string UpdateProfitIndexInfo = "UpdateProfitIndexInfo";
    }
}
