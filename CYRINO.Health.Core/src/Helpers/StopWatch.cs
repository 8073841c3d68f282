/*
 * Exposes a static timer, keyed by name, backed by the registered IStopwatchWrapper.
 */
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Mobile.Logging;
using MvvmCross.Platform;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Helpers
{
    /// <summary>
    /// Allows to use stop watch without injecting it in class
    /// </summary>
    public static class StopWatch
    {
        private static IStopwatchWrapper _stopWatch;

        static StopWatch()
        {
            // Resolved once in the static constructor. When no service is registered, a warning is
            // logged and Start and Stop do nothing.
            if (!Mvx.TryResolve(out _stopWatch))
            {
                Logger.Warn("No StopWatch service was found");
            }
        }

        public static void Start(string key)
        {
            _stopWatch?.Start(key);
        }

        public static void Stop(string key)
        {
            _stopWatch?.Stop(key);
        }
    }
}
