/*
 * Acts as a tab button shared by the new-goods purchase panel and the deposit panel. IsSelect
 * shows the underline and colours the title red when selected and grey when not. A click reports
 * this button's tag to whichever panel controller is assigned.
 */
using UnityEngine;

namespace E
{
	public class UICtrlItemNewGoodsListButton : MonoBehaviour
	{
		public UICtrlBuyNewGoodsPanel uictrl;
		public UICtrlDepositPanel depositUiCtrl;
		public UILabel TitleLabel;
		public GameObject LineSprite;
		
		public ENewGoodsPanel Tag;
		public EDepositPanel DepositTag;
		
		private bool _isSelected;
		public bool IsSelect
		{
			set
			{
				_isSelected = value;
				LineSprite.SetActive(_isSelected);
				if (_isSelected)
				{
					TitleLabel.color = UIConstDefine.RedLabelColor;
				}
				else
				{
					TitleLabel.color = UIConstDefine.GreyLabelColor;
				}
			}
		}
		
		void OnClick()
		{
			// When both controllers are assigned, only uictrl receives the click, using Tag;
			// otherwise depositUiCtrl receives DepositTag.
			if (uictrl != null) {
				uictrl.OnMainTagClick (Tag);
			}else if(depositUiCtrl != null)
			{
				depositUiCtrl.OnMainTagClick(DepositTag);
			}
		}
	}
}
