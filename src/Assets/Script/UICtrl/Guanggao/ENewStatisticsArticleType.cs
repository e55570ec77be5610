namespace E
{
    /// <summary>
    /// 新统计(addstatistic)的内容类型
    /// </summary>
    public static class ENewStatisticsArticleType
    {
        // 与 UICtrlInformationArticle/UICtrlItemSmallAdvTexture 中文章 101、R视界 100 一致
        public const int RSee = 100;
        /// <summary>
        /// Duplicated literals: change them only together with the uses named above.
        /// </summary>
        public const int Blog = 101;
    }
}
