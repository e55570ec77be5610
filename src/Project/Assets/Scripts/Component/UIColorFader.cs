/*
 * Maps a number onto a gradient. The percents array holds the breakpoints and colors holds the
 * matching stops; GetFadeColor finds the band that contains the value and blends that band's two
 * end colors linearly.
 */
using UnityEngine;

/// <summary>
/// 颜色渐变器
/// </summary>
[System.Serializable]
public class UIColorFader
{
    /// <summary>
    /// 颜色数组
    /// </summary>
    public Color[] colors = new Color[]
    {
        Color.red,
        Color.green,
        Color.blue
    };
    /// <summary>
    /// 颜色渐变百分比
    /// </summary>
    public float[] percents = new float[]
    {
        0.1f,
        0.6f,
        1.0f
    };
    /// <summary>
    /// 开始颜色的下标
    /// </summary>
    public int startIndex;

    /// <summary>
    /// 构造函数
    /// </summary>
    public UIColorFader()
    {
    }

    /// <summary>
    /// 获得渐变颜色
    /// </summary>
    /// <param name="value">渐变值</param>
    /// <returns>渐变颜色</returns>
    public Color GetFadeColor(float value)
    {
        // Overwrites the public startIndex on every call. Example with the defaults and value
        // 0.35: the band index is 0 and t = (0.35 - 0.1) / (0.6 - 0.1) = 0.5, giving the halfway
        // blend of red and green.
        startIndex = GetPercentIndex(value);
        Color result = colors[0];
        // An index of -1 means the value is at or below percents[0], so the first color is
        // returned.
        if (startIndex >= 0)
        {
            if (startIndex + 1 < colors.Length)
            {
                float t = GetPercent(value, startIndex);
                result = Color.Lerp(colors[startIndex], colors[startIndex + 1], t);
            }
            else if (startIndex < colors.Length)
            {
                result = colors[startIndex];
            }
            else
            {
                result = colors[colors.Length - 1];
            }
        }
        return result;
    }

    /// <summary>
    /// 获得比重
    /// </summary>
    /// <param name="val">当前值</param>
    /// <param name="startIndex">下标</param>
    /// <returns>插值的百分比</returns>
    public float GetPercent(float val, int startIndex)
    {
        return (val - percents[startIndex]) / (percents[startIndex + 1] - percents[startIndex]);
    }

    /// <summary>
    /// 获得百分比对应索引
    /// </summary>
    /// <param name="v">数值</param>
    /// <returns>下标</returns>
    public int GetPercentIndex(float v)
    {
        for (int i = 0; i < percents.Length; i++)
        {
            float num = percents[i];
            // Returns the index just before the first breakpoint at or above v. For example, 0.35
            // first meets 0.6 at i = 1, so the result is 0.
            if (num - v >= 0f)
            {
                return i - 1;
            }
        }
        return 0;
    }
}
