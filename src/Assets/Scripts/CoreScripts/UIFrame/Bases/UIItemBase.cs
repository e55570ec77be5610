/*
 * Base component for list items. Awake removes any UIPanel on the item and then runs the OnAwake
 * hook. UpdateData calls BeforeUpdateData and then OnUpdateData. HandleMessage forwards a type and
 * value to the DispatchEvent subscribers, which are cleared on destroy.
 */
using System;
using E;
using UnityEngine;

public class UIItemBase : MonoBehaviour {
    private Transform _cachedTransform;

    public event DispatchEvent DispatchEvent;

    public int Id {
        get;
        set;
    }

    public int Index {
        get;
        set;
    }

    public UICtrlBase UICtrl {
        get;
        set;
    }

    public Transform CachedTransform {
        get {
            // Lazily fills the cache in case the property is read before Awake has run.
            if (_cachedTransform == null) {
                _cachedTransform = transform;
            }
            return _cachedTransform;
        }
    }

    protected void Awake() {
        _cachedTransform = transform;
        var t = GetComponent<UIPanel>();
        if (t != null) {
            Destroy(t);
        }
        OnAwake();
    }

    /// <summary>
    /// Adds startDepth to the depth of every child widget, including inactive ones. A widget at
    /// depth 2 with startDepth 100 becomes 102. Calling this twice shifts the depths twice.
    /// </summary>
    public void AddDepth(int startDepth) {
        var ws = GetComponentsInChildren<UIWidget>(true);
        for (int i = 0, toI = ws.Length; i < toI; i++) {
            ws[i].depth += startDepth;
        }
    }

    public void UpdateData(object data) {
        BeforeUpdateData();
        OnUpdateData(data);
    }

    protected virtual void BeforeUpdateData() {
    }

    protected virtual void OnUpdateData(object data) {
    }

    public virtual void BeforeDestroy() {
    }

    protected virtual void OnAwake() {
    }

    private void OnDestroy() {
        // Drops all subscribers so the destroyed item keeps no listeners alive.
        DispatchEvent = null;
    }

    protected void HandleMessage(byte type, object value) {
        if (DispatchEvent != null) {
            DispatchEvent(type, value);
        }
    }
}
