/*
 * Shows one coin history record: a formatted time, the title with optional content, and the signed
 * change. All are redrawn whenever Data is set; a null record leaves the labels unchanged.
 */
using System;
using UnityEngine;

namespace E
{
    public class UICtrlItemCoinDetailList : UICtrlViewItemBase<UIViewItemCoinDetailList>
    {
        private string time;
        private EMyCoinDetailInfo _data;

        public EMyCoinDetailInfo Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateItem();
            }
        }

        public int Height
        {
            get { return 123; }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
                return false;
            _cachedView.uictrl = this;
            return true;
        }

        public void UpdateItem()
        {
            if (_data == null)
                return;

            DateTime dateTime = CommonTools.getDateTime(_data.time);
            // The time-of-day text is cut to its first five characters, so 08:05:30 appears as
            // 08:05, two spaces after the date.
            string clock = dateTime.TimeOfDay.ToString();
            if (clock.Length > 5)
                time = dateTime.ToString("yyyy-MM-dd") + "  " + clock.Substring(0, 5);
            else
                time = dateTime.ToString("yyyy-MM-dd");

            // With empty content, only the title is shown; otherwise the title and content are
            // joined with no separator.
            if (_data.content == string.Empty)
                _cachedView.content.text = _data.title.ToString();
            else
                _cachedView.content.text = _data.title + _data.content;

            // Zero and gains get a plus sign and one colour tag; losses keep their own minus sign
            // and get a second colour tag.
            if (_data.changnum >= 0)
                _cachedView.changNum.text = "[fb6362]+" + _data.changnum;
            else
                _cachedView.changNum.text = "[008f89]" + _data.changnum;

            _cachedView.time.text = time;
        }
    }
}
