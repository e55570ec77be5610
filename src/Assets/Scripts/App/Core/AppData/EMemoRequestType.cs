namespace E
{
    /// <summary>
    /// 备忘录请求类型(um 的 t): 查询, 添加, 修改, 删除
    /// </summary>
    public enum EMemoRequestType
    {
        Memo_Seek,
        Memo_Add,
        Memo_Update,
        Memo_Delete,
    }
}
