/*
 * The values are unnumbered, so they run 0 to 11 in listed order, and inserting one shifts every
 * later number.
 */
namespace E
{
    /// <summary>
    /// 活动(EActivity.type)的跳转类型
    /// </summary>
    public enum EActivityType
    {
        Fullscreen,
        Image,
        Article,
        Url,
        Dav,
        TodayTopic,
        DaPanFenXi,
        DataChoose,
        NewGongGao,
        TouZiGanHuo,
        CustomTopic,
        PersonalHomePage,
    }
}
