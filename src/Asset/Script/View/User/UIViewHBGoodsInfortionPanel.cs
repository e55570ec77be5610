/*
 * Holds labels for the goods name and count and for the recipient's name, phone, zip code and
 * address, inside a scroll view, for uictrl. It relays the confirm and return clicks and exposes
 * surebutton for the controller.
 */
using UnityEngine;
[UIClass("UI/User/HBGoodsInfortionPanel")]
public class UIViewHBGoodsInfortionPanel : UIViewBase
{
    public E.UICtrlHBGoodsInfortionPanel uictrl;
    public UISprite bg;
    public UISprite ground;
    public UIScrollView scrollview;
    public UILabel goodsName;
    public UILabel num;
    public UILabel userName;
    public UILabel telephone;
    public UILabel zipcode;
    public UILabel address;
    public UIButton surebutton;
    public void OnClickSureHandler()
    {
        uictrl.OnClickSureHandler();
    }
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
}
