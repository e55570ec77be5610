/*
 * Holds the goods image, title, two price labels, count, button and detail widgets for uictrl. It
 * relays the return, add, remove and confirm clicks, with each handler doing nothing but the
 * forward.
 */
using UnityEngine;
[UIClass("UI/User/HBGoodsDetailsPanel")]
public class UIViewHBGoodsDetailsPanel : UIViewBase
{
    public E.UICtrlHBGoodsDetailsPanel uictrl;
    public UITexture image;
    public UILabel title;
    public UILabel price1;
    public UILabel price2;
    public UILabel num;
    public UIButton button;
    public UISprite changSprite;
    public UILabel changLabel;
    public UISprite detailsBg;
    public UILabel detailsLabel;
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
    public void OnClickAddHandler()
    {
        uictrl.OnClickAddHandler();
    }
    public void OnClickRemoveHandler()
    {
        uictrl.OnClickRemoveHandler();
    }
    public void OnClickSureHandler()
    {
        uictrl.OnClickSureHandler();
    }
}
