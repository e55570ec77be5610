/// <summary>
/// 条目向外派发的消息, 见 UIItemBase.HandleMessage
/// </summary>
public delegate void DispatchEvent(byte type, object value);
