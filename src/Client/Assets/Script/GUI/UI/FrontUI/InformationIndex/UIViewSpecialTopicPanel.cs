/*
 * Holds sprite and texture references beside the scroll view and root, and forwards each of four
 * button clicks to the uictrl method of the same name, with no logic here.
 */
using UnityEngine;
using E;
public class UIViewSpecialTopicPanel : UIViewBase {
	public E.UICtrlSpecialTopicPanel uictrl;

	public UIScrollView scrollview;

	public Transform root;
	/// <summary>
	/// The sprite and texture fields come in four pairs that share a name prefix.
	/// </summary>
	public UISprite topicSprite;
	public UITexture topicImage;

	public UISprite vSprite;

	public UITexture vImage;
	public UISprite dataSprite;
	public UITexture dataImage;

	public UISprite gonggaoSprite;

	public UITexture gonggaoImage;

	public void ClickNowTopicButton()
	{
		uictrl.ClickNowTopicButton();
	}
	public void ClickTapeAnalysisButton()
	{
		uictrl.ClickTapeAnalysisButton();
	}
	public void ClickSimulationCombination()
	{
		uictrl.ClickSimulationCombination();
	}
	public void ClickLatestAnnouncement()
	{
		uictrl.ClickLatestAnnouncement();
	}
}
