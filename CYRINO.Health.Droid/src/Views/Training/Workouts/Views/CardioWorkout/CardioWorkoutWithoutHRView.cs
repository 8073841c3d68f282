/*
 * Drives a cardio workout screen that has a favourite star in the menu, a route-tracking toggle
 * and a start button, and gates route tracking and starting on location permission and GPS.
 * OnCreateOptionsMenu finds the favourite item, binds its icon to the view model's IsFavorited and
 * runs one permission and GPS check. OnCreateView weakly subscribes to IsTrackRouteOn changes
 * until OnDestroyView, and OnStart and OnStop attach and detach the start click handler.
 * Permission requests carry codes 102 and 103, which skip the rationale step, and a decline for
 * route tracking switches tracking off.
 */
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.WeakSubscription;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.CardioWorkout
{
    /// <summary>
    /// This variant is used for workouts without heart-rate devices, so it has no device or zone
    /// handlers.
    /// </summary>
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true,
        Resource.Animation.abc_fade_in,
        Resource.Animation.abc_fade_out,
        Resource.Animation.abc_fade_in,
        Resource.Animation.abc_fade_out,
        int.MinValue, null, false)]
    [Register("lt.workout.droid.views.cardioworkout.CardioWorkoutWithoutHRView")]
    [MvxViewFor(typeof(CardioWorkoutWithoutHRViewModel))]
    public class CardioWorkoutWithoutHRView : BaseBackNavigationFragment<CardioWorkoutWithoutHRViewModel>
    {
        /// <summary>
        /// Request codes let the rationale and decline overrides tell which action asked for
        /// location permission: 102 is for route tracking and 103 is for starting the workout.
        /// </summary>
        private int TRACK_ROUTE_REQUEST_CODE = 102;
        private int START_WORKOUT_REQUEST_CODE = 103;
        /// <summary>
        /// Passed to CheckAndRequestForLocationPermissions as the text for a declined rationale,
        /// one per action.
        /// </summary>
        private readonly string DeclinedRationaleTrackRouteMessage = "You cannot tract your route until you grant location permissions.";
        private readonly string DeclinedRationaleStartWorkoutMessage = "You cannot start workout until you grant location permissions.";
        private IMenuItem _favoriteMenuAction;
        /// <summary>
        /// Holds the weak IsTrackRouteOn subscription from OnCreateView until OnDestroyView.
        /// </summary>
        private IDisposable _trackRoteBindingToken;

        protected override int? MenuId { get => CYRINO.Health.Droid.Resource.Menu.cardio_workout_view; }

        protected override int FragmentLayoutId { get; } = Resource.Layout.workout_cardio_main_view_without_hr;

        /// <summary>
        /// Bound one way from the view model's IsFavorited. The getter always returns true, and the
        /// setter only swaps the star icon, so it needs the menu item found in OnCreateOptionsMenu.
        /// </summary>
        public bool IsFavotired
        {
            get { return true; }
            set { _favoriteMenuAction.SetIcon(value ? Resource.Drawable.ic_star_enable : Resource.Drawable.ic_star_disable); }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            _favoriteMenuAction = menu.FindItem(CYRINO.Health.Droid.Resource.Id.action_favorite);

            // The binding is applied after the menu item is looked up, so the first value it
            // pushes already has an item to set.
            this.CreateBinding().For(v => v.IsFavotired).To<CardioWorkoutWithoutHRViewModel>(vm => vm.IsFavorited).Apply();

            // The permission and GPS check runs once when the menu is built, which covers route
            // tracking that is already on when the screen opens.
            if (CheckAndRequestForLocationPermissions(TRACK_ROUTE_REQUEST_CODE, null, DeclinedRationaleTrackRouteMessage))
            {
                IGPSChecker gPSChecker = Mvx.Resolve<IGPSChecker>();
                LocationServiceState locationServiceState = gPSChecker.Status;
                // The location dialog appears only when tracking is on and the checker's status is
                // anything other than Authorized.
                if (ViewModel.IsTrackRouteOn
                    && locationServiceState != LocationServiceState.Authorized)
                {
                    gPSChecker.ShowLocationDialog(ViewModel, true);
                }
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_favorite:
                    // The favourite item is consumed here; any other item falls through to the
                    // base handler.
                    FavoriteButton_Click();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            // Weak subscription; disposed in OnDestroyView.
            _trackRoteBindingToken = ViewModel.WeakSubscribe(() => ViewModel.IsTrackRouteOn, OnTrackRoute);

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // The null-conditional keeps OnDestroyView from throwing when no subscription was
            // made.
            _trackRoteBindingToken?.Dispose();
        }

        public override void OnStart()
        {
            base.OnStart();

            // Attached in OnStart and removed in OnStop, so the handler is present only while the
            // fragment is started and is never added twice.
            View.FindViewById<ButtonX>(Resource.Id.btn_start_workout).Click += StartWorkoutClick;
        }

        public override void OnStop()
        {
            base.OnStop();

            View.FindViewById<ButtonX>(Resource.Id.btn_start_workout).Click -= StartWorkoutClick;
        }

        private async void OnTrackRoute(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // A short delay lets the toggle change settle before permission or GPS dialogs are
            // shown.
            await Task.Delay(50);

            // When tracking turns on, permission and GPS status are checked; when it turns off,
            // the else branch may inform the user instead.
            if (ViewModel.IsTrackRouteOn)
            {
                if (CheckAndRequestForLocationPermissions(TRACK_ROUTE_REQUEST_CODE, null, DeclinedRationaleTrackRouteMessage))
                {
                    IGPSChecker gPSChecker = Mvx.Resolve<IGPSChecker>();
                    LocationServiceState locationServiceState = gPSChecker.Status;
                    if (ViewModel.IsTrackRouteOn
                        && locationServiceState != LocationServiceState.Authorized)
                    {
                        gPSChecker.ShowLocationDialog(ViewModel, true);
                    }
                }
            }
            else
            {
                // When tracking is turned off while GPS is still on, an information dialog is
                // shown; with permission missing, nothing is shown.
                if (CheckLocationPermissions())
                {
                    // In this branch the GPS provider is queried directly through the system
                    // LocationManager, not through IGPSChecker.Status.
                    LocationManager locationManager = (LocationManager)Context.GetSystemService(Android.Content.Context.LocationService);

                    if (locationManager.IsProviderEnabled(LocationManager.GpsProvider))
                    {
                        // Awaited, so the handler finishes only after the dialog is dismissed.
                        await ViewModel.AlertDialogService.ShowOkDialog(TrackRouteDialogResource.Title, TrackRouteDialogResource.Message, TrackRouteDialogResource.PositiveText);
                    }
                }
            }
        }

        protected void FavoriteButton_Click()
        {
            // Taps are ignored while the blocking loader is shown, so a favourite toggle in
            // progress is not run again.
            if (!ViewModel.ShowBlockingLoader)
            {
                ViewModel?.FavoriteCommand?.Execute();
            }
        }

        async void StartWorkoutClick(object sender, EventArgs e)
        {
            // Waits for the touch ripple to play before acting on the tap.
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            if (CheckAndRequestForLocationPermissions(START_WORKOUT_REQUEST_CODE, null, DeclinedRationaleStartWorkoutMessage))
            {
                // Here starting requires the GPS provider to be enabled whether or not route
                // tracking is on. The HR view instead switches tracking off and starts anyway.
                LocationManager locationManager = (LocationManager)Context.GetSystemService(Android.Content.Context.LocationService);

                // With permission granted but GPS off, the user is sent to the location dialog and
                // the workout is not started.
                if (locationManager.IsProviderEnabled(LocationManager.GpsProvider))
                {
                    ViewModel?.StartWorkoutCommand?.Execute();
                }
                else
                {
                    // The same location dialog call as the route-tracking path, with the view
                    // model and true.
                    Mvx.Resolve<IGPSChecker>().ShowLocationDialog(ViewModel, true);
                }
            }
        }

        protected override void ShowPermissionsRationale(int requestCode, string rationaleMessage, Action requestPermissions)
        {
            // Both codes skip the rationale and request permission directly; other codes use the
            // base behaviour.
            if (requestCode == TRACK_ROUTE_REQUEST_CODE
                || requestCode == START_WORKOUT_REQUEST_CODE)
            {
                // No rationale is shown for these codes, so the system permission prompt appears
                // straight away.
                requestPermissions?.Invoke();
            }
            else
            {
                base.ShowPermissionsRationale(requestCode, rationaleMessage, requestPermissions);
            }
        }

        /// <summary>
        /// Only a decline while asking to track the route resets the toggle. A decline when
        /// starting leaves the view model unchanged, and the workout simply does not start.
        /// </summary>
        protected override void OnRationaleDeclined(int requestCode)
        {
            if (requestCode == TRACK_ROUTE_REQUEST_CODE)
            {
                ViewModel.IsTrackRouteOn = false;
            }
        }

        /// <summary>
        /// Only forwards to the base class; any follow-up after a grant is left to the base
        /// handling.
        /// </summary>
        public override async void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
