/*
 * Shows a recap of a cardio workout: its notes, a list of locations that is revealed once activity
 * results have loaded, and, when the route was tracked, a map with the route drawn as a line plus
 * start and finish markers. OnCreateView finds the views, binds two view-model flags to
 * setter-only properties, and attaches a child map fragment whose map arrives later through
 * OnMapReady. The list is set up only after a global layout pass has happened and the view model
 * reports results loaded without failure. The layoutedOnce and timeLineIsSetup fields gate this,
 * so it runs once per created view whichever event comes last. The map route is drawn in
 * OnMapReady, the camera is fitted in OnMapLoaded, and OnDestroyView detaches the map callbacks.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Cardio;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using MvvmCross.Binding.BindingContext;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Util;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.frameRootContent, true)]
    [Register("lt.workout.droid.views.workouts.recap.CardioWorkoutWithoutHRRecapView")]
	[MvxViewFor(typeof(CardioWorkoutWithoutHRRecapViewModel))]
    public class CardioWorkoutWithoutHRRecapView : BaseBackNavigationFragment<CardioWorkoutWithoutHRRecapViewModel>,
        ViewTreeObserver.IOnGlobalLayoutListener,
        IOnMapReadyCallback, CusomMapFragment.IMapOnTouchListener,
        GoogleMap.IOnMapLoadedCallback
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_workout_cardio_without_hr_recap;

        /// <summary>
        /// A null id means no history menu, and OnCreateOptionsMenu checks this same property, so
        /// in that case no menu items are looked up or bound.
        /// </summary>
        protected override int? MenuId
        {
            get
            {
                if (!this.ViewModel.Parameter.ShowAdditionalOptions)
                    return null;

                return Resource.Menu.history_menu;
            }
        }
        /// <summary>
        /// Used by OnTouch so that drags on the map are not taken over by this scroll view.
        /// </summary>
        private ScrollView _svScroll;

        LinearLayout llLoading;
        LinearLayout routeviewContainer;
        ProgressBar pbLoading;
        TextViewX tvTimelineLoading;
        MvxListView lvLocationsInfo;

        /// <summary>
        /// Both flags are reset in Init for each created view, so the list is set up again after
        /// the view is recreated.
        /// </summary>
        bool layoutedOnce = false;
        bool timeLineIsSetup = false;

        GoogleMap _map;

        CusomMapFragment _routeView;

        protected override int? ScrollingViewGroupId { get; set; } = Resource.Id.scrollGroupIdCardioWorkoutWithoutHRRecap;

        IMenuItem _favoriteMenuAction;

        /// <summary>
        /// Binding target for the view model's IsFavorited; the setter only swaps the menu icon, so
        /// _favoriteMenuAction must already be assigned when the binding first pushes a value.
        /// </summary>
        public bool IsFavotired
        {
            get => true; set
            {
                _favoriteMenuAction.SetIcon(value ? Resource.Drawable.ic_favorite : Resource.Drawable.ic_favorite_stroke);
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            if (MenuId.HasValue)
            {
                _favoriteMenuAction = menu.FindItem(Resource.Id.history_favorite_Menu_Action);

                // The binding is created after the favorite item is found, so the setter's first
                // call has an item to update.
                this.CreateBinding(this)
                 .For(v => v.IsFavotired)
                 .To((CardioWorkoutWithoutHRRecapViewModel vm) => vm.IsFavorited)
                 .Apply();

                if (!ViewModel.Parameter.ShowViewHistory)
                    menu.FindItem(Resource.Id.history_view_Menu_Action).SetVisible(false);

                // Manual workouts hide repeat and favorite whatever the parameter says.
                if (!ViewModel.Parameter.ShowRepeatWorkout || this.ViewModel.IsManualWorkout)
                    menu.FindItem(Resource.Id.history_repeat_Menu_Action).SetVisible(false);

                if (!ViewModel.Parameter.ShowFavoriteIcon || this.ViewModel.IsManualWorkout)
                    menu.FindItem(Resource.Id.history_favorite_Menu_Action).SetVisible(false);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.history_favorite_Menu_Action)
            {
                // The command is posted to the view's queue, so it runs after this menu callback
                // has returned true.
                View.Post(() =>
                {
                    this.ViewModel.FavoriteCommand.Execute(null);
                });
                return true;
            }
            if (item.ItemId == Resource.Id.history_repeat_Menu_Action)
            {
                View.Post(() =>
                {
                    this.ViewModel.RepeatCommand.Execute(null);
                });
                return true;
            }
            if (item.ItemId == Resource.Id.history_view_Menu_Action)
            {
                View.Post(() =>
                {
                    this.ViewModel.HistoryCommand.Execute(null);
                });
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Binding sink: only a pushed true triggers work, a false value is ignored.
        /// </summary>
        public bool ActivityResultsLoaded
        {
            set
            {
                if (value == true)
                {
                    ShowActivityResults();
                }
            }
            get { return false; }
        }

        /// <summary>
        /// Like ActivityResultsLoaded, only a pushed true shows the failure text.
        /// </summary>
        public bool ActivityResultsLoadFailed
        {
            set
            {
                if (value == true)
                {
                    ShowLoadingErrorForActivityResults();
                }
            }
            get { return false; }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            Init(view);
            Bind();

            // The map fragment is reused across view recreation through ??, and it is added only
            // when not already added, so it is never attached twice; GetMapAsync later calls
            // OnMapReady.
            if (this.ViewModel.TrackRoute)
            {
                _routeView = _routeView ?? new CusomMapFragment();
                _routeView.SetListener(this);
                _routeView.GetMapAsync(this);
                if (!_routeView.IsAdded)
                {
                    var transaction = ChildFragmentManager.BeginTransaction();
                    transaction.Add(Resource.Id.routeviewContainer, _routeView, "routeView");
                    transaction.Commit();
                }
            }

            return view;
        }

        void Init(View view)
        {
            layoutedOnce = false;
            timeLineIsSetup = false;

            var workoutNotesTitle = view.FindViewById<TextViewX>(Resource.Id.workoutNotestitleTextView);
            workoutNotesTitle.Text = AppRes.Strings.WorkoutNotes;

            // With empty notes both the notes title and the notes label are hidden.
            if (ViewModel.Notes.IsEmpty())
            {
                workoutNotesTitle.Visibility = ViewStates.Gone;
                view.FindViewById<TextViewX>(Resource.Id.workoutNoteLabel).Visibility = ViewStates.Gone;
            }

            view.FindViewById<TextViewX>(Resource.Id.configure_heartrate_measuring_title).Text = AppRes.Strings.WorkoutHighlights;

            llLoading = view.FindViewById<LinearLayout>(Resource.Id.configure_heartrate_progress_bar_container);
            pbLoading = view.FindViewById<Android.Widget.ProgressBar>(Resource.Id.configure_heartrate_progress_bar);
            tvTimelineLoading = view.FindViewById<TextViewX>(Resource.Id.loadProgressTimelineLabel);
            tvTimelineLoading.Text = AppRes.Strings.WorkoutTimelineIsLoading;

            lvLocationsInfo = view.FindViewById<MvxListView>(Resource.Id.lv_locations);
            routeviewContainer = view.FindViewById<LinearLayout>(Resource.Id.routeviewContainer);
            _svScroll = view.FindViewById<ScrollView>(Resource.Id.scrollGroupIdCardioWorkoutWithoutHRRecap);
        }

        public override void OnStart()
        {
            base.OnStart();

            // Removing before adding keeps exactly one registration of this listener.
            View.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            View.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        public override void OnStop()
        {
            base.OnStop();

            View.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
        }

        /// <summary>
        /// Runs on every layout pass while registered; after the first successful setup
        /// ShowActivityResults returns at once.
        /// </summary>
        public void OnGlobalLayout()
        {
            layoutedOnce = true;
            ShowActivityResults();
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            _map = googleMap;
            _map.SetOnMapLoadedCallback(this);
            // A line needs at least two points, so a route with zero or one point draws nothing
            // here.
            if (ViewModel.TrackRoute && ViewModel.Route.Count > 1)
            {
                UpdateMap();
            };
        }

        void UpdateMap()
        {
            // Clearing first removes any earlier line and markers, so a redraw does not stack
            // them.
            _map.Clear();

            var rectLine = new PolylineOptions();
            rectLine.InvokeColor(new Android.Graphics.Color(44, 44, 44));
            rectLine.InvokeWidth(GetPolyLineWidth());
            // The points keep the route's order, so the line follows the path as recorded.
            rectLine.AddAll(new Java.Util.ArrayList(ViewModel.Route.Select(r => new LatLng(r.Latitude, r.Longitude)).ToArray()));

            _map.AddPolyline(rectLine);

            LatLng start = new LatLng(ViewModel.Route.First().Latitude, ViewModel.Route.First().Longitude);
            LatLng finish = new LatLng(ViewModel.Route.Last().Latitude, ViewModel.Route.Last().Longitude);

            // An anchor of (0.5, 1.0) puts the bottom centre of each icon on its coordinate.
            var markerOptions = new MarkerOptions()
                    .SetPosition(start)
                    .SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.map_beacon_blue)).Anchor(0.5f, 1.0f);
            var markerOptions2 = new MarkerOptions()
                .SetPosition(finish)
                .SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.map_end)).Anchor(0.5f, 1.0f);

            _map.AddMarker(markerOptions);
            _map.AddMarker(markerOptions2);
        }

        float GetPolyLineWidth()
        {
            // Converts 5 dp to pixels for the current screen; for example a density of 2.0 gives a
            // 10 px line.
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, 5F, this.Resources.DisplayMetrics);
        }

        /// <summary>
        /// Returns the smallest latitude and longitude, the south-west corner. LatLngBounds expects
        /// south-west first, so this pairs with GetNorthEast.
        /// </summary>
        LatLng GetSouthWest()
        {
            var southLat = ViewModel.Route.Min(c => c.Latitude);
            var westLong = ViewModel.Route.Min(c => c.Longitude);
            return new LatLng(southLat, westLong);
        }

        /// <summary>
        /// Takes the largest latitude and longitude; for points (54.6, 25.2) and (54.7, 25.3) it
        /// gives (54.7, 25.3), and GetSouthWest gives (54.6, 25.2).
        /// </summary>
        LatLng GetNorthEast()
        {
            var northLat = ViewModel.Route.Max(c => c.Latitude);
            var eastLong = ViewModel.Route.Max(c => c.Longitude);
            return new LatLng(northLat, eastLong);
        }

        void ShowActivityResults()
        {
            // Waits for the first layout pass and runs only once, so both the binding setter and
            // OnGlobalLayout can call this safely in either order.
            if (!layoutedOnce || timeLineIsSetup) return;

            // While results are missing or have failed, the loading container stays visible.
            if (ViewModel == null || !ViewModel.ActivityResultsLoaded || ViewModel.ActivityResultsLoadFailed)
                return;

            // The list is sized only here, after layout and with the results present.
            UIHelper.ExpandListViewToFullHeight(lvLocationsInfo);

            timeLineIsSetup = true;
            llLoading.Visibility = ViewStates.Gone;

            Animations.AnimateAlphaToZero(llLoading, () =>
            {
                llLoading.Visibility = ViewStates.Gone;
            });
        }

        void ShowLoadingErrorForActivityResults()
        {
            // A failure reported after results have already loaded is ignored.
            if (ViewModel == null || ViewModel.ActivityResultsLoaded)
            {
                return;
            }
            // Only the spinner is hidden; the container stays so that the failure text is visible.
            pbLoading.Visibility = ViewStates.Gone;
            tvTimelineLoading.Text = AppRes.Strings.WorkoutTimelineLoadFailed;
        }

        void Bind()
        {
            // Called from OnCreateView after Init, so when the binding pushes its first values the
            // setters find the views already assigned.
            var set = this.CreateBindingSet<CardioWorkoutWithoutHRRecapView, CardioWorkoutWithoutHRRecapViewModel>();

            set.Bind(this)
               .For(v => v.ActivityResultsLoaded)
               .To(vm => vm.ActivityResultsLoaded);

            set.Bind(this)
                .For(v => v.ActivityResultsLoadFailed)
                .To(vm => vm.ActivityResultsLoadFailed);

            set.Apply();
        }

        /// <summary>
        /// Stops the scroll view from taking over touch gestures that start on the map, so the map
        /// can be panned.
        /// </summary>
        public void OnTouch()
        {
            _svScroll.RequestDisallowInterceptTouchEvent(true);
        }

        public void OnMapLoaded()
        {
            try
            {
                // Fits the whole route with 100 px padding. An empty route makes Min throw, and
                // that exception is caught and reported to analytics rather than crashing.
                _map.MoveCamera(CameraUpdateFactory.NewLatLngBounds(new LatLngBounds(GetSouthWest(), GetNorthEast()), 100));
            }
            catch (Exception ex)
            {
                AnalyticsEx.TrackException(ex);
            }
        }

        /// <summary>
        /// Detaches the listener and the load callback so that the retained map fragment does not
        /// call back into a destroyed view; _routeView itself is kept for reuse.
        /// </summary>
        public override void OnDestroyView()
        {
            _routeView?.SetListener(null);
            _map?.SetOnMapLoadedCallback(null);
            _map?.Clear();
            base.OnDestroyView();
        }
    }
}
