/*
 * A list item showing one address for uictrl, with name, phone, address, default marker and editor
 * widgets. It relays the item, set-default, edit and delete clicks to uictrl and keeps no state of
 * its own.
 */
using UnityEngine;
[UIClass("Data/UI/User/ItemAddressList.prefab", 1008, true, 10)]
public class UIViewItemAddressList : UIItemBase
{
    public E.UICtrlItemAddressList uictrl;
    public UISprite bg;
    public UILabel userName;
    public UILabel userPhone;
    public UILabel address;
    public UISprite defaultSprite;
    public UILabel defaultLabel;
    public UIButton defaultButton;
    public Transform editorTrans;
    public UISprite line;
    public void OnClickItemHandler()
    {
        uictrl.OnClickItemHandler();
    }
    public void OnClickSetDefaultHandler()
    {
        uictrl.OnClickSetDefaultHandler();
    }
    public void OnClickEditorHandler()
    {
        uictrl.OnClickEditorHandler();
    }
    public void OnClickDeleteHandler()
    {
        uictrl.OnClickDeleteHandler();
    }
}
