/*
 * Loads images into UITexture controls through a disk cache kept under the app's persistent data
 * folder. Both public entry points start the LoadImage coroutine on the shared component.
 * LoadImage first tries the cached file, which is named by the MD5 hex of the URL. If that fails
 * it downloads the image and writes the bytes back through SaveCacheFile. It assigns the texture
 * only if that control's latest requested URL still matches. ShowFileSize and DeleteImageCacheData
 * work directly on the files of the same folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace E
{
    /// <summary>
    /// 带本地缓存的图片下载: 下载过的图片存到本地,下次直接从本地读取
    /// </summary>
    public class AsyncImageDownload : MonoBehaviour
    {
        private const string CACHE_FOLDER = "ImageCache";

        /// <summary>
        /// Set both by Awake and by the lazy getter, so a component already in a scene and one
        /// created on first access both become the shared instance.
        /// </summary>
        private static AsyncImageDownload _instance;

        /// <summary>
        /// 每个图片控件最后请求的地址: 列表条目复用时,先发出的下载晚到也不覆盖新图片
        /// </summary>
        private Dictionary<UITexture, string> _lastUrl = new Dictionary<UITexture, string>();

        public static AsyncImageDownload Instance
        {
            get
            {
                // With no instance yet, a new GameObject is created to host the component, so
                // callers never get null.
                if (_instance == null)
                {
                    GameObject go = new GameObject("AsyncImageDownload");
                    _instance = go.AddComponent<AsyncImageDownload>();
                }
                return _instance;
            }
        }

        private string CachePath
        {
            // Only SaveCacheFile creates this folder, so the other members check that it exists or
            // let the read fail.
            get { return Path.Combine(Application.persistentDataPath, CACHE_FOLDER); }
        }

        private void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// 显示图片: 有本地缓存时读缓存,否则下载并缓存
        /// </summary>
        public void GetShowImage(string url, UITexture texture, Action callback)
        {
            // An empty URL starts nothing, so the callback is never called.
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            StartCoroutine(LoadImage(url, texture, callback));
        }

        /// <summary>
        /// 显示图片: 有本地缓存时读缓存,否则下载并缓存; 没有地址时返回false
        /// </summary>
        public bool GetImage(string url, UITexture texture)
        {
            // Unlike GetShowImage, this reports an empty URL to the caller instead of silently
            // doing nothing.
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            StartCoroutine(LoadImage(url, texture, null));
            return true;
        }

        /// <summary>
        /// 本地图片缓存大小,单位M
        /// </summary>
        public string ShowFileSize()
        {
            long size = 0;
            if (Directory.Exists(CachePath))
            {
                foreach (string file in Directory.GetFiles(CachePath))
                {
                    size += new FileInfo(file).Length;
                }
            }
            // The byte total is divided by 1024 twice and formatted with two decimals. For
            // example, 3,145,728 bytes gives "3.00", and a missing folder gives "0.00".
            return (size / 1024d / 1024d).ToString("0.00");
        }

        /// <summary>
        /// 清除本地图片缓存
        /// </summary>
        public void DeleteImageCacheData(Action callback)
        {
            if (Directory.Exists(CachePath))
            {
                foreach (string file in Directory.GetFiles(CachePath))
                {
                    // A file that throws IOException is logged and skipped so the remaining files
                    // are still deleted, and the callback runs after the loop either way.
                    try
                    {
                        File.Delete(file);
                    }
                    catch (IOException e)
                    {
                        Debug.Log("删除图片缓存失败: " + file + " " + e.Message);
                    }
                }
            }
            if (callback != null)
            {
                callback();
            }
        }

        private IEnumerator LoadImage(string url, UITexture texture, Action callback)
        {
            string file = GetCacheFile(url);
            Texture loaded = null;
            if (texture != null)
            {
                // Recorded before the first yield, so a later request for the same control
                // overwrites it while this one is still waiting.
                _lastUrl[texture] = url;
            }

            if (File.Exists(file))
            {
                WWW local = new WWW("file://" + file);
                yield return local;
                if (string.IsNullOrEmpty(local.error))
                {
                    loaded = local.texture;
                }
            }

            if (loaded == null)
            {
                // On a download error the coroutine logs and stops, so neither the texture nor the
                // callback is touched.
                WWW www = new WWW(url);
                yield return www;
                if (!string.IsNullOrEmpty(www.error))
                {
                    Debug.Log("图片下载失败: " + url + " " + www.error);
                    yield break;
                }
                // The raw downloaded bytes are stored so that the next request for this URL is
                // served from disk.
                SaveCacheFile(file, www.bytes);
                loaded = www.texture;
            }

            if (loaded == null)
            {
                yield break;
            }
            loaded.name = url;
            // Drops a late result. For example, a reused list row asks for A and then for B. If A
            // finishes last, _lastUrl holds B, so A exits without setting the texture or calling
            // back.
            if (texture != null && _lastUrl[texture] != url)
            {
                yield break;
            }
            if (texture != null)
            {
                texture.mainTexture = loaded;
            }
            if (callback != null)
            {
                callback();
            }
        }

        private void SaveCacheFile(string file, byte[] bytes)
        {
            // Null or empty bytes are not written, so no empty cache file is left for the next
            // load.
            if (bytes == null || bytes.Length == 0)
            {
                return;
            }
            try
            {
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(CachePath);
                File.WriteAllBytes(file, bytes);
            }
            catch (IOException e)
            {
                Debug.Log("保存图片缓存失败: " + file + " " + e.Message);
            }
        }

        private string GetCacheFile(string url)
        {
            StringBuilder name = new StringBuilder();
            // The name is the 32 hex characters of the MD5 of the UTF-8 URL, with no extension, so
            // the same URL always maps to the same file.
            using (MD5 md5 = MD5.Create())
            {
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(url)))
                {
                    name.Append(b.ToString("x2"));
                }
            }
            return Path.Combine(CachePath, name.ToString());
        }
    }
}
