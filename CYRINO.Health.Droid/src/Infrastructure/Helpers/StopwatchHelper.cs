/*
 * Times named events with a static dictionary of stopwatches shared by all callers, and writes
 * start, restart and end times to the debug log. Start creates or restarts the stopwatch for a
 * name. Stop logs the elapsed milliseconds and removes the entry, so the same name can be started
 * fresh later.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class StopwatchHelper
    {
        static readonly Dictionary<string, Stopwatch> _timers;

        static StopwatchHelper()
        {
            _timers = new Dictionary<string, Stopwatch>();
        }

        public static void Start(string eventName, string comment = null)
        {
            if (!string.IsNullOrEmpty(eventName))
            {
                // Starting a name that is already running logs the time so far and restarts that
                // stopwatch from zero instead of adding a second entry.
                if (_timers.ContainsKey(eventName))
                {
                    var timer = _timers[eventName];
                    Mobile.Util.Logger.Debug($"{eventName} - ReStarted : {timer.ElapsedMilliseconds} ms");
                    timer.Restart();
                }
                else
                {
                    var timer = Stopwatch.StartNew();
                    Mobile.Util.Logger.Debug($"{eventName} - Started");
                    _timers.Add(eventName, timer);
                }

                if (!string.IsNullOrEmpty(comment))
                {
                    Mobile.Util.Logger.Debug($"{eventName} - {comment}");
                }
            }
            else
            {
                // Null or empty names are logged and not tracked.
                Mobile.Util.Logger.Debug("ERROR. StopwatchHelper eventName is empty.");
            }
        }

        public static void Stop(string eventName)
        {
            // A name never started, or already stopped, only writes a log message.
            if (_timers.ContainsKey(eventName))
            {
                var timer = _timers[eventName];
                Mobile.Util.Logger.Debug($"{eventName} - Ended : {timer.ElapsedMilliseconds} ms");
                timer.Stop();
                _timers.Remove(eventName);
            }
            else
            {
                Mobile.Util.Logger.Debug($"{eventName} - Was not started!");
            }
        }
    }
}
