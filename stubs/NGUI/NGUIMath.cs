// Stand-in for NGUI's NGUIMath: pivot offsets, hex digits, spring interpolation and widget bounds computed from widget sizes and transforms.
using System;
using UnityEngine;

public static class NGUIMath
{
    public static int HexToDecimal(char ch)
    {
        if (ch >= '0' && ch <= '9') return ch - '0';
        if (ch >= 'a' && ch <= 'f') return ch - 'a' + 10;
        if (ch >= 'A' && ch <= 'F') return ch - 'A' + 10;
        return 0xF;
    }

    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        Vector2 v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;

        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        return v;
    }

    /// <summary>Fraction of the remaining distance a spring of the given strength covers in deltaTime.</summary>
    public static float SpringLerp(float strength, float deltaTime)
    {
        // NGUI computes this by repeating a lerp of 0.001 times strength once per whole
        // millisecond; this closed form 1 - e^(-strength*deltaTime) comes close to it but is not
        // equal, for example 0.632 against about 0.632 for strength 10 and 0.1 s, with differences
        // growing at high strength.
        if (deltaTime > 1f) deltaTime = 1f;
        return 1f - MathF.Exp(-strength * deltaTime);
    }

    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        float f = SpringLerp(strength, deltaTime);
        return from + (to - from) * f;
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        return CalculateRelativeWidgetBounds(relativeTo, content, false);
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
    {
        if (relativeTo == null || content == null) return new Bounds(Vector3.zero, Vector3.zero);
        bool isSet = false;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        Accumulate(relativeTo, content, considerInactive, ref isSet, ref min, ref max);
        if (!isSet) return new Bounds(Vector3.zero, Vector3.zero);
        Bounds b = new Bounds(min, Vector3.zero);
        b.Encapsulate(max);
        return b;
    }

    static void Accumulate(Transform relativeTo, Transform content, bool considerInactive, ref bool isSet, ref Vector3 min, ref Vector3 max)
    {
        if (!considerInactive && !content.gameObject.activeSelf) return;

        UIWidget w = content.GetComponent<UIWidget>();
        if (w != null && (considerInactive || w.enabled))
        {
            Vector3[] corners = w.worldCorners;
            for (int i = 0; i < 4; ++i)
            {
                Vector3 p = relativeTo.InverseTransformPoint(corners[i]);
                if (!isSet)
                {
                    min = p;
                    max = p;
                    isSet = true;
                }
                else
                {
                    min = Vector3.Min(min, p);
                    max = Vector3.Max(max, p);
                }
            }
        }

        for (int i = 0, imax = content.childCount; i < imax; ++i)
        {
            Accumulate(relativeTo, content.GetChild(i), considerInactive, ref isSet, ref min, ref max);
        }
    }
}
