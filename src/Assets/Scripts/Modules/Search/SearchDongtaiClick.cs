/*
 * Keeps no state. Every click message only asks the MarketManager singleton to open the dynamic
 * search.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 搜索页"动态"栏点击: 打开动态搜索
    /// </summary>
    public class SearchDongtaiClick : MonoBehaviour
    {
        void OnClick()
        {
            MarketManager.Instance.OpenSearchDongtaiPanel();
        }
    }
}
