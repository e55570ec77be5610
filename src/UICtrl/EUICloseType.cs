namespace E
{
    /// <summary>
    /// 界面关闭类型
    /// </summary>
    public enum EUICloseType
    {
        // 界面默认值: GUIManager.CloseUI 对 HIDE 只关闭界面, 其它类型会销毁界面并移出管理
        HIDE = 0,
    }
}
