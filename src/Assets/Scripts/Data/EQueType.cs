namespace E
{
    /// <summary>
    /// 问答列表: 最新, 最热
    /// </summary>
    public enum EQueType
    {
        News,
        Hots,
    }
}
