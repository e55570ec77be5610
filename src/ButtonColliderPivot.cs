/// <summary>
/// 按钮碰撞框相对文字的对齐方式
/// </summary>
public enum ButtonColliderPivot
{
    Center,
}
