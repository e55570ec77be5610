/*
 * Holds the scene references of the attention/fans list for its controller; Clear and the return
 * click are passed straight to uictrl.
 */
using UnityEngine;

public class UIViewUserAttentionList : UIViewBase
{
    public E.UICtrlUserAttentionList uictrl;

    public UIScrollView ScrollView;
    public Transform ItemRoot;
    public UILabel TitleLabel;
    public UILabel AttentionNumLabel;

    public void Clear()
    {
        uictrl.Clear();
    }

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnEvent();
    }
}
