/*
 * The more button forwards its id and moveTag to the controller, then reports the click through
 * two statistics calls that use the same id.
 */
using UnityEngine;
using E;
public class UIViewMoreGonggaoTitle : UIItemBase {
	public UICtrlItemMoreGonggaoTitle uictrl;
    public int id;
	public int moveTag;
	public void OnMoreClickHandler()
	{
        uictrl.OnMoreClickHandler(id, moveTag);
        StatisticsManager.Instance.SendStatiticsData(32, this.id, 0);
        StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.ZXNewNotice, this.id, -1, -1, string.Empty, null);
	}
}
