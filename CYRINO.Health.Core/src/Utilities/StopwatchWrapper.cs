/*
 * Named timers for debug logging: Start creates and runs a stopwatch under a key, Stop logs its
 * elapsed milliseconds and discards it. The dictionary is static, so all instances share keys, and
 * every access is serialized by one lock.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Utilities
{
    public class StopwatchWrapper : IStopwatchWrapper
    {
        private static Dictionary<string, Stopwatch> _watches = new Dictionary<string, Stopwatch>();
        private static object _locker = new object();

        public void Start(string key)
        {
            lock (_locker)
            {
                // Starting an existing key replaces its stopwatch, restarting timing from zero.
                _watches[key] = new Stopwatch();
                _watches[key].Start();
            }
        }

        public void Stop(string key)
        {
            lock (_locker)
            {
                // Stopping an unknown or already stopped key does nothing.
                if (_watches.ContainsKey(key))
                {
                    _watches[key].Stop();
                    Logger.Debug(key + " " + _watches[key].ElapsedMilliseconds + " ms");
                    _watches.Remove(key);
                }
            }
        }
    }
}
