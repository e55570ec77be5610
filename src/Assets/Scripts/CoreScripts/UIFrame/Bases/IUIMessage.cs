using E;

/// <summary>
/// 界面消息的接收者, UIViewBase.MessageHandler 指向它的 UICtrlBase
/// </summary>
public interface IUIMessage
{
    /// <summary>
    /// 处理界面消息
    /// </summary>
    void HandleMessage(EUIEventType type, object value);

    /// <summary>
    /// 处理服务器发出的消息
    /// </summary>
    void HandleMessage(byte notice, object value);
}
