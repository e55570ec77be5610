/*
 * Shows one activity tile and runs its countdown. Assigning Data loads the activity image behind a
 * loading indicator, shows the reward number when showstate is nonzero, picks the time tip or the
 * text tip by showsurtime, and parses Deadline into time2. On each Update after Init,
 * UpdateItemDeadLine subtracts the current time from time2 and writes days, hours, minutes and
 * seconds. Once nothing positive remains, it zeroes those labels, shows the deadline tip and
 * clears canClick. OnClick reads canClick to either open linkUrl in the web view or report that
 * the activity is cut off.
 */
using System;
using UnityEngine;

namespace E
{
    public class UICtrlItemActivityZone : UICtrlViewItemBase<UIViewItemActivityZone>
    {
        private DallanorActivity _data;
        private DateTime time1;
        private DateTime time2=DateTime.Now;
        private bool canClick=true;

        public DallanorActivity Data
        {
            set
            {
                _data = value;
                UpdateItem();
            }
        }

        #region 覆盖函数
        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
                return false;
            _cachedView.uictrl = this;
            return true;
        }
        #endregion
        public override void Update()
        {
            if (!_isInit)
                return;
            UpdateItemDeadLine();
        }
        /// <summary>
        /// 刷新
        /// </summary>
        private void UpdateItem()
        {
            if (_data != null)
            {
                _cachedView.UnLoad.gameObject.SetActive(true);
                ResourceManager.Instance.RetrieveUIMaterial(_data.imageUrl, _cachedView.Texture,()=> {
                    _cachedView.UnLoad.gameObject.SetActive(false);
                });
                _cachedView.num.gameObject.SetActive(_data.showstate == 0 ? false : true);
                _cachedView.num.text = CommonTools.SetContentNumberColor(_data.MaxReward);              
                if (_data.showsurtime == 0)
                {
                    _cachedView.timetip.SetActive(false);
                    _cachedView.texttip.SetActive(true);
                    _cachedView.deadlinetip.SetActive(false);
                }
                else
                {
                    _cachedView.deadlinetip.SetActive(false);
                    _cachedView.timetip.SetActive(true);
                    _cachedView.texttip.SetActive(false);
                }
                // If Deadline cannot be parsed, TryParse leaves time2 at DateTime.MinValue, so a
                // non-empty but malformed Deadline makes the next Update show zeros and mark the
                // tile expired.
                DateTime.TryParse(_data.Deadline, out time2);
             }
        }
        public void UpdateItemDeadLine()
        {
            if (_data != null)
            {
                if (!string.IsNullOrEmpty(_data.Deadline))
                {
                    time1 = DateTime.Now;
                    // Example: with time2 one day, 2 hours, 5 minutes and 9 seconds after now, the
                    // labels read 1, 2, 5 and 9.
                    TimeSpan dtFrom = time2.Subtract(time1);
                    _cachedView.days.text = dtFrom.Days.ToString();
                    _cachedView.hours.text = dtFrom.Hours.ToString();
                    _cachedView.mins.text = dtFrom.Minutes.ToString();
                    _cachedView.seconds.text = dtFrom.Seconds.ToString();
                    // TimeSpan components share the span's sign, so this holds once the deadline
                    // has passed and also within its final second, when every whole unit is
                    // already 0.
                    if (dtFrom.Days <= 0 && dtFrom.Hours <= 0 && dtFrom.Minutes <= 0 && dtFrom.Seconds <= 0)
                    {
                        _cachedView.days.text = "0";
                        _cachedView.hours.text = "0";
                        _cachedView.mins.text = "0";
                        _cachedView.seconds.text = "0";  
                        canClick = false;
                        _cachedView.timetip.SetActive(false);
                        _cachedView.texttip.SetActive(false);
                        _cachedView.deadlinetip.SetActive(true);
                    }
                }
            }
        }
        public void OnClick()
        {
            if (_data != null)
            {
                if (canClick==true)
                {
                    UniWebViewManager.Instance.OpenUrl(_data.linkUrl);
                }
                else
                {
                    UITipsManager.Instance.HandlerCommonMsg(EResult.ActivityCutOff);
                }
            }
        }
    }
}
