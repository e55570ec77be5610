/*
 * Holds the name, phone, zip code and address inputs, plus an address label and scroll view, for
 * uictrl. It relays the return and confirm clicks.
 */
using UnityEngine;
[UIClass("UI/User/EditorAddressPanel")]
public class UIViewEditorAddressPanel : UIViewBase
{
    public E.UICtrlEditorAddressPanel uictrl;
    public UIInput userNameInput;
    public UIInput telephoneInput;
    public UIInput zipcodeInput;
    public UIScrollView scrollview;
    public UIInput addressInput;
    public UILabel addressLabel;
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }

    public void OnClickSureHandler()
    {
        uictrl.OnClickSureHandler();
    }
}
