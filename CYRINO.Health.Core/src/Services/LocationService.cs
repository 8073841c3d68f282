using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using MvvmCross.Platform;
using MvvmCross.Plugins.Location;

namespace CYRINO.Health.Core.Services
{
    /// <summary>
    /// The member's position for club distances, from the location watcher. A fix is kept for
    /// RefreshPeriod and shared by every instance.
    /// </summary>
    public class LocationService : ILocationService, IGpsSettingsListener
    {
        public enum LocationSettingsStep
        {
            None,
            LocationOff
        }

        private static readonly TimeSpan RefreshPeriod = TimeSpan.FromMinutes(5);

        /// <summary>
        /// LocationOff while the member has to turn location on before a position can be had.
        /// </summary>
        public static LocationSettingsStep ShouldChangeLocationSettings { get; set; }

        protected static LocationDataModel _lastLocation;
        protected static DateTime _lastUpdate;

        private ICommand _cancelCommand;

        public bool IsNeedToRefresh => _lastLocation == null || DateTime.UtcNow - _lastUpdate > RefreshPeriod;

        public void Init(ICommand cancelCommand)
        {
            _cancelCommand = cancelCommand;
        }

        /// <summary>
        /// Without authorization the member is prompted on the supplied thread and the result is
        /// null; otherwise the kept fix, or a new one from the watcher. Failures give null.
        /// </summary>
        public virtual Task<LocationDataModel> GetCurrentLocation(
            Action<Action> runThreadAction,
            CancellationToken token,
            Action authorizeHandler = null,
            Action cancelHandler = null)
        {
            var tcs = new TaskCompletionSource<LocationDataModel>();

            if (Mvx.TryResolve(out IGPSChecker gpsChecker))
            {
                var locationServiceState = gpsChecker.Status;
                if (locationServiceState != LocationServiceState.Authorized)
                {
                    runThreadAction(
                        () =>
                        {
                            switch (locationServiceState)
                            {
                                case LocationServiceState.NotDetermined:
                                    gpsChecker.CheckStatus(authorizeHandler, cancelHandler);
                                    break;
                                case LocationServiceState.SwitchedOff:
                                    gpsChecker.ShowLocationDialog(this, false);
                                    break;
                                default:
                                    if (AppRes.Platform == PlatformType.iOS)
                                    {
                                        gpsChecker.ShowLocationDialog(this, false);
                                    }

                                    break;
                            }
                        });
                    ShouldChangeLocationSettings = LocationSettingsStep.LocationOff;
                    tcs.TrySetResult(null);
                    return tcs.Task;
                }
            }

            ShouldChangeLocationSettings = LocationSettingsStep.None;
            if (!IsNeedToRefresh)
            {
                tcs.TrySetResult(_lastLocation);
                return tcs.Task;
            }

            var watcher = Mvx.Resolve<IMvxLocationWatcher>();
            token.Register(() =>
            {
                watcher.Stop();
                tcs.TrySetResult(null);
            });

            runThreadAction(
                () =>
                {
                    try
                    {
                        watcher.Start(new MvxLocationOptions(),
                            location =>
                            {
                                watcher.Stop();
                                _lastLocation = new LocationDataModel(location);
                                _lastUpdate = DateTime.UtcNow;
                                tcs.TrySetResult(_lastLocation);
                            },
                            error =>
                            {
                                watcher.Stop();
                                tcs.TrySetResult(null);
                            });
                    }
                    catch (Exception e)
                    {
                        // Play services too old to give a position: the member is told to update them.
                        if (e.Message == "SERVICE_VERSION_UPDATE_REQUIRED")
                        {
                            Mvx.Resolve<IToastHelper>().ShowMessage("Google play services out of date. Please update them from play market", ToastType.Default);
                        }

                        tcs.TrySetResult(null);
                    }
                });

            return tcs.Task;
        }

        /// <summary>
        /// The platform opens the settings; the step stays LocationOff until a position is asked
        /// for again.
        /// </summary>
        public void GoToSettings()
        {
        }

        public void CancelSettings()
        {
            ShouldChangeLocationSettings = LocationSettingsStep.None;
            _cancelCommand?.Execute(null);
        }
    }
}
