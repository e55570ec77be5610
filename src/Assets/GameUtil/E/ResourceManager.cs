/*
 * Keeps downloaded textures in memory and makes concurrent requests for one URL share a single
 * download. Retrieve records which URL each UITexture last asked for and serves cache hits at
 * once. Otherwise it queues a callback in _loading and starts Download only for the first
 * requester. Download resolves every queued callback with the texture or null. Show drops any
 * result meant for a UITexture that has since asked for another URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    /// <summary>
    /// 网络图片加载: 按地址下载并缓存贴图,设置到UITexture上并显示
    /// </summary>
    public class ResourceManager
    {
        private static ResourceManager _instance;

        /// <summary>
        /// A plain object rather than a component, so its coroutines run on AppManager.Instance,
        /// which must exist before the first download starts.
        /// </summary>
        public static ResourceManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ResourceManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 已下载的贴图,按地址缓存
        /// </summary>
        private readonly Dictionary<string, Texture> _textureCache = new Dictionary<string, Texture>();

        /// <summary>
        /// 正在下载的地址和等待它的回调
        /// </summary>
        private readonly Dictionary<string, List<Action<Texture>>> _loading = new Dictionary<string, List<Action<Texture>>>();

        /// <summary>
        /// 每个UITexture最后一次要显示的地址,列表条目复用时旧图片到达后不再覆盖
        /// </summary>
        private readonly Dictionary<UITexture, string> _textureUrl = new Dictionary<UITexture, string>();

        /// <summary>
        /// 加载图片到UITexture
        /// </summary>
        /// <param name="url">图片地址</param>
        /// <param name="texture">显示的UITexture</param>
        /// <param name="callback">显示后回调</param>
        /// <param name="failCallback">加载失败回调</param>
        /// <param name="isBigPicture">大图(预览)不放入缓存</param>
        public void RetrieveUIMaterial(string url, UITexture texture, Action callback = null, Action failCallback = null, bool isBigPicture = false)
        {
            // isBigPicture is inverted into keepInCache: big pictures still share downloads but
            // are not kept in _textureCache.
            Retrieve(url, texture, callback, failCallback, !isBigPicture);
        }

        /// <summary>
        /// 加载贴图(图标类)到UITexture
        /// </summary>
        public void RetrieveTexture(string url, UITexture texture, Action callback = null)
        {
            Retrieve(url, texture, callback, null, true);
        }

        private void Retrieve(string url, UITexture texture, Action callback, Action failCallback, bool keepInCache)
        {
            // An empty url clears the texture and forgets its wanted URL, so any download still
            // pending for it is ignored on arrival. failCallback fires immediately.
            if (string.IsNullOrEmpty(url))
            {
                if (texture != null)
                {
                    texture.mainTexture = null;
                    _textureUrl.Remove(texture);
                }
                if (failCallback != null)
                {
                    failCallback();
                }
                return;
            }

            if (texture != null)
            {
                // Recorded before the cache check so the latest request always wins. A reused item
                // that asks for A and then B ignores A when it lands, because its wanted URL is
                // then B.
                _textureUrl[texture] = url;
            }

            Texture cached;
            // A cached texture destroyed elsewhere compares equal to null in Unity, so it is
            // downloaded again.
            if (_textureCache.TryGetValue(url, out cached) && cached != null)
            {
                Show(url, texture, cached, callback, failCallback);
                return;
            }

            Action<Texture> onLoaded = (Texture loaded) => Show(url, texture, loaded, callback, failCallback);
            List<Action<Texture>> waiters;
            // A download for this URL is already running, so only a waiter is added. The first
            // request's keepInCache flag decides caching.
            if (_loading.TryGetValue(url, out waiters))
            {
                waiters.Add(onLoaded);
                return;
            }
            _loading.Add(url, new List<Action<Texture>> { onLoaded });
            AppManager.Instance.StartCoroutine(Download(url, keepInCache));
        }

        private void Show(string url, UITexture texture, Texture loaded, Action callback, Action failCallback)
        {
            if (texture != null)
            {
                string wanted;
                // Requests without a texture skip this staleness check and always get their
                // callbacks.
                if (!_textureUrl.TryGetValue(texture, out wanted) || wanted != url)
                {
                    return;
                }
            }
            if (loaded == null)
            {
                if (failCallback != null)
                {
                    failCallback();
                }
                return;
            }
            if (texture != null)
            {
                texture.mainTexture = loaded;
                texture.gameObject.SetActive(true);
            }
            if (callback != null)
            {
                callback();
            }
        }

        private IEnumerator Download(string url, bool keepInCache)
        {
            WWW www = new WWW(url);
            yield return www;

            Texture loaded = null;
            if (string.IsNullOrEmpty(www.error))
            {
                loaded = www.texture;
            }
            else
            {
                Debug.Log("图片下载失败: " + url + " " + www.error);
            }

            // Failed downloads are not cached, so a later request for the same URL tries again.
            if (loaded != null)
            {
                loaded.name = url;
                if (keepInCache)
                {
                    _textureCache[url] = loaded;
                }
            }

            List<Action<Texture>> waiters;
            if (_loading.TryGetValue(url, out waiters))
            {
                // The entry is removed before the waiters run. A waiter that asks for the same URL
                // again therefore starts a new list instead of adding to the one being iterated.
                _loading.Remove(url);
                foreach (Action<Texture> waiter in waiters)
                {
                    waiter(loaded);
                }
            }
        }
    }
}
