/*
 * Exposes the list and header references, and forwards the return click to uictrl, which must be
 * assigned beforehand.
 */
using UnityEngine;
using E;

public class UIViewTopicInformationPanel : UIViewBase {

	public E.UICtrlTopicInformationPanel uictrl;

	public Transform ItemRoot;

	public UIScrollView ScrollView;

	public UITexture TopicTexture;

	public UILabel TopicLabel;

	public void OnReturnHandler()
	{
		uictrl.OnReturnHandler();
	}
}
