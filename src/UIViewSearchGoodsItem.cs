/*
 * A list item with price and name labels and a background sprite; clicking it calls the
 * controller's OnButtonClickHandler.
 */
using UnityEngine;

public class UIViewSearchGoodsItem : UIItemBase {
	
    public UILabel TitleLabel;
    public UILabel DealpriceLabel;
	public UILabel UpDownLabel;
	public UILabel CurPriceLabel;
	public UISprite BgSprite;
	public UILabel DzpNameLabel;
	public UILabel TopdownLabel;
	
	 public E.UICtrlSearchGoodsItem uictrl;
	
	private void OnClick () {
        uictrl.OnButtonClickHandler();	
	}

	/// <summary>
	/// This method has an empty body; the item click goes through OnClick instead.
	/// </summary>
	public void OnItemClickHandler()
	{
	}	
}
