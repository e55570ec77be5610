/*
 * Keeps no state. Every click message only asks the MarketManager singleton to open more goods.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 搜索页"藏品"标题栏点击: 打开更多藏品
    /// </summary>
    public class SearchMoreGoodsClick : MonoBehaviour
    {
        void OnClick()
        {
            MarketManager.Instance.OpenSearchMoreGoodsPanel();
        }
    }
}
