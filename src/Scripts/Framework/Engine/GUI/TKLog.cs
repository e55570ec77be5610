/*
 * Thin wrapper over Unity's Debug: Log writes text as given, while LogError and LogWarning format
 * it first.
 */
using UnityEngine;

/// <summary>
/// 日志输出,格式化后交给Unity的Debug
/// </summary>
public static class TKLog
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void LogError(string format, params object[] args)
    {
        Debug.LogError(Format(format, args));
    }

    public static void LogWarning(string format, params object[] args)
    {
        Debug.LogWarning(Format(format, args));
    }

    /// <summary>
    /// 没有参数时原样输出,拼接好的文本里可能带有花括号
    /// </summary>
    private static string Format(string format, object[] args)
    {
        // When args are given, stray braces in format still make string.Format throw a
        // FormatException.
        if (args == null || args.Length == 0)
        {
            return format;
        }
        return string.Format(format, args);
    }
}
