/*
 * Second login view. Besides the phone and password inputs, it keeps a texture and a sprite for
 * each of five tabs. Every handler forwards its click unchanged to the same-named method on
 * uictrl, which must be set before any click.
 */
using UnityEngine;

public class UIViewLogin2 : UIViewBase
{
    public E.UICtrlLogin2 uictrl;

    public UIInput PhoneInput;
    public UIInput PasswordInput;

    /// <summary>
    /// The five texture and sprite pairs are not read anywhere in this class; they are kept here
    /// for the controller to use.
    /// </summary>
    public UITexture hangqingNormal;
    public UISprite hangqingSprite;
    public UITexture selfNormal;
    public UISprite selfSprite;
    public UITexture zixunNormal;
    public UISprite zixunSprite;
    public UITexture normalMessageNormal;
    public UISprite messageSprite;
    public UITexture mineTexture;
    public UISprite mineSprite;

    public void OnSubmit()
    {
        uictrl.OnSubmit();
    }

    /// <summary>
    /// The first four handlers belong to the tabs; the mine tab's texture and sprite have no click
    /// handler in this view.
    /// </summary>
    public void OnSelfOptionClickHandler()
    {
        uictrl.OnSelfOptionClickHandler();
    }

    public void OnHangqingClickHandler()
    {
        uictrl.OnHangqingClickHandler();
    }

    public void OnZixunClickHandler()
    {
        uictrl.OnZixunClickHandler();
    }

    public void OnMessageClickHandler()
    {
        uictrl.OnMessageClickHandler();
    }

    public void OnRegisterClickHandler()
    {
        uictrl.OnRegisterClickHandler();
    }

    public void OnAboutUsClickHanlder()
    {
        uictrl.OnAboutUsClickHanlder();
    }

    public void OnSendCommentClickHandler()
    {
        uictrl.OnSendCommentClickHandler();
    }

    public void OnForgetPasswordHandler()
    {
        uictrl.OnForgetPasswordHandler();
    }

    public void OnAboutHBClickHandler()
    {
        uictrl.OnAboutHBClickHandler();
    }
}
