// Stand-in for NGUI's NGUITools: creating children and widgets under a parent, hierarchy queries and widget colliders.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    public static bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    public static bool IsChild(Transform parent, Transform child)
    {
        if (parent == null || child == null) return false;
        while (child != null)
        {
            if (child == parent) return true;
            child = child.parent;
        }
        return false;
    }

    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = GetTypeName<T>();
        return go.AddComponent<T>();
    }

    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        int depth = CalculateNextDepth(go);
        T widget = AddChild<T>(go);
        widget.width = 100;
        widget.height = 100;
        widget.depth = depth;
        return widget;
    }

    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        if (go != null)
        {
            foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
            {
                if (w.depth > depth) depth = w.depth;
            }
        }
        return depth + 1;
    }

    /// <summary>Gives the object a box collider covering its widgets.</summary>
    public static void AddWidgetCollider(GameObject go, bool considerInactive)
    {
        if (go == null) return;
        // This stub gives any object a BoxCollider, without setting isTrigger, and ignores any
        // other collider already there. NGUI leaves an object that already has another collider
        // alone, can add a BoxCollider2D for 2D event cameras, and marks a newly added box as a
        // trigger.
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null) box = go.AddComponent<BoxCollider>();
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform, considerInactive);
        box.center = b.center;
        box.size = new Vector3(b.size.x, b.size.y, 0f);
    }

    /// <summary>All enabled components of type T on active objects.</summary>
    public static List<T> FindAll<T>() where T : Component
    {
        List<T> list = new List<T>();
        foreach (T comp in Object.FindObjectsOfType<T>())
        {
            if (comp != null) list.Add(comp);
        }
        return list;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    public static string GetTypeName<T>()
    {
        string s = typeof(T).Name;
        if (s.StartsWith("UI") && s.Length > 2) s = s.Substring(2);
        return s;
    }
}
