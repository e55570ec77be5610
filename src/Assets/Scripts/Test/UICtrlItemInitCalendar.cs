/*
 * Builds a three-wheel date picker and keeps its label in step with the wheels. Start fills a
 * month wheel and a year wheel from pools, then UpdateDaysOfMonth fills four day wheels of 31, 30,
 * 29 and 28 days. Each item's GameObject name holds its number as text. Every frame, Update parses
 * the centred year and month names, moves the matching day wheel into view and parks the others.
 * It also writes year-month-day to the time label and scrolls the day wheel back to its start when
 * the year or month changed. OnClickCalendar hides the whole picker.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemInitCalendar : MonoBehaviour
    {

        /// <summary>
        /// One pool per wheel; the four day pools line up with Ditemroot entries 0 to 3.
        /// </summary>
        private UIItemPool<UICtrlItemCalendar> _mmItemPool;
        private UIItemPool<UICtrlItemCalendar> _yyItemPool;

        private UIItemPool<UICtrlItemCalendar> _ddItemPool1;
        private UIItemPool<UICtrlItemCalendar> _ddItemPool2;
        private UIItemPool<UICtrlItemCalendar> _ddItemPool3;
        private UIItemPool<UICtrlItemCalendar> _ddItemPool4;

        /// <summary>
        /// Indexed like Ditemroot and Dcenterobject: 0 holds the 31-day wheel, 1 the 30-day, 2 the
        /// 29-day and 3 the 28-day one. All three arrays need at least four entries.
        /// </summary>
        public Transform[] ddScrollView;
        public GameObject YscrollViewTrans;

        public UILabel time;
        public Transform Yitemroot;
        public Transform Mitemroot;
        public Transform[] Ditemroot;

        /// <summary>
        /// Their centeredObject names are parsed as integers in Update, so every item name must be
        /// numeric and a centred object must exist on each frame.
        /// </summary>
        public UICenterOnChild Ycenterobject;
        public UICenterOnChild Mcenterobject;
        public UICenterOnChild[] Dcenterobject;

        /// <summary>
        /// Year and month names seen in the previous frame, used to detect a change. Both are null
        /// until the first Update, so the first frame always resets the visible day wheel.
        /// </summary>
        private string _curyear;
        private string _curmonth;


        public UICtrlItemInitCalendar()
        {
            _ddItemPool1 = new UIItemPool<UICtrlItemCalendar>();
            _ddItemPool2 = new UIItemPool<UICtrlItemCalendar>();
            _ddItemPool3 = new UIItemPool<UICtrlItemCalendar>();
            _ddItemPool4 = new UIItemPool<UICtrlItemCalendar>();
            _mmItemPool = new UIItemPool<UICtrlItemCalendar>();
            _yyItemPool = new UIItemPool<UICtrlItemCalendar>();

        }






        void Start()
        {

            // Twelve months start at the current one and wrap past 12, each placed 50 units below
            // the previous. E.g. a current month of 11 gives i from 11 to 22 and labels 11, 12,
            // 01, 02 ... 10.
            int next = System.DateTime.Now.Date.Month;
            Vector3 lastpos = Vector3.zero;
            for (int i = next; i < next + 12; i++)
            {
                // GetItem receives the unwrapped loop value i, while the shown label uses the
                // wrapped month j.
                var item = this._mmItemPool.GetItem(i, Mitemroot, lastpos);
                lastpos = lastpos - new Vector3(0, 50, 0);
                int j = 0;

                if (i < 13)
                {
                    j = i;
                }
                else
                {
                    j = i - 12;
                }

                // Single digits are zero-padded, so name and Calendar text are always two
                // characters; int.Parse in Update still reads "01" as 1.
                if (j < 10)
                {
                    item.UITrans.name = "0" + j.ToString();
                    item.Calendar = "0" + j.ToString();
                }
                else
                {
                    item.UITrans.name = j.ToString();
                    item.Calendar = j.ToString();
                }
                item.InitCalendar();
            }

            // Twenty-one years, from ten before to ten after the current one, start at y 512 and
            // step down 50, so the last sits at -488.
            Vector3 lastpos2 = new Vector3(0, 512, 0);
            for (int i = System.DateTime.Now.Year - 10; i < System.DateTime.Now.Year + 11; i++)
            {
                var item = this._yyItemPool.GetItem(i, Yitemroot, lastpos2);
                lastpos2 = lastpos2 - new Vector3(0, 50, 0);

                item.UITrans.name = i.ToString();
                item.Calendar = i.ToString();
                item.InitCalendar();
            }
            UpdateDaysOfMonth();
        }

        /// <summary>
        /// Fills the four day wheels, each starting at today's day and wrapping after its own
        /// length, so the current day comes first in every wheel.
        /// </summary>
        private void UpdateDaysOfMonth()
        {

            int next = System.DateTime.Now.Date.Day;
            Vector3 lastpos = Vector3.zero;
            // E.g. with today being the 5th, i runs 5 to 35, giving 05 to 31 and then 01 to 04.
            for (int i = next; i < next + 31; i++)
            {
                var item = this._ddItemPool1.GetItem(i, Ditemroot[0], lastpos);
                lastpos = lastpos - new Vector3(0, 50, 0);
                int j = 0;

                if (i < 32)
                {
                    j = i;
                }
                else
                {
                    j = i - 31;
                }

                if (j < 10)
                {
                    item.UITrans.name = "0" + j.ToString();
                    item.Calendar = "0" + j.ToString();
                }
                else
                {
                    item.UITrans.name = j.ToString();
                    item.Calendar = j.ToString();
                }
                item.InitCalendar();
            }
            Vector3 lastpos2 = Vector3.zero;
            for (int i = next; i < next + 30; i++)
            {
                var item = this._ddItemPool2.GetItem(i, Ditemroot[1], lastpos2);
                lastpos2 = lastpos2 - new Vector3(0, 50, 0);
                int j = 0;

                if (i < 31)
                {
                    j = i;
                }
                else
                {
                    j = i - 30;
                }

                if (j < 10)
                {
                    item.UITrans.name = "0" + j.ToString();
                    item.Calendar = "0" + j.ToString();
                }
                else
                {
                    item.UITrans.name = j.ToString();
                    item.Calendar = j.ToString();
                }
                item.InitCalendar();
            }
            Vector3 lastpos3 = Vector3.zero;
            for (int i = next; i < next + 29; i++)
            {
                var item = this._ddItemPool3.GetItem(i, Ditemroot[2], lastpos3);
                lastpos3 = lastpos3 - new Vector3(0, 50, 0);
                int j = 0;

                if (i < 30)
                {
                    j = i;
                }
                else
                {
                    j = i - 29;
                }

                if (j < 10)
                {
                    item.UITrans.name = "0" + j.ToString();
                    item.Calendar = "0" + j.ToString();
                }
                else
                {
                    item.UITrans.name = j.ToString();
                    item.Calendar = j.ToString();
                }
                item.InitCalendar();

            }
            Vector3 lastpos4 = Vector3.zero;
            // The wrap point matches the wheel length: with today being the 5th, i runs 5 to 32,
            // giving 05 to 28 and then 01 to 04.
            for (int i = next; i < next + 28; i++)
            {
                var item = this._ddItemPool4.GetItem(i, Ditemroot[3], lastpos4);
                lastpos4 = lastpos4 - new Vector3(0, 50, 0);
                int j = 0;

                if (i < 29)
                {
                    j = i;
                }
                else
                {
                    j = i - 28;
                }

                if (j < 10)
                {
                    item.UITrans.name = "0" + j.ToString();
                    item.Calendar = "0" + j.ToString();
                }
                else
                {
                    item.UITrans.name = j.ToString();
                    item.Calendar = j.ToString();
                }

                item.InitCalendar();
            }
        }

        /// <summary>
        /// Runs every frame. The month number picks the day wheel, and February uses the leap-year
        /// rule (divisible by 400, or by 4 but not by 100) to choose between 29 and 28 days.
        /// </summary>
        void Update()
        {

            int year = int.Parse(this.Ycenterobject.centeredObject.name);
            int month = int.Parse(this.Mcenterobject.centeredObject.name);

            switch (month)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    // The selected wheel sits at x 386 and the other three are parked at x 800.
                    Ditemroot[0].localPosition = new Vector3(386, 0, 0);
                    Ditemroot[1].localPosition = new Vector3(800, 0, 0);
                    Ditemroot[2].localPosition = new Vector3(800, 0, 0);
                    Ditemroot[3].localPosition = new Vector3(800, 0, 0);
                    // The label takes the day from the centred item of the wheel just selected, so
                    // it always reads from the visible one.
                    time.text = this.Ycenterobject.centeredObject.name + "-" + this.Mcenterobject.centeredObject.name + "-" + this.Dcenterobject[0].centeredObject.name;

                    // On a year or month change, the visible wheel goes back to y 112 and its
                    // panel clip offset to zero, returning it to the start of its list. The stored
                    // names are updated only afterwards, so this comparison uses the previous
                    // frame.
                    if (_curyear != this.Ycenterobject.centeredObject.name ||
                        _curmonth != this.Mcenterobject.centeredObject.name)
                    {

                        ddScrollView[0].localPosition = new Vector3(0, 112, 0);
                        ddScrollView[0].GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
                        

                    }

                    _curyear = this.Ycenterobject.centeredObject.name;
                    _curmonth = this.Mcenterobject.centeredObject.name;

                    break;
                case 4:
                case 6:
                case 9:
                case 11:
                    Ditemroot[0].localPosition = new Vector3(800, 0, 0);
                    Ditemroot[1].localPosition = new Vector3(386, 0, 0);
                    Ditemroot[2].localPosition = new Vector3(800, 0, 0);
                    Ditemroot[3].localPosition = new Vector3(800, 0, 0);
                    time.text = this.Ycenterobject.centeredObject.name + "-" + this.Mcenterobject.centeredObject.name + "-" + this.Dcenterobject[1].centeredObject.name;

                    if (_curyear != this.Ycenterobject.centeredObject.name ||
                       _curmonth != this.Mcenterobject.centeredObject.name)
                    {

                        ddScrollView[1].localPosition = new Vector3(0, 112, 0);
                        ddScrollView[1].GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);


                    }

                    _curyear = this.Ycenterobject.centeredObject.name;
                    _curmonth = this.Mcenterobject.centeredObject.name;

                    break;
                case 2:
                    if (year % 400 == 0 || (year % 4 == 0 && year % 100 != 0))
                    {
                        Ditemroot[0].localPosition = new Vector3(800, 0, 0);
                        Ditemroot[1].localPosition = new Vector3(800, 0, 0);
                        Ditemroot[2].localPosition = new Vector3(386, 0, 0);
                        Ditemroot[3].localPosition = new Vector3(800, 0, 0);
                        time.text = this.Ycenterobject.centeredObject.name + "-" + this.Mcenterobject.centeredObject.name + "-" + this.Dcenterobject[2].centeredObject.name;
                        if (_curyear != this.Ycenterobject.centeredObject.name ||
                       _curmonth != this.Mcenterobject.centeredObject.name)
                        {

                            ddScrollView[2].localPosition = new Vector3(0, 112, 0);
                            ddScrollView[2].GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);

                        }

                        _curyear = this.Ycenterobject.centeredObject.name;
                        _curmonth = this.Mcenterobject.centeredObject.name;

                    }
                    else
                    {
                        Ditemroot[0].localPosition = new Vector3(800, 0, 0);
                        Ditemroot[1].localPosition = new Vector3(800, 0, 0);
                        Ditemroot[2].localPosition = new Vector3(800, 0, 0);
                        Ditemroot[3].localPosition = new Vector3(386, 0, 0);
                        time.text = this.Ycenterobject.centeredObject.name + "-" + this.Mcenterobject.centeredObject.name + "-" + this.Dcenterobject[3].centeredObject.name;
                        if (_curyear != this.Ycenterobject.centeredObject.name ||
                       _curmonth != this.Mcenterobject.centeredObject.name)
                        {

                            ddScrollView[3].localPosition = new Vector3(0, 112, 0);
                            ddScrollView[3].GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);

                        }

                        _curyear = this.Ycenterobject.centeredObject.name;
                        _curmonth = this.Mcenterobject.centeredObject.name;
                    }
                     break;
                // Any other month number leaves positions, label and stored names unchanged.
                default:

                    break;
            }

        }


        /// <summary>
        /// Deactivating the object also stops Update from running until it is activated again.
        /// </summary>
        public void OnClickCalendar()
        {
            this.gameObject.SetActive(false);
        }



    }
}
