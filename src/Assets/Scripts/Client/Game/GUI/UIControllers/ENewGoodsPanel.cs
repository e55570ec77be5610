namespace E
{
    /// <summary>
    /// 新品申购的子界面: 即将申购, 申购中, 已完成
    /// </summary>
    public enum ENewGoodsPanel
    {
        // UICtrlBuyNewGoodsPanel 以 _curPanel = 0 表示尚未打开子界面
        None = 0,
        ReadyPanel,
        IngPanel,
        DonePanel,
    }
}
