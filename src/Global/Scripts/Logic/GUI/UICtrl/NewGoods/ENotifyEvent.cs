namespace E
{
    /// <summary>
    /// Messenger 消息, 以名字作为消息名
    /// </summary>
    public enum ENotifyEvent
    {
        OnBuyNewGoodsInfoUpdate,
    }
}
