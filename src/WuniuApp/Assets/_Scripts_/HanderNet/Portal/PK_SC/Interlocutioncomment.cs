namespace E
{
    /// <summary>
    /// 问答通用消息(PK_SC_InterlocutionCommon)的 type: 回包对应的操作, 见 UITipsManager.InterlocutionCommonMsg
    /// </summary>
    public enum Interlocutioncomment
    {
        None = 0,
        SendQuestion = 1,
        AddCoin = 2,
        DeleteQuestion = 3,
        SignIn = 4,
        Dashang = 5,
        Exchange = 6,
    }
}
