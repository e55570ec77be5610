// Stand-in for NGUI's UIDragScrollView: ties an item to the scroll view that its drags scroll (found in its parents unless set).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }
}
