/*
 * A polling timer. Start loops once per second, counting elapsed seconds, and raises Elapsed every
 * WaitTime seconds until Stop clears IsRunning. Stop takes effect after the current one-second
 * delay ends.
 */
using System;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Workouts
{
    public class Timer
    {
        public bool AutoReset { get; set; }
        public int WaitTime { get; set; }
        public bool IsRunning { get; set; }
        public event EventHandler Elapsed;

        protected virtual void OnTimerElapsed()
        {
            Elapsed?.Invoke(this, new EventArgs());
        }

        public Timer(int waitTime)
        {
            WaitTime = waitTime;
        }

        public async Task Start()
        {
            int seconds = 0;
            IsRunning = true;
            while (IsRunning)
            {
                // Second zero is skipped. Example: with WaitTime 3, Elapsed fires at counts 3, 6,
                // 9. With WaitTime 0, the modulo throws DivideByZeroException once the count
                // reaches 1.
                if (seconds != 0 && seconds % WaitTime == 0)
                {
                    OnTimerElapsed();
                }

                await Task.Delay(1000);
                seconds++;
            }
        }

        public void Stop()
        {
            IsRunning = false;
        }
    }
}
