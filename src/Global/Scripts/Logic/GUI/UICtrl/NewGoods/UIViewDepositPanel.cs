/*
 * Holds the deposit panel's scene references (three list buttons, three content objects and three
 * labels) for its controller, and passes the return click straight to uictrl.
 */
using UnityEngine;

public class UIViewDepositPanel : UIViewBase
{
    public E.UICtrlDepositPanel uictrl;
    public E.UICtrlItemNewGoodsListButton ReadyAppointmentButton;
    public E.UICtrlItemNewGoodsListButton IngAppointmentButton;
    public E.UICtrlItemNewGoodsListButton IngDepositButton;
    public GameObject ReadyInformationGo;
    public GameObject IngAppointment;
    public GameObject IngDeposit;
    public UILabel ReadyOnlyBtn;
    public UILabel IngBtn;
    public UILabel DoneBtn;

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
