/*
 * Keeps a registry of System.Timers.Timer objects keyed by any object, so a job can be started,
 * looked up and stopped by key. DoJob creates and registers a timer, inventing a random key when
 * none is given. EndJob stops, disposes and unregisters one timer. DoJob, FindTimer, EndJob and
 * the domain-unload handler lock the dictionary, and the handler disposes every timer still
 * registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Helpers;

namespace CYRINO.Health.Droid.Infrastructure.Utilities
{
    public static class TimerUtil
    {
        private static readonly Dictionary<object, System.Timers.Timer> ActiveTimers;
        private static readonly object SyncRoot;
        private static readonly Random Random;

        static TimerUtil()
        {
            SyncRoot = new object();
            ActiveTimers = new Dictionary<object, System.Timers.Timer>();
            Random = new Random();
            AppDomain.CurrentDomain.DomainUnload += new WeakEventHandler(CurrentDomain_DomainUnload).Handler;
        }

        private static void CurrentDomain_DomainUnload(object sender, EventArgs e)
        {
            lock (ActiveTimers)
            {
                ActiveTimers
                    .Values.ToList()
                    .ForEach(timer =>
                             {
                                 timer.Stop();
                                 timer.Close();
                                 timer.Dispose();
                             });
            }
        }

        public static System.Timers.Timer DoJob(Action action, TimeSpan interval, bool repeat, bool autoStart, object key = null)
        {
            if (key == null)
            {
                // The random key is never returned, so such a timer can be ended only through the
                // returned timer object or LastTimer. If Random.Next repeats an earlier value, the
                // earlier timer is returned instead of a new one.
                key = $"Auto({Random.Next()})";
            }

            lock (ActiveTimers)
            {
                if (ActiveTimers.ContainsKey(key))
                {
                    // An existing key wins: the new action, interval and flags are ignored and the
                    // registered timer is returned. Calling FindTimer inside the lock is allowed
                    // because Monitor locks are reentrant.
                    return FindTimer(key);
                }

                var timer = new System.Timers.Timer();
                // With repeat false, Elapsed fires once, but the timer stays registered until
                // EndJob or domain unload.
                timer.AutoReset = repeat;
                timer.Enabled = autoStart;
                timer.Interval = interval.TotalMilliseconds;
                // Elapsed runs on a thread-pool thread, so action must not touch UI objects
                // directly.
                timer.Elapsed += (s, e) => action.Invoke();

                ActiveTimers.Add(key, timer);

                return timer;
            }
        }

        public static System.Timers.Timer FindTimer(object key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            lock (ActiveTimers)
            {
                return !ActiveTimers.ContainsKey(key) ? null : ActiveTimers[key];
            }
        }

        public static void EndJob(object key)
        {
            // The timer is stopped and disposed outside the lock and only then removed; a null key
            // throws in FindTimer.
            var timer = FindTimer(key);
            if (timer == null)
            {
                return;
            }

            timer.Stop();
            timer.Close();
            timer.Dispose();

            lock (ActiveTimers)
            {
                ActiveTimers.Remove(key);
            }
        }

        /// <summary>
        /// Reads the dictionary without the lock and throws InvalidOperationException when no timer
        /// is registered.
        /// </summary>
        public static System.Timers.Timer LastTimer => ActiveTimers.Last().Value;
    }
}
