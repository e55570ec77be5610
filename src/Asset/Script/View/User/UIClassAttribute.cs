/*
 * Read-only class metadata, set only through the constructors. The path-only constructor leaves
 * UIType at 0, IsItem false and CacheCount 0, so the item settings exist only when the
 * four-argument form is used.
 */
using System;

/// <summary>
/// 界面预制体的路径, 条目预制体另带类型、是否条目和缓存数量
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class UIClassAttribute : Attribute
{
    public string Path { get; private set; }
    public int UIType { get; private set; }
    public bool IsItem { get; private set; }
    public int CacheCount { get; private set; }

    public UIClassAttribute(string path)
    {
        Path = path;
    }

    public UIClassAttribute(string path, int uiType, bool isItem, int cacheCount)
    {
        Path = path;
        UIType = uiType;
        IsItem = isItem;
        CacheCount = cacheCount;
    }
}
