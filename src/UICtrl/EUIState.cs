namespace E
{
    /// <summary>
    /// 界面状态: 关闭, 打开动画中, 正常, 关闭动画中
    /// </summary>
    public enum EUIState
    {
        Close,
        OpenAnim,
        Normal,
        CloseAnim,
    }
}
