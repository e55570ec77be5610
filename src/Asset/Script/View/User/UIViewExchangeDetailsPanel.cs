/*
 * Shows one exchange record through widgets its controller fills: goods image, name, price, count,
 * time, and the recipient's name, phone, zip code and address. It relays two separate return
 * clicks, to index and ordinary, to uictrl.
 */
using UnityEngine;
[UIClass("UI/User/ExchangeDetailsPanel")]
public class UIViewExchangeDetailsPanel : UIViewBase
{
    public E.UICtrlExchangeDetailsPanel uictrl;
    public UISprite bg;
    public UISprite ground;
    public UIScrollView scrollview;
    public UITexture image;
    public UILabel goodsName;
    public UILabel price;
    public UILabel num;
    public UILabel exchangeTime;
    public UILabel userName;
    public UILabel telephone;
    public UILabel zipcode;
    public UILabel address;
    public void OnClickReturnIndexHandler()
    {
        uictrl.OnClickReturnIndexHandler();
    }
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }
    public void OnClickDetailsHandler()
    {
    }
}
