/*
 * Reports whether location can be used and prompts the user to switch it on. GpsEnabled counts
 * location as on when either the GPS or the network provider is enabled. CheckStatus looks only at
 * that, while Status also checks, and may request, the coarse and fine location permissions.
 * ShowLocationDialog keeps the listener in a field so the button callbacks can report the user's
 * choice, and Dispose clears it so later callbacks do nothing.
 */
using Android.App;
using Android.Content;
using Android.Locations;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using static CYRINO.Health.Core.Resources.AppRes;
using Android.Support.V7.App;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using System;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Droid.Services
{
    using Java.Lang;

    public class GpsChecker : Java.Lang.Object, IGPSChecker
    {
        private IGpsSettingsListener _listener;

        private bool GpsEnabled
        {
            get
            {
                // The location manager is fetched on every read, so the value follows the current
                // system settings.
                var locationManager = (LocationManager)Application.Context.GetSystemService(Context.LocationService);
                return locationManager.IsProviderEnabled(LocationManager.GpsProvider) ||
                       locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
            }
        }

        public void ShowLocationDialog(IGpsSettingsListener listener, bool cardioWorkout = false)
        {
            try
            {
                // cardioWorkout only picks the message text; the dialog behaves the same either
                // way.
                var message = cardioWorkout
                        ? NoAccessDialogViewModelResources.NoAccessToLocationServicesMessage
                        : NoAccessDialogViewModelResources.GPSDisabledMessageAndroid;
                _listener = listener;
                // Not cancelable, so back or an outside tap cannot dismiss it; the user must
                // choose Settings or Cancel, and the listener is told about either one.
                new Android.Support.V7.App.AlertDialog.Builder(Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity,
                        Resource.Style.AlertDialogTheme)
                    .SetMessage(message)
                    .SetTitle("Location Services Disabled")
                    .SetCancelable(false)
                    .SetPositiveButton(Strings.Settings, (sender, args) =>
                    {
                        _listener?.GoToSettings();
                        var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                        // The settings screen is started from the application context, which is
                        // not an activity, and Android requires the new-task flag in that case.
                        intent.AddFlags(ActivityFlags.NewTask);
                        Application.Context.StartActivity(intent);
                    })
                    .SetNegativeButton(Strings.Cancel, (sender, args) => { _listener?.CancelSettings(); })
                    .Show();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Reading this may show the system permission prompt. It returns Denied until the
        /// user grants access. SwitchedOff is returned without asking when both providers are disabled.
        /// </summary>
        public LocationServiceState Status
        {
            get
            {
                if (!GpsEnabled)
                {
                    return LocationServiceState.SwitchedOff;
                }

                var checker = new SelfPermissionChecker();
                var permissions = new System.Collections.Generic.List<string>
                {
                    Android.Manifest.Permission.AccessCoarseLocation,
                    Android.Manifest.Permission.AccessFineLocation
                };
                // Authorized needs both coarse and fine; any that are missing are requested under
                // the LocationService request code.
                var isPermissionGranted = checker.CheckAndRequestSelfPermission(permissions, (int)PermissionType.LocationService);
                return isPermissionGranted ? LocationServiceState.Authorized : LocationServiceState.Denied;
            }
        }
        /// <summary>
        /// Checks the current status of location services on the user's device
        /// </summary>
        /// <returns>A LocationServicesState based on the services availability</returns>
        public LocationServiceState CheckStatus(System.Action authorizeHandler = null, System.Action cancelHandler = null)
        {
            // Unlike Status, this never checks or requests permissions, so Authorized here only
            // means that a provider is on.
            return GpsEnabled ? LocationServiceState.Authorized : LocationServiceState.SwitchedOff;
        }
        
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                _listener = null;
            }
        }
    }
}
