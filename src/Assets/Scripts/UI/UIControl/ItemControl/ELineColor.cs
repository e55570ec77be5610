/*
 * Seven named chart line colors, numbered in declaration order.
 */
namespace E
{
    /// <summary>
    /// 分时线、均线的颜色(多市场分时图按大商平台号取色)
    /// </summary>
    public enum ELineColor
    {
        Blue,
        Yellow,
        Red,
        Green,
        Black,
        Orange,
        Purple,
    }
}
