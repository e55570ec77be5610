// Stand-in for NGUI's UICenterOnChild: finds the child nearest to the center of the scroll view's panel and springs the panel to center it,
// on start, when enabled and when a drag of the scroll view above it is released.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;

    [System.NonSerialized] GameObject mCenteredObject;
    [System.NonSerialized] UIScrollView mScrollView;

    public GameObject centeredObject { get { return mCenteredObject; } }

    void Start()
    {
        Recenter();
    }

    void OnEnable()
    {
        Recenter();
    }

    void OnDragFinished()
    {
        if (enabled) Recenter();
    }

    public void Recenter()
    {
        // With no UIScrollView above, this stub still centres within the parent panel; NGUI's
        // UICenterOnChild logs a warning and disables itself.
        if (mScrollView == null)
        {
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (mScrollView != null) mScrollView.onDragFinished += OnDragFinished;
        }
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null) return;
        Transform panelTrans = panel.cachedTransform;
        Vector4 clip = panel.finalClipRegion;
        Vector3 center = new Vector3(clip.x, clip.y, 0f);

        Transform closest = null;
        float min = float.MaxValue;
        Vector3 closestPos = Vector3.zero;
        Transform t = transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeInHierarchy) continue;
            Vector3 p = panelTrans.InverseTransformPoint(child.position);
            float d = (p - center).sqrMagnitude;
            if (d < min)
            {
                min = d;
                closest = child;
                closestPos = p;
            }
        }
        if (closest == null) return;
        mCenteredObject = closest.gameObject;

        UIScrollView sv = panel.GetComponent<UIScrollView>();
        Vector3 offset = closestPos - center;
        if (sv != null)
        {
            if (!sv.canMoveHorizontally) offset.x = 0f;
            if (!sv.canMoveVertically) offset.y = 0f;
        }
        offset.z = 0f;
        if (offset.sqrMagnitude > 0.01f)
        {
            // NGUI's UICenterOnChild also runs onCenter and onFinished callbacks, which this stub
            // lacks.
            SpringPanel.Begin(panel.gameObject, panelTrans.localPosition - Scaled(offset, panelTrans.localScale), springStrength);
        }
    }

    static Vector3 Scaled(Vector3 v, Vector3 s)
    {
        return new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
    }
}
