namespace E
{
    /// <summary>
    /// 新统计(addstatistic)的内容类型
    /// </summary>
    public enum EStatisticsContentType
    {
        // 与 UICtrlInformationArticle 分享/收藏统计中大V 100、文章 101, UICtrlPopularTopic 专题 102 一致
        VContent = 100,
        Article = 101,
        SpecialTopic = 102,
    }
}
