namespace E
{
    /// <summary>
    /// 界面所在的层, 从下到上
    /// </summary>
    public enum EUILayerID
    {
        Fixed,
        Active,
        Top,
    }
}
