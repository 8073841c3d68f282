/*
 * A fragment for a cardio workout that shows its pages in a view pager with a tab strip and ties
 * the view model to the fragment lifecycle. The pager adapter picks a map page or a tracking page
 * for each item, and the tabs show only when route tracking is on. Resume and pause switch the
 * view model between foreground and background mode and set or clear keep-screen-on. The IsStarted
 * and IsEnded setters start or stop the heart rate service. If route tracking is on but the
 * location permission check fails, the screen closes itself.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Services;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.CardioWorkout
{
    [MvxFragmentX(typeof(Core.Modules.Main.ViewModels.Home.RootNavigationViewModel), Resource.Id.content_frame, true)]
    [Register("lt.workout.droid.views.cardioworkout.CardioTrackingTabView")]
    [MvxViewFor(typeof(CardioTrackingTabViewModel))]
    public class CardioTrackingTabView : BaseBackNavigationFragment<CardioTrackingTabViewModel>
    {
        private GpsStatusReceiver _gpsStatusReceiver;
        View _root;
        BindableViewPager _pager;
        TabLayout _toolbarTabs;
        protected override int? MenuId => Resource.Menu.menu_without_colors;

        /// <summary>
        /// The settings menu item opens settings through the view model; other items go to the base
        /// handling.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.settings)
            {
                OnSettingsClick();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public bool IsStarted
        {
            get
            {
                return ViewModel.IsStarted;
            }
            // Only true has an effect, starting the heart rate service. The getter reads the view
            // model, not the value that was set.
            set
            {
                if (value)
                {
                    Context.StartService(new Intent(Context, typeof(HeartRateService)));
                }
            }
        }

        public bool IsEnded
        {
            get
            {
                return ViewModel.IsEnded;
            }
            // Setting true stops the heart rate service, and false is ignored.
            set
            {
                if (value)
                {
                    Context.StopService(new Intent(Context, typeof(HeartRateService)));
                }
            }
        }

        protected override int FragmentLayoutId => Resource.Layout.cardio_tracking_tab_view;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _root = base.OnCreateView(inflater, container, savedInstanceState);
            _pager = _root.FindViewById<BindableViewPager>(Resource.Id.cardio_tracking_pager);
            // Passing the fragment's binding context binds the pages against the same view model
            // context.
            _pager.Adapter = new CardioTrackingAdapter(Context, (IMvxAndroidBindingContext)BindingContext);

            _toolbarTabs = _root.FindViewById<TabLayout>(Resource.Id.tabLayout);
            // Ties the tabs to the pager pages so tab selection follows paging.
            _toolbarTabs.SetupWithViewPager(_pager);

            return _root;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // Runs after OnCreateView, so _toolbarTabs is already set.
            if (ViewModel.IsTrackRouteOn)
            {
                _toolbarTabs.Visibility = ViewStates.Visible;
            }
            else
            {
                _toolbarTabs.Visibility = ViewStates.Gone;
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            if (ViewModel != null)
            {
                ViewModel.RunInForegroundModeCommand.Execute();
            }
            // Applied on every resume because OnPause clears the flag.
            if (ViewModel.ShouldKeepScreenOn)
            {
                Activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }
        }
        public override void OnPause()
        {
            base.OnPause();
            Activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            if (ViewModel != null)
            {
                ViewModel.RunInBackgroundModeCommand.Execute();
            }
        }

        public override void OnStart()
        {
            base.OnStart();
            if (ViewModel.IsTrackRouteOn)
            {
                if (!CheckLocationPermissions())
                {
                    using (Handler h = new Handler(Looper.MainLooper))
                    {
                        // Close is posted to the main looper so it runs after OnStart returns, not
                        // inside the lifecycle callback.
                        h.Post(() => ViewModel.Close());
                    }
                }
            }
        }

        protected void OnSettingsClick()
        {
            ViewModel.ShowSettings.Execute();
        }
    }
}
