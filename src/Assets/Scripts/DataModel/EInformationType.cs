namespace E
{
    /// <summary>
    /// 资讯分类(articleclassify)
    /// </summary>
    public enum EInformationType
    {
        // 行情首页以 articleclassify=1 请求公告 (UICtrlMarketIndexPanel)
        Announcement = 1,
    }
}
