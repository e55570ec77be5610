/*
 * Holds the hot bar posts panel's scroll view and item root for uictrl.
 */
using UnityEngine;

public class UIViewHotBarPostsPanel : UIViewBase {

    public E.UICtrlHotBarPostsPanel uictrl;

    public UIScrollView ScrollView;

    public Transform ItemRoot;

}
