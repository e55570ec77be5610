// Stand-in for NGUI's UICamera: the event camera of the UI (the project made mHover public). Its settings and the last hit are kept as set.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static List<UICamera> list = new List<UICamera>();

    public static RaycastHit lastHit;
    public static GameObject mHover;

    public bool allowMultiTouch = true;
    public float tooltipDelay = 1f;

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    /// <summary>The camera of the first enabled UICamera.</summary>
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera cam in list)
            {
                if (cam != null && cam.enabled) return cam.cachedCamera;
            }
            return null;
        }
    }

    void OnEnable()
    {
        if (!list.Contains(this)) list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}
