/*
 * Keeps no state. Every click message only asks the MarketManager singleton to open more users.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 搜索页"会员"标题栏点击: 打开更多会员
    /// </summary>
    public class SearchMoreUserClick : MonoBehaviour
    {
        void OnClick()
        {
            MarketManager.Instance.OpenSearchMoreUserPanel();
        }
    }
}
