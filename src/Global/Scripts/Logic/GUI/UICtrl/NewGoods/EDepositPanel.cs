namespace E
{
    /// <summary>
    /// 托管的子界面: 即将预约, 预约中, 托管中
    /// </summary>
    public enum EDepositPanel
    {
        // 未打开子界面(UICtrlDepositPanel._curPanel 的默认值)
        invalid = 0,
        ReadyAppointmentPanel,
        IngAppointmentPanel,
        IngDepositPanel,
    }
}
