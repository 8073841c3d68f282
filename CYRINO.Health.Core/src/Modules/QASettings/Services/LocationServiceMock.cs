/*
 * Returns a fixed position instead of the device location when the QA location switch is on, while
 * still going through the GPS permission checks of the real service. The result is delivered
 * through a TaskCompletionSource that completes inside the action passed to runThreadAction, and
 * it updates the inherited cached location and time. Callers get null rather than an exception
 * when permission is missing or building the location fails.
 */
using System;

using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Services;
using MvvmCross.Platform;
using MvvmCross.Plugins.Location;

namespace CYRINO.Health.Core.Modules.QASettings.Services
{
    using Enums = CYRINO.Health.Core.Enums;

    public class LocationServiceMock : LocationService
    {
        public override Task<LocationDataModel> GetCurrentLocation(
            Action<Action> runThreadAction,
            CancellationToken token,
            Action authorizeHandler = null,
            Action cancelHandler = null)
        {
            if (CYRINO.Health.Core.QASettings.IsMockLocationsOn)
            {
                return GetCurrentLocationMock(runThreadAction, token, authorizeHandler, cancelHandler);
            }

            return base.GetCurrentLocation(runThreadAction, token, authorizeHandler, cancelHandler);
        }

        private Task<LocationDataModel> GetCurrentLocationMock(
            Action<Action> runThreadAction,
            CancellationToken token,
            Action authorizeHandler = null,
            Action cancelHandler = null)
        {
            var tcs = new TaskCompletionSource<LocationDataModel>();

            var locationServiceState = Enums.LocationServiceState.NotDetermined;
            // Without a registered IGPSChecker the permission check is skipped and the fixed
            // location is returned.
            if (Mvx.TryResolve(out IGPSChecker gpsChecker))
            {
                locationServiceState = gpsChecker.Status;
                if (locationServiceState != Enums.LocationServiceState.Authorized)
                {
                    // The prompt runs through the caller's thread action, but the task is
                    // completed with null right away, not after the user answers.
                    runThreadAction(
                        () =>
                        {
                            switch (locationServiceState)
                            {
                                case Enums.LocationServiceState.NotDetermined:
                                    gpsChecker.CheckStatus(authorizeHandler, cancelHandler);
                                    break;
                                case Enums.LocationServiceState.SwitchedOff:
                                    gpsChecker.ShowLocationDialog(this, false);
                                    break;
                                // Any other non-authorized state shows the dialog only on iOS; on
                                // other platforms nothing is shown.
                                default:
                                    if (AppRes.Platform == PlatformType.iOS)
                                    {
                                        gpsChecker.ShowLocationDialog(this, false);
                                    }

                                    break;
                            }
                        });
                    LocationService.ShouldChangeLocationSettings =
                        LocationService.LocationSettingsStep.LocationOff;
                    tcs.TrySetResult(null);
                    return tcs.Task;
                }
            }

            LocationService.ShouldChangeLocationSettings =
                LocationService.LocationSettingsStep.None;

            // The task finishes only when runThreadAction runs this delegate; the cancellation
            // token is not observed.
            runThreadAction(
                () =>
                {
                    try
                    {
                        var locationDataModel = new LocationDataModel(
                            new MvxGeoLocation
                            {
                                Coordinates = { Longitude = -93.258133, Latitude = 44.986656 }
                            });

                        // Stores the result in the inherited cache fields together with the
                        // current UTC time.
                        _lastLocation = locationDataModel;
                        _lastUpdate = DateTime.UtcNow;
                        tcs.TrySetResult(locationDataModel);
                    }
                    catch (Exception e)
                    {
                        // Only this message text triggers a toast; any other exception is turned
                        // into a null result without notice.
                        if (e.Message == "SERVICE_VERSION_UPDATE_REQUIRED")
                        {
                            MvvmCross.Platform.Mvx.Resolve<IToastHelper>().ShowMessage("Google play services out of date. Please update them from play market", Enums.ToastType.Default);
                        }

                        // TrySetResult keeps the task from faulting and does nothing if it was
                        // already completed.
                        tcs.TrySetResult(null);
                    }
                });

            return tcs.Task;
        }
    }
}
