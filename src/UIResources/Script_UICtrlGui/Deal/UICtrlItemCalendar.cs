/*
 * An item that holds a time string in Calendar and shows it in its label when InitCalendar is
 * called.
 */
using UnityEngine;
using E;

namespace E
{
    public class UICtrlItemCalendar : UICtrlViewItemBase<UIViewItemCalendar>
    {
        private string _time;
        public UICtrlItemCalendar()
        {

        }
        public string Calendar
        {
            get
            {
                return _time;
            }
            set
            {
                _time = value;
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads _cachedView, so call it after Init and after setting Calendar. Later changes to
        /// Calendar are not shown until it runs again.
        /// </summary>
        public void InitCalendar()
        {
            _cachedView.time.text =  _time;
        }
    }

}
