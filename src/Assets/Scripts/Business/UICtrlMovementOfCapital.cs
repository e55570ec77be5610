/*
 * Controls the capital-flow panel for the goods named by UICtrlGoodsMarket. It draws a ring of
 * four shares (main inflow, retail inflow, main outflow, retail outflow) and a five-slot
 * bar-and-line history. Open sets the title, shows the loading tip and blanks the time labels.
 * Data arrives through the "OnUpdateMovementCapital" message registered in Awake: that handler
 * closes the loading tip, draws the ring from entry 0 of MoneyMovefiveList, then calls
 * UpdateFiveInfo for the bars. Close puts every label, fill, rotation and bar back to its empty
 * state, and the return button, left swipe or Android back close the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using E;

namespace E
{
    [UICtrlBase]
    public class UICtrlMovementOfCapitalPanel : UICtrlViewRelateBase<UIViewMovementOfcapitallPanel>
    {

        public UICtrlMovementOfCapitalPanel()
        {

        }

        public override void Awake()
        {
            base.Awake();
            // The handler runs whenever that message is raised, so the panel redraws on each data
            // refresh while it exists.
            AddListener("OnUpdateMovementCapital", OnUpdateMovementCapital);
            SetAnimInfoMsgDialog();
        }

        public override bool Init()
        {
            if (!base.Init())
                return false;
            // Gives the view a reference back to this controller, for callbacks such as the return
            // button.
            _cachedView.uictrl = this;
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            _cachedView.time1.text = "--";
            _cachedView.time3.text = "--";
            _cachedView.time2.text = "--";
            _cachedView.maininfllow.fillAmount = 0;
            _cachedView.retailinfllow.fillAmount = 0;
            _cachedView.mainoutfllow.fillAmount = 0;
            _cachedView.mainmoneyinfllow.text = "--";
            _cachedView.maininfllowpercent.text = "--";
            _cachedView.mainmoneyoutfllow.text = "--";
            _cachedView.mainoutfllowpercent.text = "--";
            _cachedView.retailmoneyinfllow.text = "--";
            _cachedView.retailinfllowpercent.text = "--";
            _cachedView.retailmoneyoutfllow.text = "--";
            _cachedView.retailoutfllowpercent.text ="--";
            _cachedView.maininfllowline.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            _cachedView.maininfllowpoint.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            _cachedView.retailinfllowline.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            _cachedView.retailinfllowpoint.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            _cachedView.mainoutfllowline.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            _cachedView.mainoutfllowpoint.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            _cachedView.retailoutfllowpoint.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            // The loop is bounded by lines.Length but indexes redsprites, greensprites and points
            // too. Those arrays must therefore be at least as long as lines.
            for (int i = 0; i < _cachedView.lines.Length;i++)
            {
                // A height or y of 4 is the empty baseline; UpdateFiveInfo adds the same 4 on top
                // of scaled values.
                _cachedView.redsprites[i].height = 4;
                _cachedView.greensprites[i].height = 4;
                _cachedView.points[i].localPosition = new Vector3(_cachedView.points[i].localPosition.x, 4, 0);
                _cachedView.lines[i].localPosition = new Vector3(_cachedView.lines[i].localPosition.x, 4, 0);
                _cachedView.lines[i].GetComponent<UISprite>().width = Mathf.RoundToInt(1);
            }
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            _cachedView.title.text = UICtrlGoodsMarket.Instance.GoodsName;
            // The loading tip stays up until data arrives in OnUpdateMovementCapital or the user
            // returns through OnReturnClick.
            GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>(null, false);
            _cachedView.time1.text = "--";
            _cachedView.time3.text = "--";
            _cachedView.time2.text = "--";

            // Hides the tap tooltip pieces left over from a previous opening.
            _cachedView.tipbg.SetActive(false);
            _cachedView.tipline.SetActive(false);
            _cachedView.tipobj.SetActive(false);
            return true;
        }
        public override  void Update()
        {
            base.Update();
            // No per-frame work happens beyond the base update; this guard is the whole body.
            if (!_isInit || !_isOpen)
            {
                return;
            }
        }

        public void OnUpdateMovementCapital()
        {
            // The loading tip closes before the empty check, so an empty list still clears it and
            // leaves the "--" placeholders.
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
            List<MoneyMoveFiveInfo> moneymovefivelist = AppManager.Instance.MarketData.MoneyMovefiveList;
            float tem = 0;

            if (moneymovefivelist.Count == 0)
                return;
            // tem is the running fill fraction. Each ring image is filled to the total of the
            // shares drawn so far, so the visible part of each image is its own share. Example:
            // main in 30, retail in 20, main out 25 gives fills 0.30, 0.50 and 0.75.
            tem = moneymovefivelist[0].maininfllowpercent / 100;
            _cachedView.maininfllow.fillAmount = tem;
            // The line marks the end of this segment, at 360*(1-tem) degrees. The point is turned
            // to the segment's middle: for 30%, 360*(1-0.15) = 306 degrees.
            _cachedView.maininfllowline.localRotation = Quaternion.Euler(new Vector3(0, 0, 360 * (1 - tem)));
            _cachedView.maininfllowpoint.localRotation = Quaternion.Euler(new Vector3(0, 0, 360 * (1 - tem  / 2)));
            // The marker is moved to the point's child in world space. The sign of world x picks
            // the side, and the label gets the opposite rotation to the marker.
            _cachedView.maininfllowpos.position = _cachedView.maininfllowpoint.GetChild(0).position;
            if (_cachedView.maininfllowpoint.GetChild(0).position.x >= 0)
            {
                _cachedView.maininfllowpos.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                _cachedView.maininfllowlabel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                _cachedView.maininfllowlabel.transform.localPosition = new Vector3(-1, -80, 0);
            }
            else
            {
                _cachedView.maininfllowpos.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                _cachedView.maininfllowlabel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                _cachedView.maininfllowlabel.transform.localPosition = new Vector3(-1, -150, 0);
            }
            tem += moneymovefivelist[0].retailinfllowpercent / 100;
            _cachedView.retailinfllow.fillAmount = tem;
            _cachedView.retailinfllowline.localRotation = Quaternion.Euler(new Vector3(0, 0, 360 * (1 - tem)));
            // Midpoint of the retail segment, between the main share and the new total. With 30
            // and 20 that is (0.5+0.3)/2 = 0.4, so the point turns to 216 degrees.
            _cachedView.retailinfllowpoint.localRotation = Quaternion.Euler(new Vector3(0, 0, 360 * (1 - ((tem + moneymovefivelist[0].maininfllowpercent / 100) / 2))));
            _cachedView.retailinfllowpos.position = _cachedView.retailinfllowpoint.GetChild(0).position;
            // When the retail marker lands within 0.1 world units of the main marker (a very thin
            // segment), it is tilted to 50 degrees so the two tags do not overlap.
            if (Vector3.Distance(_cachedView.maininfllowpos.position,_cachedView.retailinfllowpos.position) < 0.1)
            {
                _cachedView.retailinfllowpos.localRotation = Quaternion.Euler(new Vector3(0, 0, 50));
                _cachedView.retailinfllowlabel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -50));
            }
            else if (_cachedView.retailinfllowpoint.GetChild(0).position.x >= 0)
            {
                _cachedView.retailinfllowpos.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                _cachedView.retailinfllowlabel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                _cachedView.retailinfllowlabel.transform.localPosition = new Vector3(2, -78, 0);
            }
            else
            {
                _cachedView.retailinfllowpos.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                _cachedView.retailinfllowlabel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                _cachedView.retailinfllowlabel.transform.localPosition = new Vector3(2, -148, 0);
            }
            tem += moneymovefivelist[0].mainoutfllowpercent / 100;
            _cachedView.mainoutfllow.fillAmount = tem;
            _cachedView.mainoutfllowline.localRotation = Quaternion.Euler(new Vector3(0, 0, 360 * (1 - tem)));
            // Midpoint of the main-outflow segment, written as its half-width plus the two inflow
            // shares. With 30, 20 and 25 that is 0.125 + 0.5 = 0.625, so the point turns to 135
            // degrees.
            _cachedView.mainoutfllowpoint.localRotation = Quaternion.Euler(new Vector3(0, 0, 360 * (1 - ((tem - moneymovefivelist[0].maininfllowpercent / 100 - moneymovefivelist[0].retailinfllowpercent / 100)/2 + moneymovefivelist[0].retailinfllowpercent / 100 + moneymovefivelist[0].maininfllowpercent / 100))));
            _cachedView.mainoutfllowpos.position = _cachedView.mainoutfllowpoint.GetChild(0).position;
            if (_cachedView.mainoutfllowpoint.GetChild(0).position.x > 0)
            {
                _cachedView.mainoutfllowpos.localRotation = Quaternion.Euler(new Vector3(0, 0,-90));
                _cachedView.mainoutfllowlabel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                _cachedView.mainoutfllowlabel.transform.localPosition = new Vector3(1, 143, 0);
            }
            else
            {
                _cachedView.mainoutfllowpos.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                _cachedView.mainoutfllowlabel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                _cachedView.mainoutfllowlabel.transform.localPosition = new Vector3(1, 73, 0);
            }
            // Retail outflow fills the rest of the ring, so its midpoint is (tem+1)/2. The
            // expression 180 - 180*tem is equal to 360*(1-(tem+1)/2); with tem 0.75 it gives 45
            // degrees.
            _cachedView.retailoutfllowpoint.localRotation = Quaternion.Euler(new Vector3(0, 0, 180 - 360 * tem / 2));
            _cachedView.retailoutfllowpos.position = _cachedView.retailoutfllowpoint.GetChild(0).position;
            // The same overlap test as for retail inflow, tilting this tag to -50 degrees when it
            // nearly coincides with the main-outflow marker.
            if (Vector3.Distance(_cachedView.mainoutfllowpos.position, _cachedView.retailoutfllowpos.position) < 0.1)
            {
                _cachedView.retailoutfllowpos.localRotation = Quaternion.Euler(new Vector3(0, 0, -50));
                _cachedView.retailoutfllowlabel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 50));
            }
            else
            {
                _cachedView.retailoutfllowpos.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                _cachedView.retailoutfllowlabel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
            }


            _cachedView.maininfllowlabel.text = moneymovefivelist[0].maininfllowpercent.ToString() + "%";
            _cachedView.mainoutfllowlabel.text = moneymovefivelist[0].mainoutfllowpercent.ToString() + "%";
            _cachedView.retailinfllowlabel.text = moneymovefivelist[0].retailinfllowpercent.ToString() + "%";
            _cachedView.retailoutfllowlabel.text = moneymovefivelist[0].retailoutfllowpercent.ToString() + "%";
            // A share of exactly 0 hides its marker, so no label sits on an empty segment.
            _cachedView.maininfllowpos.gameObject.SetActive(moneymovefivelist[0].maininfllowpercent == 0 ? false : true);
            _cachedView.mainoutfllowpos.gameObject.SetActive(moneymovefivelist[0].mainoutfllowpercent == 0 ? false : true);
            _cachedView.retailinfllowpos.gameObject.SetActive(moneymovefivelist[0].retailinfllowpercent == 0 ? false : true);
            _cachedView.retailoutfllowpos.gameObject.SetActive(moneymovefivelist[0].retailoutfllowpercent == 0 ? false : true);
            _cachedView.mainmoneyinfllow.text = CommonTools.ProfitGetYi(moneymovefivelist[0].maininfllow);
            _cachedView.maininfllowpercent.text = moneymovefivelist[0].maininfllowpercent.ToString() + "%";
            // Outflow amounts are shown as magnitudes through Mathf.Abs; inflows are shown as
            // stored.
            _cachedView.mainmoneyoutfllow.text = CommonTools.ProfitGetYi(Mathf.Abs(moneymovefivelist[0].mainoutfllow));
            _cachedView.mainoutfllowpercent.text = moneymovefivelist[0].mainoutfllowpercent.ToString() + "%";
            _cachedView.retailmoneyinfllow.text = CommonTools.ProfitGetYi(moneymovefivelist[0].retailinfllow);
            _cachedView.retailinfllowpercent.text = moneymovefivelist[0].retailinfllowpercent.ToString() + "%";
            _cachedView.retailmoneyoutfllow.text = CommonTools.ProfitGetYi(Mathf.Abs(moneymovefivelist[0].retailoutfllow));
            _cachedView.retailoutfllowpercent.text = moneymovefivelist[0].retailoutfllowpercent.ToString() + "%";

            UpdateFiveInfo();
        }

        /// <summary>
        /// Scales the history so that the largest AllMoney reaches 270 units above the baseline.
        /// Sorting only serves to find that maximum. Example: a maximum of 5.4e8 gives factor 2e6,
        /// and a total of 2.7e8 then plots at 4 + 135 = 139.
        /// </summary>
        private void UpdateFiveInfo()
        {
            List<MoneyMoveFiveInfo> moneymovefivelist = AppManager.Instance.MarketData.MoneyMovefiveList;

            if (moneymovefivelist.Count == 0)
                return;
            List<double> tem = new List<double>();
            for (int i = 0; i < moneymovefivelist.Count; i++)
            {
                tem.Add((double)moneymovefivelist[i].AllMoney);
            }
            tem.Sort();
            float factor=0;
    		factor = (float)tem[tem.Count-1] / 270;
            // Only entries 0, 2 and 4 get a time caption. Entry 0 goes to time3 and entry 4 to
            // time1, matching entry 0 being the rightmost slot.
            for (int j = moneymovefivelist.Count - 1; j >= 0;j--)
            {
                if (j == 0)
                {
                    _cachedView.time3.text = moneymovefivelist[j].time;
                    continue;
                }
                if (j == 2)
                {
                    _cachedView.time2.text = moneymovefivelist[j].time;
                    continue;
                }
                if (j == 4)
                {
                    _cachedView.time1.text = moneymovefivelist[j].time;
                    continue;
                }
                
            }
            if (moneymovefivelist.Count > 1)
            {
                // When the largest total is 0, the factor becomes 1 so the divisions below stay
                // finite and every bar sits at its baseline.
                if (factor == 0)
                { factor = 1; }
                // Entry i is drawn in slot 4 - i, so the list must hold at most five entries.
                // lines[4 - i] joins entry i's point to entry i - 1's point in the next slot to
                // the right.
                for (int i = moneymovefivelist.Count - 1; i > 0; i--)
                {
                    _cachedView.redsprites[4 - i].height = 4 + (int)(moneymovefivelist[i].Infllow / factor);
                    _cachedView.greensprites[4 - i].height = 4 + (int)(Mathf.Abs(moneymovefivelist[i].Outfllow) / factor);
                    _cachedView.points[4 - i].localPosition = new Vector3(_cachedView.points[4 - i].localPosition.x, 4 + moneymovefivelist[i].AllMoney / factor, 0);
                    _cachedView.lines[4 - i].localPosition = new Vector3(_cachedView.lines[4 - i].localPosition.x, 4 + moneymovefivelist[i].AllMoney / factor, 0);

                    // 124 is the horizontal gap between slot centres. The sprite is sized to the
                    // hypotenuse plus 1 and turned by the slope angle; 57.29578 converts radians
                    // to degrees. Example: equal totals give y = 0, width 125 and angle 0.
                    float x = 124;
                    float y = moneymovefivelist[i].AllMoney / factor - moneymovefivelist[i - 1].AllMoney / factor;
                    float angle = Mathf.Atan2(y, x)*57.29578f;
                    float realLen = Mathf.Sqrt(Mathf.Pow(y, 2) + Mathf.Pow(x, 2)) + 1;
                    if (realLen < 0)
    					realLen = 0;

    				_cachedView.lines[4 - i].GetComponent<UISprite>().width = Mathf.RoundToInt(realLen);
                    // The angle is negated because y is entry i minus entry i - 1, so the line
                    // rises to the right when entry i - 1 is the larger.
                    _cachedView.lines[4 - i].localEulerAngles = new Vector3(0, 0, -angle);
                }
                // Slot 4 holds entry 0 and has no outgoing line, because no slot lies to its
                // right.
                _cachedView.redsprites[4].height = (int)(moneymovefivelist[0].Infllow / factor);
                _cachedView.greensprites[4].height = (int)(Mathf.Abs(moneymovefivelist[0].Outfllow) / factor);
                _cachedView.points[4].localPosition = new Vector3(_cachedView.points[4].localPosition.x, 4 + moneymovefivelist[0].AllMoney / factor, 0);
            }
            else if (moneymovefivelist.Count == 1)
            {
                // With a single entry, only slot 4 is drawn and the factor guard repeats. The
                // point is placed without the +4 baseline offset.
                if (factor == 0)
                { factor = 1; }
                _cachedView.redsprites[4].height = (int)(moneymovefivelist[0].Infllow / factor);
                _cachedView.greensprites[4].height = (int)(Mathf.Abs(moneymovefivelist[0].Outfllow) / factor);
                _cachedView.points[4].localPosition = new Vector3(_cachedView.points[4].localPosition.x, moneymovefivelist[0].AllMoney / factor, 0);
            }
        }

        public void OnReturnClick()
        {
            // Flags UICtrlGoodsMarket as able to load profit again. The loading tip is also closed
            // in case data never arrived.
            UICtrlGoodsMarket.Instance.IsCanLandProfit = true;
            GUIFrontUIManager.Instance.CloseUI<UICtrlMovementOfCapitalPanel>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>(false);
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        /// <summary>
        /// Android back reaches here too; nothing happens unless the panel is open.
        /// </summary>
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnClick();
            }
        }
    }
}
