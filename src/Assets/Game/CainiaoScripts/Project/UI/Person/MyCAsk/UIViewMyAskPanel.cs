/*
 * Panel view whose scroll view, item root and three labels E.UICtrlMyAskPanel fills. Its two
 * handlers forward to the controller without checks.
 */
using UnityEngine;

public class UIViewMyAskPanel : UIViewBase
{
    public E.UICtrlMyAskPanel uictrl;

    public UIScrollView ScrollView;
    public Transform ItemRoot;
    public UILabel topname;
    public UILabel QuesTips;
    public UILabel AnswerTips;

    public void OnClickInterlocutionHandler()
    {
        uictrl.OnClickInterlocutionHandler();
    }

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
