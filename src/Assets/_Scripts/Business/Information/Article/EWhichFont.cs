namespace E
{
    /// <summary>
    /// 文章字号
    /// </summary>
    public enum EWhichFont
    {
        BigFont,
        MidFont,
        SmallFont,
    }
}
