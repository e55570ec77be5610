namespace E
{
    /// <summary>
    /// 列表回包的方向(upOrDown)
    /// </summary>
    public enum EUpOrDown
    {
        // 最新一页, 与 UserData.UpdateDashangList 的 upOrDown == 2 (请求 upordown 2 最新 / 1 更多)一致
        Up = 2,
    }
}
