namespace E
{
    /// <summary>
    /// 资讯分类(articleclassify)
    /// </summary>
    public enum EInformationType
    {
        Announcement,
    }
}
