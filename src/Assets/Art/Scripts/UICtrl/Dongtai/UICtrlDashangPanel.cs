/*
 * View for the tipping panel: it holds the NGUI widgets for the poster's header, the message
 * input, the amount choices, the balance, the tips popup and the tip button. It does no logic of
 * its own, and each click handler calls the same-named method on the controller in uictrl. The
 * three select handlers stand for the 1, 2 and 5 choices, each paired with a select sprite and a
 * coin sprite. The controller sets which choice is marked.
 */
using UnityEngine;

public class UIViewDaShangPanel:UIViewBase
{
    public E.UICtrlDaShangPanel uictrl;

    public UISprite userSprite;
    public UITexture userImage;
    public UILabel userName;
    public UILabel timeInfo;
    public UILabel Title;

    public UIScrollView scrollview;
    public UIInput contentInput;
    public UILabel contentLabel;

    public Transform ContentTrans;

    public Transform SelectTrans;
    public Transform SureTrans;
    public UILabel myMoney;
    public UISprite select1;
    public UISprite coin1;
    public UISprite select2;
    public UISprite coin2;
    public UISprite select5;
    public UISprite coin5;


    public Transform TipsTrans;
    public UILabel tipsLabel;

    public UIButton dashangButton;

    public void OnClickSelece1()
    {
        uictrl.OnClickSelece1();
    }
    public void OnClickSelece2()
    {
        uictrl.OnClickSelece2();
    }
    public void OnClickSelece5()
    {
        uictrl.OnClickSelece5();
    }
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
    public void OnClickCloseTipsHandler()
    {
        uictrl.OnClickCloseTipsHandler();
    }
    public void SendDashangContent()
    {
        uictrl.SendDashangContent();
    }
}
