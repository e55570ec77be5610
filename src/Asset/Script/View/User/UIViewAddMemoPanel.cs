/*
 * Holds the memo editor's title and content inputs, labels and scroll containers for its
 * controller. It relays the return, select, add and cancel button callbacks to uictrl unchanged.
 */
using UnityEngine;

[UIClass("UI/User/AddMemoPanel")]
public class UIViewAddMemoPanel : UIViewBase
{
    public E.UICtrlAddMemoPanel uictrl;
    public UILabel topName;
    public Transform inputContent;
    public Transform myContent;
    public UIInput titleInput;
    public UIInput memoconcentInput;
    public UILabel memoconcentLabel;
    public Transform scrollview;
    public Transform bianjiscrollview;
    public UILabel contentLabel;
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }

    public void OnSelectClickHandler()
    {
        uictrl.OnSelectClickHandler();
    }
    /// <summary>
    /// Each relay calls uictrl directly, so that field must be set before any button fires.
    /// </summary>
    public void OnLoadAddClickHandler ()
    {
        uictrl.OnLoadAddClickHandler ();
    }
    public void OnCancelLoadClickHandler ()
    {
        uictrl.OnCancelLoadClickHandler ();
    }
}
