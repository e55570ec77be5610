/*
 * Holds one bar list item's name, image and guanzhu objects, and forwards its clicks to uictrl.
 */
using UnityEngine;

public class UIViewItemBarPosts : UIItemBase {

    public E.UICtrlItemBarPosts uictrl;

    public UILabel NameLabel;

    public UITexture ImageTexture;

    public GameObject GuanzhuGo;

    public GameObject NoGuanzhuGo;

    public void OnClickHandler()
    {
        uictrl.OnClickHandler();
    }

    public void OnGuanzhuClickHandler()
    {
        uictrl.OnGuanzhuClickHandler();
    }

    public void OnNoGuanzhuClickHandler()
    {
        uictrl.OnNoGuanzhuClickHandler();
    }
}
