/*
 * Class attribute that gives a UI prefab path plus its layer and cache flag. The one-argument
 * constructor leaves Layer at Fixed, the enum's first and default value, and Cache at false.
 */
using System;

namespace E
{
    /// <summary>
    /// 界面预制体的路径和所在的层
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UIAttributeAttribute : Attribute
    {
        public string Path { get; private set; }
        public EUILayerID Layer { get; private set; }
        public bool Cache { get; private set; }

        public UIAttributeAttribute(string path)
        {
            Path = path;
        }

        public UIAttributeAttribute(string path, EUILayerID layer, bool cache)
        {
            Path = path;
            Layer = layer;
            Cache = cache;
        }
    }
}
