/*
 * Holds the bar posts info panel's scene references: scroll view, item root, bar texture, labels,
 * and the guanzhu and yiguanzhu objects. Its click handlers forward to uictrl, which must be
 * assigned before any click arrives.
 */
using UnityEngine;

public class UIViewBarPostsInfoPanel : UIViewBase
{
    public E.UICtrlBarPostsInfoPanel uictrl;

    public UIScrollView ScrollView;

    public Transform ItemRoot;

    public UITexture barTexture;

    public UILabel barName;

    public UILabel barTopName;

    public UILabel infoLabel;

    public GameObject guanzhu;

    public GameObject yiguanzhu;

    public void OnClickReturnHandler()
    {
        this.uictrl.OnClickReturnHandler();
    }

    public void OnClickPublish()
    {
        this.uictrl.OnClickPublish();
    }

    public void OnClickGuanzhu()
    {
        this.uictrl.OnClickGuanzhu();
    }

    public void OnClickYiGuanzhu()
    {
        this.uictrl.OnClickYiGuanzhu();
    }
    
}
