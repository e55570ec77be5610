namespace E
{
    /// <summary>
    /// 消息类型号, 日志中按名字打印
    /// </summary>
    public enum EMsgType
    {
    }
}
