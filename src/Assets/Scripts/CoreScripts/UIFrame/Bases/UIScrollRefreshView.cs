/*
 * Holds a serialized UIScrollView reference for other code to read.
 */
using UnityEngine;

public class UIScrollRefreshView : MonoBehaviour {
    public UIScrollView UIScroll;
}
