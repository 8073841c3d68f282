// Stands in for Microsoft.AppCenter.Crashes.Crashes: handled errors are written to the log once the service is started.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            if (AppCenter.IsStarted(typeof(Crashes)))
                AppCenter.Log($"error {exception?.GetType().Name}: {exception?.Message}{AppCenter.Format(properties)}");
        }
    }
}
