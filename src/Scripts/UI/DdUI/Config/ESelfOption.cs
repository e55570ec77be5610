namespace E
{
    /// <summary>
    /// 自选界面的子界面: 藏品, 盈亏
    /// </summary>
    public enum ESelfOption
    {
        Cangpin,
        GainLoss,
    }
}
