namespace E
{
    /// <summary>
    /// 问答编辑界面的用途: 提问, 回答, 回复
    /// </summary>
    public enum WriteQuestionOrAnswer
    {
        Question,
        Answer,
        HuiFu,
    }
}
