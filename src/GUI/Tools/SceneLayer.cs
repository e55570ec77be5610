namespace E
{
    /// <summary>
    /// 场景层(Unity 的 Layer 序号)
    /// </summary>
    public enum SceneLayer
    {
        // 0 是 Default 层, GUITools.Create2DUIRoot 只为非 0 层单独分出相机; 5 为引擎自带的 UI 层
        GUI2D = 5,
    }
}
