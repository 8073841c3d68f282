/*
 * Reports whether Google Play services are usable on this device. Any result other than success is
 * logged and returns false. The log message tells apart an error the user could resolve from a
 * device that is not supported, and no resolution dialog is shown.
 */
using Android.Content;
using Android.Gms.Common;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public class GooglePlayServiceChecker
    {
        public static bool CheckPlayServices(Context context)
        {
            var googleApiAvailability = GoogleApiAvailability.Instance;
            var resultCode = googleApiAvailability.IsGooglePlayServicesAvailable(context);
            if (resultCode != ConnectionResult.Success)
            {
                Logger.Debug(googleApiAvailability.IsUserResolvableError(resultCode)
                    ? "User recoverable error" 
                    : "This device is not supported for google play services");

                return false;
            }

            return true;
        }
    }
}
