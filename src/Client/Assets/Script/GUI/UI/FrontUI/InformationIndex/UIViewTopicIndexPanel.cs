/*
 * Topic index panel view that exposes its list and header references and forwards four clicks to
 * uictrl.
 */
using UnityEngine;
using E;
public class UIViewTopicIndexPanel : UIViewBase {

	public E.UICtrlTopicIndexPanel uictrl;

	public Transform ItemRoot;

	public UIScrollView ScrollView;

	public UITexture TopicTexture;

	public UILabel TopicLabel;

    /// <summary>
    /// The handler names differ from the uictrl methods they call: refresh goes to OnRefreshHandler
    /// and more goes to OnMoreHandler.
    /// </summary>
    public void OnRefreshClickHandler()
    {
        uictrl.OnRefreshHandler();
    }

	public void OnMoreDongtaiClickHandler()
	{
		uictrl.OnMoreHandler();
	}
	
	public void OnReturnClickHandler()
	{
		uictrl.OnReturnClickHandler();
	}

	public void OnMainTopicsClickHandler()
	{
		uictrl.OnMainTopicsClickHandler();
	}
}
