/*
 * While marked shown, watches for a left mouse press. If the object under the NGUI pointer lies
 * outside this transform and outside the optional Friend, it clears the flag and sends
 * FunctionName to Target.
 */
using UnityEngine;

public class UILostFocusMessage : MonoBehaviour
{
    Transform _cachedTransform;

    [SerializeField]
    bool _isShow;

    public bool IsShow
    {
        set { this._isShow = value; }
    }

    public GameObject Target;

    public Transform Friend;

    public string FunctionName = "OnLostFocus";

    void Awake()
    {
        this._cachedTransform = transform;
        if (Target == null)
        {
            Target = gameObject;
        }
    }

    void Update()
    {
        if (!this._isShow)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            Transform trans = UICamera.mHover == null ? null : UICamera.mHover.transform;
            if (!NGUITools.IsChild(this._cachedTransform, trans))
            {
                if (this.Friend == null || !NGUITools.IsChild(this.Friend, trans))
                {
                    // Clearing the flag makes the message fire once; IsShow must be set true again
                    // to re-arm it.
                    this._isShow = false;
                    Target.SendMessage(FunctionName, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
