/*
 * Panel view that holds a scroll view, item root, two buttons and an extra transform and label for
 * E.UICtrlLikeDongtaiPanel. Its two button handlers forward straight to the controller.
 */
using UnityEngine;

public class UIViewLikeDongtaiPanel : UIViewBase
{
    public E.UICtrlLikeDongtaiPanel uictrl;

    public UIScrollView ScrollView;
    public Transform ItemRoot;

    public UIButton attbn;
    public UIButton selfbn;
    public UISprite line;

    public Transform UnGuanzhuTrans;
    public UILabel UnGuanzhuLabel;

    public void OnClickAttention()
    {
        uictrl.OnClickAttention();
    }

    public void OnClickSelfButton()
    {
        uictrl.OnClickSelfButton();
    }
}
