namespace E
{
    /// <summary>
    /// 备忘录编辑界面的来源
    /// </summary>
    public enum MemoPanelType
    {
        Add,
        AddMemo,
        MyMemo,
    }
}
