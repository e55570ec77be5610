/*
 * Shows one large single trade as price, quantity, buy/sell side, total and time of day. It falls
 * back to "--" placeholders when Data is null.
 */
namespace E
{
	public class UICtrlItemLargeSingleList : UICtrlViewItemBase<UIViewItemLargeSingleList>
	{
		private ELargeSingle _data;
		public ELargeSingle Data
		{
			get
			{
				return _data;
			}
			set
			{
				_data = value;
				UpdateItem ();
			}
		}
		
		public void UpdateItem()
		{
			if(_data != null)
			{
				_cachedView.priceLabel.text = _data.price.ToString();
				// A positive count is labelled "卖盘" in green. Zero or a negative count is labelled
				// "买盘" in red and shown negated, so -300 displays as 300.
				if (_data.count > 0)
				{
					_cachedView.countLabel.text = _data.count.ToString();
					_cachedView.countLabel.color = UIConstDefine.GreenColor;

					_cachedView.property.text = "卖盘";
					_cachedView.property.color = UIConstDefine.GreenColor;
				}
				else {
					_cachedView.countLabel.text = (-_data.count).ToString();
					_cachedView.countLabel.color = UIConstDefine.RedColor;

					_cachedView.property.text = "买盘";
					_cachedView.property.color = UIConstDefine.RedColor;
				}
				
				// The price is red only when it is strictly above MarketData.Yprice; an equal or
				// lower price is green.
				if (_data.price > AppManager.Instance.MarketData.Yprice)
				{
					_cachedView.priceLabel.color = UIConstDefine.RedColor;
				}
				else 
				{
					_cachedView.priceLabel.color = UIConstDefine.GreenColor;
				}
				_cachedView.totalPriceLabel.text = CommonTools.ProfitGetYi(_data.total);
				_cachedView.timeLabel.text = CommonTools.getDateTime(_data.time).TimeOfDay.ToString();
			}
			else
			{
				// The null branch leaves property showing its previous text.
				_cachedView.countLabel.text = "--";
				_cachedView.priceLabel.text = "--";
				_cachedView.totalPriceLabel.text = "--";
				_cachedView.timeLabel.text = "--";
			}
		}
	}
}
