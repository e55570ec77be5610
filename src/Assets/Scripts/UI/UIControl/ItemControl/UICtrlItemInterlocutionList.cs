/*
 * Shows one question-and-answer entry as a single line of text, "【user】content". It plays the
 * view's tween forward to show the entry and in reverse to hide it. Setting Data to null clears
 * the text.
 */
namespace E
{
	public class UICtrlItemInterlocutionList :  UICtrlViewItemBase<UIViewItemInterlocutionList>
	{
		private EInterlocutionInfo _data;

		public override bool Init (UnityEngine.Transform parent, UnityEngine.Vector3 pos)
		{
			if (!base.Init (parent, pos)) {
				return false;
			}

			_cachedView.uictrl = this;

			return true;
		}

		public EInterlocutionInfo Data
		{
			get { return _data; }
			set 
			{
				_data = value;
				UpdateItem();
			}
		}

		private void UpdateItem()
		{
			if (_data != null) {
				_cachedView.interlocution.text = string.Format("[1b1b1bff]【{0}】{1}", _data.username, _data.content);
				// Passes the formatted label and 26 to the base class's LimitHeight.
				LimitHeight(_cachedView.interlocution, 26);
			} else {
				_cachedView.interlocution.text = string.Empty;
			}
		}

		public void ShowItem()
		{
			_cachedView.tween.PlayForward();
		}

		public void HideItem()
		{
			_cachedView.tween.PlayReverse();
		}


	}
}
