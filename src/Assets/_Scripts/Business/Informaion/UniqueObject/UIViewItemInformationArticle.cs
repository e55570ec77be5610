/*
 * Holds the text label, image texture and parent controller for one article block.
 */
using UnityEngine;
using E;

public class UIViewItemInformationArticle : UIItemBase
{
    public UILabel ContentLabel;
    public UITexture ContentTexture;

    public UICtrlItemInformationArticle uictrl;
}
