/*
 * Two press-and-hold buttons step a linked UICtrlKDealsGraph backward or forward. OnPress(true)
 * starts the repeat, and OnPress(false) stops it and resets both timers and the interval. While
 * the button is held, Update adds frame time and calls BackwardShow or ForwardShow whenever the
 * current interval passes. The interval shrinks the longer the button stays down. The first step
 * comes only after 0.3 s, not at the moment of the press.
 */
using UnityEngine;

namespace E
{
    public class UICtrlKDealsBackwardButton: MonoBehaviour
    {
        public UICtrlKDealsGraph KDeals;
        float timer;
        float timer2;

        bool isPressing;
        /// <summary>
        /// Current repeat interval in seconds. It starts at 0.3, Update shortens it, and release
        /// restores 0.3 so the next press starts slowly again.
        /// </summary>
        float deltaTime = 0.3f;
        void OnPress(bool i)
        {
            if (i)
            {
                isPressing = true;
            }
            else {
                isPressing = false;
                timer = 0;
                timer2 = 0;
                deltaTime = 0.3f;
            }
        }

        void Update()
        {
            if (isPressing)
            {
                timer += Time.deltaTime;
                // timer counts time since the last step and is zeroed after each call, so one step
                // fires per elapsed interval.
                if (timer > deltaTime)
                {
                    KDeals.BackwardShow();
                    timer = 0;
                }

                // timer2 is total hold time and picks the interval. Between 0.3 and 1.5 s it is
                // 0.2 s, between 1.5 and 3 s it is 0.1 s, and after 3 s it is 0.05 s. For example,
                // at 2 s held, steps come about ten times a second.
                timer2 += Time.deltaTime;
                if (timer2 > 0.3f && timer2<1.5f)
                {
                    deltaTime = 0.2f;
                }
                else if (timer2 > 1.5f && timer2 < 3f)
                {
                    deltaTime = 0.1f;
                }
                else if (timer2 > 3)
                {
                    deltaTime = 0.05f;
                }
            }
        }
    }

    /// <summary>
    /// Same hold-to-repeat logic as the backward button, except that each step calls ForwardShow.
    /// </summary>
    public class UICtrlKDealsForwardButton : MonoBehaviour
    {
        public UICtrlKDealsGraph KDeals;
        float timer;
        float timer2;

        bool isPressing;
        float deltaTime = 0.3f;
        void OnPress(bool i)
        {
            if (i)
            {
                isPressing = true;
            }
            else
            {
                isPressing = false;
                timer = 0;
                timer2 = 0;
                deltaTime = 0.3f;
            }
        }

        void Update()
        {
            if (isPressing)
            {
                timer += Time.deltaTime;
                if (timer > deltaTime)
                {
                    KDeals.ForwardShow();
                    timer = 0;
                }

                timer2 += Time.deltaTime;
                if (timer2 > 0.3f && timer2 < 1.5f)
                {
                    deltaTime = 0.2f;
                }
                else if (timer2 > 1.5f && timer2 < 3f)
                {
                    deltaTime = 0.1f;
                }
                else if (timer2 > 3)
                {
                    deltaTime = 0.05f;
                }
            }
        }
    }
}
