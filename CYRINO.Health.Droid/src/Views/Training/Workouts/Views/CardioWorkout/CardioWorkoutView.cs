/*
 * Fragment for setting up and starting a cardio workout, shown in the content frame with the
 * workout_cardio_main_view layout. It binds the favorite toolbar icon to the view model and
 * forwards taps on the start button and settings rows to view-model commands. Click handlers are
 * attached in OnStart and removed in OnStop, and a weak subscription to IsTrackRouteOn lives from
 * OnCreateView to OnDestroyView. Actions that need location go through
 * CheckAndRequestForLocationPermissions with one of three request codes; for those codes
 * permissions are requested without a rationale, and a declined track-route request turns route
 * tracking off.
 */
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using CYRINO.Health.Droid.Views.Training.Workouts.Services;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;
using MvvmCross.Platform.WeakSubscription;
using System;
using System.ComponentModel;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.CardioWorkout
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true,
        Resource.Animation.abc_fade_in,
        Resource.Animation.abc_fade_out,
        Resource.Animation.abc_fade_in,
        Resource.Animation.abc_fade_out,
        int.MinValue, null, false)]
    [Register("lt.workout.droid.views.cardioworkout.CardioWorkoutView")]
    public class CardioWorkoutView : BaseBackNavigationFragment<CardioWorkoutViewModel>
    {
        /// <summary>
        /// Request codes tell which action asked for location permission, so the rationale and
        /// decline handlers below can react per action; each value must differ from the others.
        /// </summary>
        private int DEVICE_REQUEST_CODE = 101;
        private int TRACK_ROUTE_REQUEST_CODE = 102;
        private int START_WORKOUT_REQUEST_CODE = 103;
        private readonly string DeclinedRationaleMessage = "You cannot pair an external device until you grant location permissions.";
        private readonly string DeclinedRationaleTrackRouteMessage = "You cannot tract your route until you grant location permissions.";
        private readonly string DeclinedRationaleStartWorkoutMessage = "You cannot start workout until you grant location permissions.";

        /// <summary>
        /// Subscription to IsTrackRouteOn changes, created in OnCreateView and disposed in
        /// OnDestroyView.
        /// </summary>
        private IDisposable _token;
        protected override int? MenuId { get => CYRINO.Health.Droid.Resource.Menu.cardio_workout_view; }
        /// <summary>
        /// Favorite toolbar item, looked up in OnCreateOptionsMenu; the IsFavotired setter
        /// dereferences it, so no value may be pushed before the menu exists.
        /// </summary>
        private IMenuItem _favoriteMenuAction;

        protected override int FragmentLayoutId { get; } = Resource.Layout.workout_cardio_main_view;

        /// <summary>
        /// Binding target only: the setter swaps the star icon between enabled and disabled, while
        /// the getter returns true regardless of the icon.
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

            // The binding is created after the item lookup, so the first value it pushes can
            // already set the icon.
            this.CreateBinding().For(v => v.IsFavotired).To<CardioWorkoutViewModel>(vm => vm.IsFavorited).Apply();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The favorite item is consumed here; every other item falls through to the base
                // handler.
                case Resource.Id.action_favorite:
                    FavoriteButton_Click();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            // OnTrackRoute runs whenever the view model reports an IsTrackRouteOn change; a weak
            // subscription keeps the view model from holding the fragment alive.
            _token = ViewModel.WeakSubscribe(() => ViewModel.IsTrackRouteOn, OnTrackRoute); 

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            _token.Dispose();
        }

        public override void OnStart()
        {
            base.OnStart();

            // Handlers are added on each start and removed in OnStop, so a tap fires once even
            // after the fragment is stopped and restarted.
            View.FindViewById<ButtonX>(Resource.Id.btn_start_workout).Click += BtnStartWorkout_Click;
            View.FindViewById<RelativeLayoutX>(Resource.Id.rl_external_devices).Click += RlExternalDevices_Click;
            View.FindViewById<RelativeLayoutX>(Resource.Id.rl_zone_profiles).Click += RlZoneProfiles_Click;
            View.FindViewById<LinearLayoutX>(Resource.Id.ll_general_settings).Click += LlGeneralSettings_Click;
            View.FindViewById<RelativeLayoutX>(Resource.Id.rl_activity_type).Click += RlActivityType_Click;
        }

        public override void OnStop()
        {
            base.OnStop();

            View.FindViewById<ButtonX>(Resource.Id.btn_start_workout).Click -= BtnStartWorkout_Click;
            View.FindViewById<RelativeLayoutX>(Resource.Id.rl_external_devices).Click -= RlExternalDevices_Click;
            View.FindViewById<RelativeLayoutX>(Resource.Id.rl_zone_profiles).Click -= RlZoneProfiles_Click;
            View.FindViewById<LinearLayoutX>(Resource.Id.ll_general_settings).Click -= LlGeneralSettings_Click;
            View.FindViewById<RelativeLayoutX>(Resource.Id.rl_activity_type).Click -= RlActivityType_Click;
        }

        /// <summary>
        /// Runs on every IsTrackRouteOn change, whether on or off. Only when the permission check
        /// passes, tracking is now on, and location services are not authorized does it ask the GPS
        /// checker to show its location dialog.
        /// </summary>
        private void OnTrackRoute(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            IGPSChecker gPSChecker = Mvx.Resolve<IGPSChecker>();

            if (CheckAndRequestForLocationPermissions(TRACK_ROUTE_REQUEST_CODE, null, DeclinedRationaleTrackRouteMessage))
            {
                LocationServiceState locationServiceState = gPSChecker.Status;
                if (ViewModel.IsTrackRouteOn
                    && locationServiceState != LocationServiceState.Authorized)
                {
                    gPSChecker.ShowLocationDialog(ViewModel, true);
                }
            }
        }

        protected void FavoriteButton_Click()
        {
            // Taps are ignored while the blocking loader is showing, so favorite cannot be toggled
            // during a running operation.
            if (!ViewModel.ShowBlockingLoader)
            {
                ViewModel?.FavoriteCommand?.Execute();
            }
        }

        async void RlExternalDevices_Click(object sender, EventArgs e)
        {
            // Each row handler awaits the tap animation delay before running its command.
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            // Device pairing proceeds only once location permission is granted.
            if (CheckAndRequestForLocationPermissions(DEVICE_REQUEST_CODE, null, DeclinedRationaleMessage))
            {
                ViewModel?.ExternalDevicesCommand.Execute();
            }
        }

        async void RlZoneProfiles_Click(object sender, EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            ViewModel?.SelectZoneProfileCommand?.Execute();
        }

        async void LlGeneralSettings_Click(object sender, EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            ViewModel?.GeneralSettingsCommand?.Execute();
        }

        async void RlActivityType_Click(object sender, EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            ViewModel?.SelectActivityCommand?.Execute();
        }

        async void BtnStartWorkout_Click(object sender, EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);

            if (CheckAndRequestForLocationPermissions(START_WORKOUT_REQUEST_CODE, null, DeclinedRationaleStartWorkoutMessage))
            {
                // If tracking is on but location is not authorized, tracking is switched off so
                // the workout starts without a route. That change also fires OnTrackRoute, which
                // then sees IsTrackRouteOn false and shows no dialog.
                if (ViewModel.IsTrackRouteOn
                    && Mvx.Resolve<IGPSChecker>().Status != LocationServiceState.Authorized)
                {
                    ViewModel.IsTrackRouteOn = false;
                }

                ViewModel?.StartWorkoutCommand?.Execute();
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // Device state is rechecked each time the fragment resumes.
            ViewModel.CheckDevice();
        }

        /// <summary>
        /// For this fragment's three request codes no rationale is shown and the permission request
        /// runs at once; other codes get the base behavior.
        /// </summary>
        protected override void ShowPermissionsRationale(int requestCode, string rationaleMessage, Action requestPermissions)
        {
            if (requestCode == DEVICE_REQUEST_CODE
                || requestCode == TRACK_ROUTE_REQUEST_CODE
                || requestCode == START_WORKOUT_REQUEST_CODE)
            {
                requestPermissions?.Invoke();
            }
            else
            {
                base.ShowPermissionsRationale(requestCode, rationaleMessage, requestPermissions);
            }
        }

        /// <summary>
        /// Only the track-route code reacts, turning tracking off so the toggle matches the missing
        /// permission; declines for the other two codes do nothing here and do not reach the base.
        /// </summary>
        protected override void OnRationaleDeclined(int requestCode)
        {
            if (requestCode == TRACK_ROUTE_REQUEST_CODE)
            {
                ViewModel.IsTrackRouteOn = false;
            }
        }

        /// <summary>
        /// Only forwards to the base implementation.
        /// </summary>
        public override async void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
