/*
 * Measures elapsed time against a stored start in DateTime ticks (100 ns each) taken from
 * DateTime.Now. The overloads that take nowTicks let a caller reuse one clock reading for several
 * checks.
 */
using UnityEngine;
using System;

namespace E
{
    // 计时器类
    public class Timer
    {
        // 时间单元
        public const long MilliSeconds2Ticks = TimeSpan.TicksPerMillisecond;
        public const long Seconds2Ticks = TimeSpan.TicksPerSecond;

        // 开始时间
        private long _startTicks;

        // 重置计时
        public void Reset()
        {
            // Until Reset is called the start is 0, so the elapsed time counts from
            // DateTime.MinValue.
            _startTicks = GetCurrentTicks();
        }

        // 重置计时
        public void Reset(long nowTicks)
        {
            _startTicks = nowTicks;
        }

        // 计时
        public bool HasPassTicks(long deltaTicks)
        {
            // The comparison is strict: exactly deltaTicks elapsed still returns false.
            return (GetCurrentTicks() - _startTicks) > deltaTicks;
        }

        // 计时
        public bool HasPassTicks(long deltaTicks, long nowTicks)
        {
            return (nowTicks - _startTicks) > deltaTicks;
        }

        // 已过去ticks
        public  long GetPassedTicks()
        {
            return GetCurrentTicks() - _startTicks;
        }

        // 现在的计时刻度
        public static long GetCurrentTicks()
        {
            return DateTime.Now.Ticks;
        }

    }


}
