// Stand-in for NGUI's UIRoot (as modified by the project: UIRootCamera and the real UI screen size):
// works out the virtual UI height from the scaling settings and scales its transform to it.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        Flexible,
        Constrained,
        ConstrainedOnMobiles,
    }

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
    public bool fitWidth = false;
    public bool fitHeight = true;

    [SerializeField] Camera mCamera;

    /// <summary>The camera drawing this root (the camera among its children unless one was set).</summary>
    public Camera UIRootCamera
    {
        get
        {
            if (mCamera == null) mCamera = GetComponentInChildren<Camera>();
            return mCamera;
        }
        set { mCamera = value; }
    }

    /// <summary>Height of the screen in UI units.</summary>
    public int activeHeight
    {
        get
        {
            float sw = Screen.width;
            float sh = Screen.height;
            if (scalingStyle == Scaling.Flexible || sw <= 0f || sh <= 0f)
            {
                return Mathf.Clamp(Mathf.RoundToInt(sh), minimumHeight, maximumHeight);
            }
            // The app runs on phones, so ConstrainedOnMobiles behaves as Constrained.
            float aspect = sw / sh;
            float initialAspect = (float)manualWidth / manualHeight;
            if (fitWidth && fitHeight)
            {
                return aspect < initialAspect ? Mathf.RoundToInt(manualWidth / aspect) : manualHeight;
            }
            if (fitWidth) return Mathf.RoundToInt(manualWidth / aspect);
            return manualHeight;
        }
    }

    public int GetRealUIScrenHeight()
    {
        return activeHeight;
    }

    public int GetRealUIScreenWidth()
    {
        float sh = Screen.height;
        if (sh <= 0f) return manualWidth;
        return Mathf.RoundToInt(Screen.width * activeHeight / sh);
    }

    void Start()
    {
        UpdateScale();
    }

    void Update()
    {
        UpdateScale();
    }

    void UpdateScale()
    {
        float size = 2f / activeHeight;
        Vector3 ls = transform.localScale;
        if (ls.x != size || ls.y != size || ls.z != size) transform.localScale = new Vector3(size, size, size);
    }
}
