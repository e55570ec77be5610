namespace E
{
    /// <summary>
    /// 界面关闭时的处理方式 (Active: 隐藏GameObject, 其它: 移出屏幕)
    /// </summary>
    public enum EUIVislbleType
    {
        Active,
    }
}
