using Android.Content;
using Android.Locations;
using Android.Net;
using Android.Views;
using CYRINO.ProgramService.Dto;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    using Core = CYRINO.Health.Core.Interfaces;
    public class ExternalMaps : Core.IExternalMaps
    {
        /// <summary>
        /// The address is URI-encoded and used as the query. The coordinates are written with a
        /// decimal point, whatever the device language.
        /// </summary>
        public void OpenMap(double latitude, double longitude, string address)
        {
            var gmmIntentUri = Uri.Parse(System.FormattableString.Invariant($"geo:{latitude},{longitude}?q={Uri.Encode(address)}"));
            var mapIntent = new Intent(Intent.ActionView, gmmIntentUri);
            // The package is pinned, so only that maps app can handle this intent. If it is not
            // installed, StartActivity throws ActivityNotFoundException.
            mapIntent.SetPackage("com.google.android.apps.maps");

            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            activity.StartActivity(mapIntent);
        }
    }
}
