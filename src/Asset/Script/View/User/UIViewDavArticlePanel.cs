/*
 * Exposes a content input, background sprite and box collider to uictrl, and forwards the return,
 * submit and text-changed events to it.
 */
using UnityEngine;

[UIClass("UI/User/DavArticlePanel")]
public class UIViewDavArticlePanel : UIViewBase
{
    public BoxCollider BoxCollider;
    public UISprite BgSprite;
    public E.UICtrlDavArticlePanel uictrl;
    public UIInput ContentInput;
    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }

    public void OnSubmitClickHandler()
    {
        uictrl.OnSubmitClickHandler();
    }

    public void OnTextChanged()
    {
        uictrl.OnTextChanged();
    }
}
