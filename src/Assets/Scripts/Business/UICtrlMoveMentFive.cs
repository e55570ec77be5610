/*
 * Drives a tap tooltip over a five-column money-flow chart, reading the shared MoneyMovefiveList
 * from the market data. A press converts the first touch to TouchRoot local space and picks a
 * column by its x band, 120 units wide. The column then shows a vertical line and a tip box at
 * fixed positions, filled with that entry's time, inflow, outflow and total. The bands run right
 * to left, so x 480–600 shows entry 0 and x 0–120 shows entry 4. HideTips clears the line, the tip
 * and the hidetips object; Start calls it once after caching the UI camera.
 */
using UnityEngine;
using System.Collections.Generic;
using E;

public class UICtrlMoveMentFive : MonoBehaviour
{
    public Transform line;
    public GameObject tips;
    public UILabel time;
    public UILabel infllow;
    public UILabel outfllow;
    public UILabel all;
    /// <summary>
    /// UI root camera used to turn the touch's screen position into world space; set in Start, so
    /// presses before Start would find it null.
    /// </summary>
    private Camera _cachedCamera;
    public Transform TouchRoot;

    public GameObject hidetips;

    void Start()
    {
        _cachedCamera = GUIManager.Instance.CachedUIRoot.UIRootCamera;
        HideTips();
    }

    /// <summary>
    /// Only the press-down edge acts; releasing leaves the tip visible until HideTips is called.
    /// </summary>
    public void OnPress(bool pressed)
    {
        if (pressed)
        {
            UpdateLinePos();
        }
    }

	// Update is called once per frame
	void Update () {
        
	}

    //找到按下位置在坐标系上下哪个点
    void UpdateLinePos()
    {
        // Entry k is drawn in the k-th column from the right, which matches how the bar chart
        // places entry i in slot 4 - i.
        List<MoneyMoveFiveInfo> pointList = AppManager.Instance.MarketData.MoneyMovefiveList;

        if (pointList != null && pointList.Count > 0)
        {
            // Only touch input is read; with no active touch (for example a mouse click in the
            // editor) nothing updates.
            if (Input.touchCount == 0) return;
            var worldPos = _cachedCamera.ScreenToWorldPoint(Input.touches[0].position);
            // Bands are tested in TouchRoot's local units, so the thresholds depend on that
            // transform's layout. Example: local x = 500 falls in 480–600 and shows entry 0, while
            // x = 130 falls in 120–240 and shows entry 3.
            var localpos = TouchRoot.InverseTransformPoint(worldPos);
            // The line and tip offsets in each branch are fixed per column. The tip box sits left
            // or right of the line so that it stays inside the chart.
            if (localpos.x >= 480 && localpos.x < 600)
            {
                if (pointList.Count > 0)
                {
                    hidetips.SetActive(true);
                    line.gameObject.SetActive(true);
                    tips.SetActive(true);
                    line.localPosition = new Vector3(245, -260, 0);
                    tips.transform.localPosition = new Vector3(106, -244, 0);
                    time.text = pointList[0].time;
                    infllow.text = "资金流入：" + CommonTools.ProfitGetYi(pointList[0].Infllow);
                    outfllow.text =  "资金流出：" + CommonTools.ProfitGetYi(pointList[0].Outfllow);
                    all.text =  "总资金额：" + CommonTools.ProfitGetYi(pointList[0].AllMoney);
                    
                }

            }
            else if (localpos.x >= 360 && localpos.x < 480)
            {
                // Each band checks that its entry exists. Tapping a column with no data leaves
                // whatever tip was shown before.
                if (pointList.Count > 1)
                {
                    hidetips.SetActive(true);
                    line.gameObject.SetActive(true);
                    tips.SetActive(true);
                    line.localPosition = new Vector3(122, -260, 0);
                    tips.transform.localPosition = new Vector3(-18, -244, 0);
                    time.text = pointList[1].time;
                    infllow.text = "资金流入：" + CommonTools.ProfitGetYi(pointList[1].Infllow);
                    outfllow.text = "资金流出：" + CommonTools.ProfitGetYi(pointList[1].Outfllow);
                    all.text = "总资金额：" + CommonTools.ProfitGetYi(pointList[1].AllMoney);
                }
            }
            else if (localpos.x >= 240 && localpos.x < 360)
            {
                if (pointList.Count > 2)
                {
                    hidetips.SetActive(true);
                    line.gameObject.SetActive(true);
                    tips.SetActive(true);
                    line.localPosition = new Vector3(-2, -260, 0);
                    tips.transform.localPosition = new Vector3(140, -244, 0);
                    time.text = pointList[2].time;
                    infllow.text = "资金流入：" + CommonTools.ProfitGetYi(pointList[2].Infllow);
                    outfllow.text = "资金流出：" + CommonTools.ProfitGetYi(pointList[2].Outfllow);
                    all.text = "总资金额：" + CommonTools.ProfitGetYi(pointList[2].AllMoney);
                }
            }
            else if (localpos.x >= 120 && localpos.x < 240)
            {
                if (pointList.Count > 3)
                {
                    hidetips.SetActive(true);
                    line.gameObject.SetActive(true);
                    tips.SetActive(true);
                    line.localPosition = new Vector3(-127, -260, 0);
                    tips.transform.localPosition = new Vector3(18, -244, 0);
                    time.text = pointList[3].time;
                    infllow.text = "资金流入：" + CommonTools.ProfitGetYi(pointList[3].Infllow);
                    outfllow.text = "资金流出：" + CommonTools.ProfitGetYi(pointList[3].Outfllow);
                    all.text = "总资金额：" + CommonTools.ProfitGetYi(pointList[3].AllMoney);
                }
            }
            else if (localpos.x >= 0 && localpos.x < 120)
            {
                if (pointList.Count > 4)
                {
                    hidetips.SetActive(true);
                    line.gameObject.SetActive(true);
                    tips.SetActive(true);
                    line.localPosition = new Vector3(-250, -260, 0);
                    tips.transform.localPosition = new Vector3(-111, -244, 0);
                    time.text = pointList[4].time;
                    infllow.text = "资金流入：" + CommonTools.ProfitGetYi(pointList[4].Infllow);
                    outfllow.text = "资金流出：" + CommonTools.ProfitGetYi(pointList[4].Outfllow);
                    all.text = "总资金额：" + CommonTools.ProfitGetYi(pointList[4].AllMoney);
                }
            }
        }


    }

    /// <summary>
    /// Hides all three tooltip pieces. It is used at start-up and can be wired to a dismiss
    /// control.
    /// </summary>
    public void HideTips()
    {
        tips.SetActive(false);
        hidetips.SetActive(false);
        line.gameObject.SetActive(false);
    }

}
