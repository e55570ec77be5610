/*
 * Gives UIScrollView a DragToRefresh property. It returns the UIViewDragToReferesh under the list,
 * inactive ones included. If there is none, it instantiates one from the UI prefab folder as a
 * child of the scroll view, so later reads find that copy.
 */
using UnityEngine;

/// <summary>
/// 滚动列表的刷新提示: 列表下的 UIViewDragToReferesh, 列表还没有时从预制体创建
/// </summary>
public static class UIScrollViewDragToRefreshExtension
{
    extension(UIScrollView scrollView)
    {
        public UIViewDragToReferesh DragToRefresh
        {
            get
            {
                UIViewDragToReferesh tips = scrollView.GetComponentInChildren<UIViewDragToReferesh>(true);
                if (tips == null)
                {
                    GameObject prefab = Resources.Load<GameObject>(GUIManager.UIViewPrefabRootPath + "UIViewDragToReferesh");
                    GameObject go = Object.Instantiate(prefab, scrollView.transform) as GameObject;
                    tips = go.GetComponent<UIViewDragToReferesh>();
                }
                return tips;
            }
        }
    }
}
