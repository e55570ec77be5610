/*
 * Keeps string settings in PlayerPrefs and mirrors every value read or written in a static
 * dictionary. Later reads are served from memory unless reload is set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    /// <summary>
    /// 本地缓存: 数据存在PlayerPrefs里,读过的值保留在内存中
    /// </summary>
    public static class LocalCacheManager
    {
        private static readonly Dictionary<string, string> _cache = new Dictionary<string, string>();

        /// <summary>
        /// 读取本地数据,没有时返回空字符串
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="reload">不用内存中的值,重新从PlayerPrefs读取</param>
        public static string GetLocalInfo(string key, bool reload = false)
        {
            string value;
            // A missing key is cached as an empty string too, so PlayerPrefs is read only once per
            // key until reload is passed.
            if (!reload && _cache.TryGetValue(key, out value))
            {
                return value;
            }
            value = PlayerPrefs.GetString(key, string.Empty);
            _cache[key] = value;
            return value;
        }

        /// <summary>
        /// 保存本地数据
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="value">值</param>
        /// <param name="saveNow">立即写入磁盘</param>
        public static void SaveLocalInfo(string key, string value, bool saveNow = false)
        {
            // Null is stored as an empty string, which matches what a read of a missing key
            // returns.
            if (value == null)
            {
                value = string.Empty;
            }
            _cache[key] = value;
            PlayerPrefs.SetString(key, value);
            // Without saveNow, the value stays in PlayerPrefs memory until PlayerPrefs.Save is
            // called or Unity writes it on a normal quit.
            if (saveNow)
            {
                PlayerPrefs.Save();
            }
        }
    }
}
