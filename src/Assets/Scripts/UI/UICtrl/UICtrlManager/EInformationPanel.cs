namespace E
{
    /// <summary>
    /// 资讯管理界面的子界面: 公告, 大V
    /// </summary>
    public enum EInformationPanel
    {
        Notice,
        V,
    }
}
