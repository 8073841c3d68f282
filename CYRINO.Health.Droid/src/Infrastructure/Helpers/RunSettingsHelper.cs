/*
 * Opens the system Wi-Fi settings or location-source settings screen from the current top
 * activity. Both use StartActivityForResult with request code 1, so the activity's result callback
 * gets the same code whichever screen was opened.
 */
using Android.Content;
using CYRINO.Health.Core.Services.Interfaces;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public class RunSettingsHelper : IRunSettingsHelper
    {
        public void RunWifiSettings()
        {
            var intent = new Intent(Android.Provider.Settings.ActionWifiSettings);
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            activity.StartActivityForResult(intent, 1);
        }

        public void RunLocationsSettings()
        {
            var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            activity.StartActivityForResult(intent, 1);
        }
    }
}
