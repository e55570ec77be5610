/*
 * Gives uictrl the item root and scroll view plus the refresh, NOMemoSprite, jiazaiSprite and
 * jiazaiLabel transforms. It relays the return and add-memo clicks.
 */
using UnityEngine;
[UIClass("UI/User/GetMyMemoPanel")]
public class UIViewGetMyMemoPanel : UIViewBase
{
    public E.UICtrlGetMyMemoPanel uictrl;
    public Transform ItemRoot;
    public UIScrollView ScrollView;
    public Transform refresh;
    public Transform NOMemoSprite;
    public Transform jiazaiSprite;
    public Transform jiazaiLabel;
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
    public void OnAddMemoClickHandler()
    {
        uictrl.OnAddMemoClickHandler();
    }
}
