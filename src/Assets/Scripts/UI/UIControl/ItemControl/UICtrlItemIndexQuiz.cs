/*
 * Shows one index-quiz row with its calculated and actual values, a name and a coin count. It
 * toggles between quiz and no-quiz widgets on bottompour. Both click handlers open the same quiz
 * page in a web view.
 */
namespace E
{
	public class UICtrlItemIndexQuiz : UICtrlViewItemBase<UIViewItemIndexQuiz>
	{
		private IndexQuizInfo _data;
		
		public IndexQuizInfo Data
		{
			set
			{
				_data = value;

				UpdateItem();
			}
		}

		public override bool Init(UnityEngine.Transform parent, UnityEngine.Vector3 pos)
		{
			if (!base.Init(parent, pos))
			{
				return false;
			}
			
			_cachedView.uictrl = this;
			return true;
		}

		public void UpdateItem()
		{
			if (_data != null)
			{
				// The placeholder "zanwu" is shown as "暂无"; any other value is shown unchanged.
				_cachedView.culate.text = _data.calculate == "zanwu" ? "暂无" : _data.calculate;
				_cachedView.actual.text = _data.actual.ToString();
				_cachedView.bName.text = _data.name;

				// NGUI colour tags colour the number and the unit text differently.
				_cachedView.hbNum.text = "[E03E3FFF]" + _data.hb + "[727272FF]红币";
				_cachedView.quiz.SetActive(!_data.bottompour);
				_cachedView.noQuiz.SetActive(_data.bottompour);
			}
		}

		public void OnClickQuiz()
		{
			if (_data != null) {
				// The URL is built as GameIP + "/quiz/b{id}d{dzpid}.html"; for example, id 12 and
				// dzpid 3 give ".../quiz/b12d3.html".
				UniWebViewManager.Instance.OpenUrl(AppManager.Instance.GameIP + "/quiz/b" + _data.id + "d" + _data.dzpid + ".html");
			}
		}

		public void OnClickNoQuiz()
		{
			if (_data != null)
			{
				UniWebViewManager.Instance.OpenUrl(AppManager.Instance.GameIP + "/quiz/b" + _data.id + "d" + _data.dzpid + ".html");
			}
		}
	}
}
