/*
 * Static Android queries: a memory estimate written to the debug log, the status-bar height and
 * the app's version code.
 */
using Android.App;
using Android.OS;
using CYRINO.Mobile.Logging;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class AndroidHelper
    {
        public static void TraceAvailableMemory()
        {
            // MaxMemory is in bytes, so dividing by 1024 gives KB, the same unit as TotalPss. The
            // difference is then divided by 1024 to get MB: a 262144 KB limit with 102400 KB in
            // use logs 156.
            var appMaxMemInKb = Java.Lang.Runtime.GetRuntime().MaxMemory() / 1024f;

            var memInfo = new Debug.MemoryInfo();
            Debug.GetMemoryInfo(memInfo);
            var occupiedMem = memInfo.TotalPss;

            var availableMem = (appMaxMemInKb - occupiedMem) / 1024d;

            CYRINO.Mobile.Util.Logger.Debug($"Available memory: {availableMem}", LogLevel.DEBUG);
        }

        public static int GetStatusBarHeight()
        {
            var result = 0;
            // GetIdentifier returns 0 when the platform has no such dimension, and in that case
            // the method returns 0.
            var resourceId = Application.Context.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                result = Application.Context.Resources.GetDimensionPixelSize(resourceId);
            }
            return result;
        }

        public static int GetVersionCode()
        {
            var context = Application.Context;
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionCode;
        }
    }
}
