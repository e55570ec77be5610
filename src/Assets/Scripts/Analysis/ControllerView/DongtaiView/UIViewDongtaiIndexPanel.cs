/*
 * Index panel view with a scroll list, item root, an extra item transform, sign markers and two
 * buttons for E.UICtrlDongtaiIndexPanel to drive. Its seven parameterless handlers each forward to
 * the controller method of the same name.
 */
using UnityEngine;

public class UIViewDongtaiIndexPanel : UIViewBase
{
    public E.UICtrlDongtaiIndexPanel uictrl;
    public UIScrollView ScrollView;
    public Transform ItemRoot;
    public Transform DzpItem;
    public UISprite titleBg;
    public Transform TopSign;
    public UISprite GuanzhuSign;
    public UIButton PublishButton;
    public UIButton submitQuestion;

    public void OnNewDongtaiClickHandler()
    {
        uictrl.OnNewDongtaiClickHandler();
    }

    public void OnGuanzhuDongtaiClickHandler()
    {
        uictrl.OnGuanzhuDongtaiClickHandler();
    }

    public void OnInterlocutionClickHandler()
    {
        uictrl.OnInterlocutionClickHandler();
    }

    public void OnHotClickHandler()
    {
        uictrl.OnHotClickHandler();
    }

    /// <summary>
    /// OnCancelTitleRoot forwards like the rest, and this view holds no title state.
    /// </summary>
    public void OnCancelTitleRoot()
    {
        uictrl.OnCancelTitleRoot();
    }

    public void OnClickOpenAnswer()
    {
        uictrl.OnClickOpenAnswer();
    }

    public void OnWriteDongtaiClickHandler()
    {
        uictrl.OnWriteDongtaiClickHandler();
    }
}
