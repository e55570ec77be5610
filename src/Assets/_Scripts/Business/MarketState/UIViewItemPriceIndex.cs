/*
 * Holds the price tile's labels and background; the click message is forwarded to the controller.
 */
using E;
using UnityEngine;

public class UIViewItemPriceIndex : UIItemBase
{
    public UILabel nameLabel;
    public UILabel number;
    public UILabel percent;
    public UISprite BgSprite;

    public UICtrlItemPriceIndex uictrl;

    /// <summary>
    /// Called by message when the tile's collider is clicked; uictrl is set in the controller's
    /// Init.
    /// </summary>
    private void OnClick()
    {
        uictrl.OnClickPriceIndex();
    }
}
