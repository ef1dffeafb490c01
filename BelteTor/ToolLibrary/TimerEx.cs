/*
 * Timing helpers built on the Windows performance counter and the multimedia timer.
 * InitialFrequence stores the counter's ticks per second in a static field that GetTimeMnCost
 * divides by, so it must run first. GetTimeCost fills that field itself while it is still zero.
 * Delay pumps WinForms messages on the main thread and sleeps on others.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace ToolLibrary
{
    public class TimerEx
    {
        private static long _timerFrequence = 0;
        [DllImport("kernel32.dll")]
        public static extern bool QueryPerformanceCounter(ref long lpPerformanceCount);

        [DllImport("kernel32")]
        public static extern bool QueryPerformanceFrequency(ref long PerformanceFrequency);

        [DllImport("winmm.dll")]
        internal static extern uint timeBeginPeriod(uint period);

        [DllImport("winmm.dll")]
        internal static extern uint timeEndPeriod(uint period);

        public static long TimerFrequence
        {
            get { return _timerFrequence; }
        }

        private static void BusyWaitDelay(int mm)
        {
            if (mm > 0)
            {
                long timeStart = 0;
                long timeNow = 0;
                decimal msCost = 0;

                QueryPerformanceCounter(ref timeStart);

                do
                {
                    QueryPerformanceCounter(ref timeNow);
                    msCost = (decimal)(timeNow - timeStart) / (decimal)_timerFrequence * 1000;
                }
                while (msCost < mm);

                QueryPerformanceCounter(ref timeNow);
                msCost = (decimal)(timeNow - timeStart) / (decimal)_timerFrequence * 1000;
                
            }
        }

        public static void Delay(int mm)
        {
            // On thread 1 the wait spins on DateTime.Now, calling Application.DoEvents on each
            // pass, so the UI keeps responding while a core stays busy; Delay(0) performs a single
            // DoEvents pass.
            if (Thread.CurrentThread.ManagedThreadId == 1)//主线程才直接delay，否则应该调用sleep
            {
                if (mm <= 0)
                {
                    Application.DoEvents();
                    return;
                }

                DateTime start = DateTime.Now;
                while (start.AddMilliseconds(mm) > DateTime.Now)
                {
                    Application.DoEvents();
                }
            }
            else
            {
                // Off the main thread, a zero or negative delay returns at once.
                if (mm > 0)
                {
                    Thread.Sleep(mm);
                }
            }
        }

        public static void Sleep(int mm)
        {
            if (mm > 0)
            {
                // Raising the system timer resolution to 1 ms makes Sleep wake close to the
                // requested time; every timeBeginPeriod needs a matching timeEndPeriod with the
                // same value.
                timeBeginPeriod(1);
                Thread.Sleep(mm);
                timeEndPeriod(1);
            }
        }

        public static void InitialFrequence()
        {
            QueryPerformanceFrequency(ref _timerFrequence);
        }

        public static void GetCurrentTime(out long time)
        {
            time = 0;
            QueryPerformanceCounter(ref time);
        }

        public static void GetTimeCost(long timeStart, out int cost, bool debug = false)
        {
            if (_timerFrequence <= 0)
            {
                QueryPerformanceFrequency(ref _timerFrequence);
            }
            long timeNow = 0;
            QueryPerformanceCounter(ref timeNow);
            // Ticks become milliseconds: 25,000,000 ticks at 10,000,000 per second give 2500, and
            // the int cast drops any fraction, so 2.7 ms reports 2.
            decimal msCost = (decimal)(timeNow - timeStart) / (decimal)_timerFrequence * 1000;

            cost = (int)msCost;
            if (debug)
            {
                DebugEx.DebugString(string.Format("**** delay cost time={0} mm, timeStart={1}, timeNow={2}, timerFrequence={3}\n",
                    msCost, timeStart, timeNow, _timerFrequence));
            }
        }

        public static void GetTimeMnCost(long timeStart, out long timeNow, out int cost)
        {
            timeNow = 0;
            QueryPerformanceCounter(ref timeNow);
            // With the frequency still zero, this decimal division throws DivideByZeroException;
            // timeNow is also returned and can serve as the start of the next measurement.
            decimal msCost = (decimal)(timeNow - timeStart) / (decimal)_timerFrequence * 1000;
            cost = (int)msCost;
        }
    }
}
