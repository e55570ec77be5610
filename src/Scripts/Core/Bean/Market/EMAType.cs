/*
 * Moving-average lines named by period, listed from shortest to longest.
 */
namespace E
{
    /// <summary>
    /// 均线类型
    /// </summary>
    public enum EMAType
    {
        MA5,
        MA10,
        MA20,
        MA30,
        MA60,
    }
}
