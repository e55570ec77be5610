namespace E
{
    /// <summary>
    /// 交易类型: 买入, 卖出
    /// </summary>
    public enum ProfitType
    {
        Buy,
        Sale,
    }
}
