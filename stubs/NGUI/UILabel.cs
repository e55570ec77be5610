// Stand-in for NGUI's UILabel: keeps its text and lays it out with a simple character-width model
// (wide CJK characters are fontSize wide, others half of it; a line is fontSize high; [..] markup has no width).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] bool mEncoding = true;

    [System.NonSerialized] string mProcessedText = "";
    [System.NonSerialized] Vector2 mPrintedSize = Vector2.zero;
    [System.NonSerialized] bool mProcessed = false;

    public string text
    {
        get { return mText; }
        set
        {
            if (value == null) value = "";
            if (mText == value && mProcessed) return;
            mText = value;
            ProcessText();
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            if (value < 1) value = 1;
            if (mFontSize == value) return;
            mFontSize = value;
            ProcessText();
        }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set
        {
            if (mOverflow == value) return;
            mOverflow = value;
            ProcessText();
        }
    }

    /// <summary>The text as it is shown: wrapped to the width and, when clamped, cut to the height.</summary>
    public string processedText
    {
        get
        {
            if (!mProcessed) ProcessText();
            return mProcessedText;
        }
    }

    public Vector2 printedSize
    {
        get
        {
            if (!mProcessed) ProcessText();
            return mPrintedSize;
        }
    }

    float lineHeight { get { return mFontSize; } }

    /// <summary>A new width or height is taken into the layout at the end of the frame (or when the printed text is asked for), as NGUI does.</summary>
    protected override void OnResize()
    {
        mProcessed = false;
    }

    void LateUpdate()
    {
        if (!mProcessed) ProcessText();
    }

    /// <summary>Wraps the text to the label's width and the given height. Returns false when the text had to be cut; final is what fits.</summary>
    public bool Wrap(string text, out string final, int height)
    {
        if (string.IsNullOrEmpty(text))
        {
            final = "";
            return true;
        }
        int maxLines = Mathf.FloorToInt(height / lineHeight + 0.01f);
        if (mWidth < 1 || maxLines < 1)
        {
            final = "";
            return false;
        }
        List<string> lines = new List<string>();
        float maxWidth;
        bool fits = Layout(text, mWidth, maxLines, lines, out maxWidth);
        final = string.Join("\n", lines);
        return fits;
    }

    public string GetUrlAtPosition(Vector3 worldPos)
    {
        if (!mEncoding || mText.IndexOf("[url=", System.StringComparison.Ordinal) < 0) return null;
        string shown = processedText;
        if (string.IsNullOrEmpty(shown)) return null;

        Vector3 local = cachedTransform.InverseTransformPoint(worldPos);
        Vector3[] corners = localCorners;
        float left = corners[0].x;
        float top = corners[1].y;
        int lineIndex = Mathf.FloorToInt((top - local.y) / lineHeight);
        string[] lines = shown.Split('\n');
        if (lineIndex < 0 || lineIndex >= lines.Length) return null;

        string url = null;
        for (int li = 0; li <= lineIndex; ++li)
        {
            string line = lines[li];
            float x = left + AlignOffset(Measure(line));
            for (int i = 0; i < line.Length; )
            {
                int len;
                string tagUrl;
                bool urlEnd;
                if (TryParseTag(line, i, out len, out tagUrl, out urlEnd))
                {
                    if (tagUrl != null) url = tagUrl;
                    else if (urlEnd) url = null;
                    i += len;
                    continue;
                }
                float w = CharWidth(line[i]);
                if (li == lineIndex && local.x >= x && local.x < x + w) return url;
                x += w;
                ++i;
            }
        }
        return null;
    }

    void ProcessText()
    {
        mProcessed = true;
        List<string> lines = new List<string>();
        float maxWidth;

        if (mOverflow == Overflow.ResizeFreely)
        {
            Layout(mText, float.MaxValue, int.MaxValue, lines, out maxWidth);
            mPrintedSize = new Vector2(maxWidth, lines.Count * lineHeight);
            mWidth = Mathf.Max(minWidth, Mathf.CeilToInt(mPrintedSize.x));
            mHeight = Mathf.Max(minHeight, Mathf.CeilToInt(mPrintedSize.y));
        }
        else if (mOverflow == Overflow.ResizeHeight)
        {
            Layout(mText, mWidth, int.MaxValue, lines, out maxWidth);
            mPrintedSize = new Vector2(maxWidth, lines.Count * lineHeight);
            mHeight = Mathf.Max(minHeight, Mathf.CeilToInt(mPrintedSize.y));
        }
        else
        {
            // ShrinkContent does not shrink the text in this stub. It wraps to the width with no
            // limit on lines, and only the printed height is capped at the label's height. NGUI's
            // UILabel instead lowers the font size until the text fits.
            int maxLines = mOverflow == Overflow.ClampContent ? Mathf.FloorToInt(mHeight / lineHeight + 0.01f) : int.MaxValue;
            Layout(mText, mWidth, maxLines, lines, out maxWidth);
            float h = lines.Count * lineHeight;
            mPrintedSize = new Vector2(maxWidth, Mathf.Min(h, mHeight));
        }
        mProcessedText = string.Join("\n", lines);
    }

    float AlignOffset(float lineWidth)
    {
        float px = pivotOffset.x;
        if (px == 0.5f) return (mWidth - lineWidth) * 0.5f;
        if (px == 1f) return mWidth - lineWidth;
        return 0f;
    }

    /// <summary>Splits text into lines no wider than maxWidth (breaking after spaces in words, anywhere in CJK text), at most maxLines of them. Returns false when text was left over.</summary>
    bool Layout(string text, float maxWidth, int maxLines, List<string> lines, out float widest)
    {
        widest = 0f;
        if (string.IsNullOrEmpty(text)) return true;
        if (maxLines < 1) return false;

        StringBuilder sb = new StringBuilder();
        float lineWidth = 0f;
        int lastSpace = -1;
        int i = 0;

        while (i < text.Length)
        {
            int len;
            string url;
            bool urlEnd;
            if (TryParseTag(text, i, out len, out url, out urlEnd))
            {
                sb.Append(text, i, len);
                i += len;
                continue;
            }

            char c = text[i];
            if (c == '\r')
            {
                ++i;
                continue;
            }
            if (c == '\n')
            {
                if (lines.Count + 1 >= maxLines) break;
                EndLine(lines, sb, lineWidth, ref widest);
                lineWidth = 0f;
                lastSpace = -1;
                ++i;
                continue;
            }

            float w = CharWidth(c);
            if (lineWidth > 0f && lineWidth + w > maxWidth)
            {
                if (lines.Count + 1 >= maxLines) break;
                if (c == ' ')
                {
                    EndLine(lines, sb, lineWidth, ref widest);
                    lineWidth = 0f;
                    lastSpace = -1;
                    ++i;
                    continue;
                }
                if (lastSpace >= 0 && !IsWide(c))
                {
                    string rest = sb.ToString(lastSpace + 1, sb.Length - lastSpace - 1);
                    sb.Length = lastSpace;
                    EndLine(lines, sb, Measure(sb.ToString()), ref widest);
                    sb.Append(rest);
                    lineWidth = Measure(rest);
                }
                else
                {
                    EndLine(lines, sb, lineWidth, ref widest);
                    lineWidth = 0f;
                }
                lastSpace = -1;
            }

            sb.Append(c);
            lineWidth += w;
            if (c == ' ') lastSpace = sb.Length - 1;
            ++i;
        }

        bool fits = i >= text.Length;
        EndLine(lines, sb, lineWidth, ref widest);
        return fits;
    }

    static void EndLine(List<string> lines, StringBuilder sb, float lineWidth, ref float widest)
    {
        lines.Add(sb.ToString());
        sb.Length = 0;
        if (lineWidth > widest) widest = lineWidth;
    }

    float Measure(string s)
    {
        float width = 0f;
        for (int i = 0; i < s.Length; )
        {
            int len;
            string url;
            bool urlEnd;
            if (TryParseTag(s, i, out len, out url, out urlEnd))
            {
                i += len;
                continue;
            }
            width += CharWidth(s[i]);
            ++i;
        }
        return width;
    }

    float CharWidth(char c)
    {
        if (char.IsLowSurrogate(c) || c < ' ') return 0f;
        if (IsWide(c) || char.IsHighSurrogate(c)) return mFontSize;
        return mFontSize * 0.5f;
    }

    static bool IsWide(char c)
    {
        return (c >= '\u1100' && c <= '\u115F') || (c >= '\u2E80' && c <= '\uA4CF') || (c >= '\uAC00' && c <= '\uD7A3')
            || (c >= '\uF900' && c <= '\uFAFF') || (c >= '\uFE30' && c <= '\uFE4F') || (c >= '\uFF00' && c <= '\uFF60') || (c >= '\uFFE0' && c <= '\uFFE6');
    }

    /// <summary>Recognises NGUI markup at position i: colors [rrggbb], [rrggbbaa], [-], styles [b] [i] [u] [s] [sub] [sup] [c] and their ends, [url=...] and [/url].</summary>
    bool TryParseTag(string s, int i, out int length, out string url, out bool urlEnd)
    {
        length = 0;
        url = null;
        urlEnd = false;
        if (!mEncoding || s[i] != '[') return false;
        int close = s.IndexOf(']', i + 1);
        if (close < 0) return false;
        string tag = s.Substring(i + 1, close - i - 1);
        bool ok;
        switch (tag)
        {
            case "-":
            case "b": case "/b":
            case "i": case "/i":
            case "u": case "/u":
            case "s": case "/s":
            case "sub": case "/sub":
            case "sup": case "/sup":
            case "c": case "/c":
                ok = true;
                break;
            case "/url":
                ok = true;
                urlEnd = true;
                break;
            default:
                if (tag.StartsWith("url=", System.StringComparison.Ordinal))
                {
                    ok = true;
                    url = tag.Substring(4);
                }
                else
                {
                    ok = (tag.Length == 6 || tag.Length == 8) && IsHex(tag);
                }
                break;
        }
        if (ok) length = close - i + 1;
        return ok;
    }

    static bool IsHex(string s)
    {
        foreach (char c in s)
        {
            if (!((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))) return false;
        }
        return true;
    }
}
