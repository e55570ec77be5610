/*
 * Panel view for E.UICtrlMyCoinPanel. It holds a scroll list with its item root, a count label,
 * two sprites and an image area, plus six click handlers that each forward to the controller
 * method of the same name.
 */
using UnityEngine;

public class UIViewMyCoinPanel : UIViewBase
{
    public E.UICtrlMyCoinPanel uictrl;

    public UIScrollView ScrollView;
    public Transform ItemRoot;
    public UILabel myCoinNum;
    /// <summary>
    /// This view only references the sign and unSign sprites and never toggles them.
    /// </summary>
    public UISprite sign;
    public UISprite unSign;

    public Transform GuanggaoTrans;
    public UITexture Image;

    public void OnClickGuangGaoHandler()
    {
        uictrl.OnClickGuangGaoHandler();
    }

    public void OnClickSigninHandler()
    {
        uictrl.OnClickSigninHandler();
    }

    public void OnClickDetailHandler()
    {
        uictrl.OnClickDetailHandler();
    }

    public void OnClickActivityHandler()
    {
        uictrl.OnClickActivityHandler();
    }

    public void OnClickExchangeHistoryHandler()
    {
        uictrl.OnClickExchangeHistoryHandler();
    }

    public void OnClickRuleHandler()
    {
        uictrl.OnClickRuleHandler();
    }

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
