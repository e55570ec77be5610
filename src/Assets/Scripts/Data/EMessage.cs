namespace E
{
    /// <summary>
    /// 记录最近收到时间的消息, 见 MarketData.GetMsgTime
    /// </summary>
    public enum EMessage
    {
        MarketKeyIndex,
    }
}
