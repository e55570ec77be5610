/*
 * Keeps no state. Every click message only asks the MarketManager singleton to open more articles.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 搜索页"公告"标题栏点击: 打开更多公告
    /// </summary>
    public class SearchMoreArticleClick : MonoBehaviour
    {
        void OnClick()
        {
            MarketManager.Instance.OpenSearchMoreArticle();
        }
    }
}
