namespace E
{
    /// <summary>
    /// 界面消息类型, 见 UICtrlBase.HandleMessage
    /// </summary>
    public enum EUIEventType
    {
    }
}
