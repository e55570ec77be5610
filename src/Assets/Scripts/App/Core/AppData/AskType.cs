namespace E
{
    /// <summary>
    /// 我的问答: 我的提问, 我的回答
    /// </summary>
    public enum AskType
    {
        MyAsk,
        MyAnswer,
    }
}
