/*
 * Shows the recap screen for a finished cardio workout: localized labels, a heart-rate timeline
 * with a seek bar, a zone list and, when a route was tracked, a map with the route coloured by
 * heart-rate zone. The timeline is built only after two things have both happened: a global layout
 * pass, so views have sizes, and the view model reporting that activity results loaded. Bindings
 * push the load flags into properties whose setters retry the build. The map is added as a child
 * fragment; its ready and loaded callbacks draw the route and then fit the camera to it.
 * Options-menu items forward to view-model commands.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using Android.Support.V4.Content;
using MvvmCross.Binding.BindingContext;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Cardio.Zones;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Cardio.Timeline;
using Android.Gms.Maps;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Cardio;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap;
using Android.Gms.Maps.Model;
using Android.Util;
using Android.Graphics.Drawables;
using System.Collections.Generic;
using Android.Graphics;
using Android.Support.V4.App;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Extensions;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap
{
    [MvxFragmentX(typeof(RootNavigationViewModel))]
    [Register("lt.workout.droid.views.workouts.recap.CardioWorkoutRecapView")]
    [MvxViewFor(typeof(CardioWorkoutRecapViewModel))]
    public class CardioWorkoutRecapView : Main.Abstractions.BaseBackNavigationFragment<CardioWorkoutRecapViewModel>,
        ViewTreeObserver.IOnGlobalLayoutListener, 
        IOnMapReadyCallback,
        CusomMapFragment.IMapOnTouchListener,
        GoogleMap.IOnMapLoadedCallback
    {
        /// <summary>
        /// Returns a menu resource only when the parameter asks for additional options;
        /// OnCreateOptionsMenu checks HasValue before it looks up items, so those items exist
        /// whenever it does.
        /// </summary>
        protected override int? MenuId
        {
            get
            {
                if (ViewModel.Parameter.ShowAdditionalOptions)
                {
                    return Resource.Menu.CardioWorkoutRecapOptionMenu;
                }
                return null;
            }
        }             

        /// <summary>
        /// Binding target for the view model's IsFavorited; only the setter matters, and it swaps
        /// the favourite icon.
        /// </summary>
        public bool IsFavotired
        {
            get => true;
            set
            {
                _favoriteMenuAction.SetIcon(value ? Resource.Drawable.Favorite_tick : Resource.Drawable.Favorite);
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            if (MenuId.HasValue)
            {
                // The item must be found before the binding is applied, because applying it pushes
                // the current value into the IsFavotired setter, which uses this field.
                _favoriteMenuAction = menu.FindItem(Resource.Id.rootLayoutFavorite);

                this.CreateBinding<CardioWorkoutRecapView>()
                .For(v => v.IsFavotired)
                .To<CardioWorkoutRecapViewModel>(vm => vm.IsFavorited)
                .Apply();

                if (!ViewModel.Parameter.ShowViewHistory)
                {
                    menu.FindItem(Resource.Id.rootLayoutHistory).SetVisible(false);
                }
                // Repeat is hidden when the parameter disallows it, for manual workouts, or when
                // actions are disabled; the favourite item below follows the same rule with its
                // own parameter flag.
                if (!ViewModel.Parameter.ShowRepeatWorkout || ViewModel.IsManualWorkout || !ViewModel.IsActionEnabled)
                {
                    menu.FindItem(Resource.Id.rootLayoutRepeat).SetVisible(false);
                }
                if (!ViewModel.Parameter.ShowFavoriteIcon || ViewModel.IsManualWorkout || !ViewModel.IsActionEnabled)
                {
                    menu.FindItem(Resource.Id.rootLayoutFavorite).SetVisible(false);
                }
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.rootLayoutFavorite)
            {
                // Posting runs the command after the menu event finishes; returning true marks the
                // item as handled so the base class does not process it.
                View.Post(() => ViewModel.FavoriteCommand.Execute());
                return true;
            }

            if (item.ItemId == Resource.Id.rootLayoutRepeat)
            {
                View.Post(() => ViewModel.RepeatCommand.Execute());
                return true;
            }
            if (item.ItemId == Resource.Id.rootLayoutHistory)
            {
                View.Post(() => ViewModel.HistoryCommand.Execute());
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }       

        protected override int FragmentLayoutId { get; } = Resource.Layout.workoutRecapView;
        protected override int? ScrollingViewGroupId { get; set; } = Resource.Id.cardioWorkoutRecapMainScroll;
        
        private ScrollView _svScroll;
        private LinearLayout _llLoading;
        private LinearLayout _llActivityInfoHolder;
        private LinearLayout _routeviewContainer;
        private ProgressBar _pbLoading;
        private TextViewX _tvTimelineLoading;        
        private MvxRecyclerViewX _lvZones;
        private MvxRecyclerViewX _lvLocationsInfo;
        private SeeRecapZonesListViewAdapter _zonesAdapter;
        private RelativeLayout _rlTimelineHolder;
        private TimelineView _vTimeline;
        private TextViewX _tvSelectedTime;
        private TextViewX _tvSelectedTimeBpm;
        private RelativeLayout _rlPointInfoHolder;
        private ImageView _ivTopPointer;
        private ImageView _ivBottomPointer;
        private ImageView _ivCircle;
        private SeekBar _sbProgress;
        private TextViewX _tvTimelineStartTimespan;
        private TextViewX _tvTimelineMidTimespan;
        private TextViewX _tvTimelineEndTimespan;

        /// <summary>
        /// Binding target: the getter is a constant, and the setter only reacts to true, leaving
        /// the real checks to ShowActivityResults.
        /// </summary>
        public bool ActivityResultsLoaded
        {
            get => false;
            set
            {
                if (value)
                {
                    ShowActivityResults();
                }
            }
        }

        /// <summary>
        /// Binding target used like ActivityResultsLoaded, but it shows the loading error text
        /// instead.
        /// </summary>
        public bool ActivityResultsLoadFailed
        {
            get => false;
            set
            {
                if (value)
                {
                    ShowLoadingErrorForActivityResults();
                }
            }
        }

        /// <summary>
        /// Both flags gate ShowActivityResults: one records that layout has run, the other that the
        /// timeline is already built, so setup runs once per created view.
        /// </summary>
        private bool _layoutedOnce = false;
        private bool _timeLineIsSetup = false;

        private List<CardioTimelinePoint> _timelinePoints;
        private SelectedPointInfoHolderPositionUpdater _timelinePointInfoControlsPositionUpdater;
        private GoogleMap _map;
        private CusomMapFragment _routeView;
        private IMenuItem _favoriteMenuAction;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Init must run first because Bind can call ShowActivityResults, which reads the
            // fields Init fills.
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            Init(view);            
            SetMarkerColor(view);
            Bind();
            // The map fragment exists only for workouts with a tracked route; it is added into
            // routeviewContainer and reports back through OnMapReady and OnTouch.
            if (ViewModel.TrackRoute)
            {
                _routeView = new CusomMapFragment();
                _routeView.SetListener(this);
                _routeView.GetMapAsync(this);
                var transaction = ChildFragmentManager.BeginTransaction();               
                transaction.Add(Resource.Id.routeviewContainer, _routeView, "routeView");
                transaction.Commit();
            }                      
            return view;
        }

        /// <summary>
        /// Loads the layered marker drawable, tints its labelPrimary layer with the primary colour
        /// and sets it on the circle view. The casts require a LayerDrawable whose layer is a
        /// GradientDrawable, or an InvalidCastException is thrown.
        /// </summary>
        private void SetMarkerColor(View view)
        {
            var unwrappedDrawable = (LayerDrawable)ContextCompat.GetDrawable(view.Context, Resource.Drawable.history_icon_graph);
            var pinWrapper = unwrappedDrawable.FindDrawableByLayerId(Resource.Id.labelPrimary);
            ((GradientDrawable)pinWrapper).SetColor(CYRINO.Health.Core.ColorSettings.PrimaryColor.ToAndroidColor());

            var _iv = view.FindViewById<ImageView>(Resource.Id.ivCircle);
            _iv.SetImageDrawable(unwrappedDrawable);
        }

        private void Init(View view)
        {
            // Reset so a recreated view goes through timeline setup again.
            _layoutedOnce = false;
            _timeLineIsSetup = false;

            var tvNotes = view.FindViewById<TextViewX>(Resource.Id.tvWorkoutNotesLabel);
            tvNotes.Text = AppRes.Strings.WorkoutNotes;
            // With no notes, both the notes label and the notes text are hidden.
            if (ViewModel.Notes.IsEmpty())
            {
                tvNotes.Visibility = ViewStates.Gone;
                view.FindViewById<TextViewX>(Resource.Id.tvWorkoutNotes).Visibility = ViewStates.Gone;
            }

            view.FindViewById<TextViewX>(Resource.Id.tvWorkoutSummaryLabel).Text = AppRes.Strings.WorkoutHighlights;            
            view.FindViewById<TextViewX>(Resource.Id.tvMinimumHeartRateLabel).Text = AppRes.Strings.MinimumHeartRate;
            view.FindViewById<TextViewX>(Resource.Id.tvAverageHeartRateLabel).Text = AppRes.Strings.AverageHeartRate;
            view.FindViewById<TextViewX>(Resource.Id.tvMaximumHeartRateLabel).Text = AppRes.Strings.MaximumHeartRate;
            view.FindViewById<TextViewX>(Resource.Id.tvWorkoutTimeline).Text = AppRes.Strings.WorkoutTimeline;

            _llLoading = view.FindViewById<LinearLayout>(Resource.Id.llLoading);
            _pbLoading = view.FindViewById<ProgressBar>(Resource.Id.pbLoading);
            _tvTimelineLoading = view.FindViewById<TextViewX>(Resource.Id.tvTimelineLoading);
            _tvTimelineLoading.Text = AppRes.Strings.WorkoutTimelineIsLoading;
            _lvZones = view.FindViewById<MvxRecyclerViewX>(Resource.Id.lvZones);
            _lvLocationsInfo = view.FindViewById<MvxRecyclerViewX>(Resource.Id.lvLocationsInfo);


            _zonesAdapter = new SeeRecapZonesListViewAdapter((IMvxAndroidBindingContext)this.BindingContext);
            _lvZones.Adapter = _zonesAdapter;
            // Zones stay hidden until ShowActivityResults makes them visible.
            _lvZones.Visibility = ViewStates.Gone;
            _rlTimelineHolder = view.FindViewById<RelativeLayout>(Resource.Id.rlTimelineHolder);
            _vTimeline = view.FindViewById<TimelineView>(Resource.Id.vTimeline);
            _tvSelectedTime = view.FindViewById<TextViewX>(Resource.Id.tvSelectedTime);
            _tvSelectedTimeBpm = view.FindViewById<TextViewX>(Resource.Id.tvSelectedTimeBpm);
            _rlPointInfoHolder = view.FindViewById<RelativeLayout>(Resource.Id.rlPointInfoHolder);
            _ivTopPointer = view.FindViewById<ImageView>(Resource.Id.ivTopPointer);
            _ivBottomPointer = view.FindViewById<ImageView>(Resource.Id.ivBottomPiner);
            _ivCircle = view.FindViewById<ImageView>(Resource.Id.ivCircle);
            _sbProgress = view.FindViewById<SeekBar>(Resource.Id.sbProgress);
            _tvTimelineStartTimespan = view.FindViewById<TextViewX>(Resource.Id.tvTimelineStartTimespan);
            _tvTimelineMidTimespan = view.FindViewById<TextViewX>(Resource.Id.tvTimelineMidTimespan);
            _tvTimelineEndTimespan = view.FindViewById<TextViewX>(Resource.Id.tvTimelineEndTimespan);
            _routeviewContainer = view.FindViewById<LinearLayout>(Resource.Id.routeviewContainer);
            _llActivityInfoHolder = view.FindViewById<LinearLayout>(Resource.Id.llActivityInfoHolder);
            _svScroll = view.FindViewById<ScrollView>(Resource.Id.cardioWorkoutRecapMainScroll);
        }

        public override void OnStart()
        {
            base.OnStart();
            // Removing before adding keeps one registration when the fragment is started again.
            View.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            View.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            _sbProgress.ProgressChanged += SbProgress_ProgressChanged;
        }

        public override void OnStop()
        {
            base.OnStop();
            View.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            _sbProgress.ProgressChanged -= SbProgress_ProgressChanged;
        }

        /// <summary>
        /// Called on every layout pass; after the first, the _timeLineIsSetup guard makes repeat
        /// calls return at once.
        /// </summary>
        public void OnGlobalLayout()
        {
            _layoutedOnce = true;
            ShowActivityResults();
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            _map = googleMap;
            _map.SetOnMapLoadedCallback(this);
            // Drawing needs at least two route points; UpdateMap also reads the first and last
            // points for the markers.
            if (ViewModel.TrackRoute && ViewModel.Route.Count > 1)
            {
                UpdateMap();
            }
        }

        /// <summary>
        /// Walks the route, matches each point to the heart-rate sample nearest in time and draws
        /// coloured polyline segments, starting a new segment whenever the zone changes. Start and
        /// end markers are anchored at their bottom centre.
        /// </summary>
        private void UpdateMap()
        {
            _map.Clear();
            var zoneType = ZoneType.First;

            var polylineOptions = new PolylineOptions();

            polylineOptions.InvokeColor(((int)zoneType).GetZoneColor().ToAndroidColor());
            polylineOptions.InvokeWidth(GetPolyLineWidth());


            for (int i = 0; i < ViewModel.Route.Count; i++)
            {
                var second = ViewModel.Route[i].Second;
                // DefaultIfEmpty makes Aggregate return null for an empty history, so no route
                // point is drawn. Otherwise the nearest second wins, and ties keep the earlier
                // sample: for route second 15 with samples at 10 and 20, both differ by 5 and 10
                // is kept.
                var bpmPoint = ViewModel.BPMHistory.DefaultIfEmpty()
                        .Aggregate((x, y) => Math.Abs(x.Second - second) <= Math.Abs(y.Second - second) ? x : y);

                var zoneBpm = 0;
                if (bpmPoint != null)
                {
                    zoneBpm = bpmPoint.BeatsPerMinute;
                    var newZoneType = ViewModel.GetZoneType(zoneBpm);

                    var newlocationPosition = new LatLng(ViewModel.Route[i].Latitude, ViewModel.Route[i].Longitude);
                    // A new segment reuses the previous segment's last point as its first, so
                    // coloured segments join without gaps. If the first point's zone differs from
                    // First, the old options have no points and the new segment starts at this
                    // point alone.
                    if (zoneType != newZoneType)
                    {
                        LatLng lastEndPoint = null;
                        if (polylineOptions.Points != null && polylineOptions.Points.Any())
                        {
                            lastEndPoint = polylineOptions.Points.Last();
                        }

                        polylineOptions = new PolylineOptions();
                        polylineOptions.InvokeColor(((int)newZoneType).GetZoneColor().ToAndroidColor());
                        polylineOptions.InvokeWidth(GetPolyLineWidth());
                        if (lastEndPoint != null)
                        {
                            polylineOptions.Add(lastEndPoint);
                        }
                        polylineOptions.Add(newlocationPosition);

                        var width = TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics);
                        polylineOptions.InvokeWidth(width);
                        zoneType = newZoneType;
                    }
                    else
                    {
                        polylineOptions.Add(newlocationPosition);
                    }

                    // Called once for every route point that has a matching heart-rate sample,
                    // with the options built so far.
                    _map.AddPolyline(polylineOptions);
                }
            }

            var startPosition = new LatLng(ViewModel.Route.First().Latitude, ViewModel.Route.First().Longitude);
            var endPosition = new LatLng(ViewModel.Route.Last().Latitude, ViewModel.Route.Last().Longitude);

            var startMarker = new MarkerOptions()
            .SetPosition(startPosition)
            .SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.startpoint))
            .Anchor(0.5f, 1);

            var endMarker = new MarkerOptions()
                .SetPosition(endPosition)
                .SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.endpoint))
                .Anchor(0.5f, 1);

            _map.AddMarker(startMarker);
            _map.AddMarker(endMarker);
        }

        /// <summary>
        /// Converts 5 dp to pixels; on a display with density 3 that is 15 pixels.
        /// </summary>
        private float GetPolyLineWidth() => TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics);

        /// <summary>
        /// This uses the smallest latitude and longitude of the route as one corner of the camera
        /// bounds. GetNorthEast uses the largest values.
        /// </summary>
        private LatLng GetSouthWest()
        {
            var minLat = ViewModel.Route.Min(c => c.Latitude);
            var minLong = ViewModel.Route.Min(c => c.Longitude);

            return new LatLng(minLat, minLong);
        }

        private LatLng GetNorthEast()
        {
            var maxLat = ViewModel.Route.Max(c => c.Latitude);
            var maxLong = ViewModel.Route.Max(c => c.Longitude);

            return new LatLng(maxLat, maxLong);
        }

        private void ShowActivityResults()
        {
            // Cancel if the loading got triggered several times
            if (!_layoutedOnce ||  _timeLineIsSetup || ViewModel == null || !ViewModel.ActivityResultsLoaded || ViewModel.ActivityResultsLoadFailed)
                return;
            
            _lvZones.Visibility = ViewStates.Visible;
            _timeLineIsSetup = true;

            // The "c" format gives hh:mm:ss; for TotalSeconds 3600 the labels read 00:00:00,
            // 00:30:00 and 01:00:00.
            _tvTimelineStartTimespan.Text = TimeSpan.FromSeconds(0).ToString("c");
            _tvTimelineMidTimespan.Text = TimeSpan.FromSeconds((ViewModel.TotalSeconds / 2)).ToString("c");
            _tvTimelineEndTimespan.Text = TimeSpan.FromSeconds(ViewModel.TotalSeconds).ToString("c");

            // The converter turns the BPM history into points placed inside _vTimeline; that is
            // why a completed layout is required first.
            _timelinePoints = RecapPointBPMItemModelToTimelinePointConverter.Convert(
                        ViewModel.TotalSeconds,
                        _vTimeline,
                        ViewModel.BPMHistory);

            // One seek-bar step per point: with 50 points the range is 0 to 49, and progress 0
            // selects the first point.
            _sbProgress.Max = _timelinePoints.Count - 1;
            _sbProgress.Progress = 0;

            // Must exist before UpdateSelectedTimelinePoint below, which moves the info holder and
            // pointers through it.
            _timelinePointInfoControlsPositionUpdater = new SelectedPointInfoHolderPositionUpdater
            (_ivCircle,
            _vTimeline,
            _rlTimelineHolder,
            _rlPointInfoHolder,
            _ivTopPointer,
            _ivBottomPointer);

            _vTimeline.Setup(_timelinePoints, ViewModel.WorkoutZones);
            _vTimeline.Invalidate();

            UpdateSelectedTimelinePoint();

            _llLoading.Visibility = ViewStates.Gone;
            Animations.AnimateAlphaToZero(_llLoading, () =>
            {
                _llLoading.Visibility = ViewStates.Gone;
            });
        }

        /// <summary>
        /// Run after setup and on every seek-bar change. It moves the circle, repositions the info
        /// holder and refreshes the time and BPM labels for the selected point.
        /// </summary>
        private void UpdateSelectedTimelinePoint()
        {
            var point = GetSelectedPoint();
            UpdateCirclePosition(point);
            _timelinePointInfoControlsPositionUpdater?.Update(point);
            UpdateSelectedTimeLabels(point);
        }

        /// <summary>
        /// Valid only after ShowActivityResults has filled _timelinePoints; the seek bar's progress
        /// is used directly as the index.
        /// </summary>
        private CardioTimelinePoint GetSelectedPoint()
        {
            var progress = _sbProgress.Progress;
            return _timelinePoints[progress];
        }

        private void UpdateCirclePosition(CardioTimelinePoint point)
        {
            // Half the circle's width is used as the offset on both axes to centre it on the
            // point; for width 20 and a point at (100, 50) the margins become left 90, top 40.
            var offset = _ivCircle.Width / 2;
            var cirlcePositionParams = (FrameLayout.LayoutParams)_ivCircle.LayoutParameters;
            cirlcePositionParams.TopMargin = point.YPos - offset;
            cirlcePositionParams.LeftMargin = point.XPos - offset;
            _ivCircle.LayoutParameters = cirlcePositionParams;
        }

        private void UpdateSelectedTimeLabels(CardioTimelinePoint point)
        {
            _tvSelectedTime.Text = TimeSpan.FromSeconds(point.Second).ToString("c");
            _tvSelectedTimeBpm.Text = (point.BPM) + " BPM";

            // Picks the zone whose range contains the BPM. Above the first zone's HighEnd, the
            // first zone is used; any other miss, such as a BPM below every zone, falls back to
            // the last zone. First and Last throw if WorkoutZones is empty.
            var zone = ViewModel.WorkoutZones.FirstOrDefault(z => z.BottomEnd <= point.BPM && z.HighEnd >= point.BPM);
            if (zone == null && point.BPM > ViewModel.WorkoutZones.First().HighEnd)
            {
                zone = ViewModel.WorkoutZones.First();
            }

            if (zone == null)
            {
                zone = ViewModel.WorkoutZones.Last();
            }

            _tvSelectedTimeBpm.SetTextColor(zone.TextColor.ToAndroidColor());
        }       

        private void ShowLoadingErrorForActivityResults()
        {
            // Cancel if the loading got triggered several times
            if (ViewModel == null || ViewModel.ActivityResultsLoaded)
                return;
            
            // The spinner is hidden, but the loading holder stays visible to show the failure
            // message.
            _pbLoading.Visibility = ViewStates.Gone;
            _tvTimelineLoading.Text = AppRes.Strings.WorkoutTimelineLoadFailed;
        }

        private void SbProgress_ProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            UpdateSelectedTimelinePoint();
        }

        private void Bind()
        {
            // Binds the two load flags; applying the set pushes current values at once, so an
            // already loaded view model triggers the setup attempt here.
            var set = this.CreateBindingSet<CardioWorkoutRecapView, CardioWorkoutRecapViewModel>();
            set.Bind(this)
               .For(v => v.ActivityResultsLoaded)
               .To(vm => vm.ActivityResultsLoaded);

            set.Bind(this)
               .For(v => v.ActivityResultsLoadFailed)
               .To(vm => vm.ActivityResultsLoadFailed);

            set.Apply();
        }

        /// <summary>
        /// Called when the map is touched; it stops the scroll view from taking the gesture, so the
        /// map can be dragged without scrolling the page.
        /// </summary>
        public void OnTouch()
        {
            _svScroll.RequestDisallowInterceptTouchEvent(true);
        }

        public void OnMapLoaded()
        {
            try
            {
                // Fits the camera to the route's bounding box with 100 pixels of padding. The
                // catch reports any exception, such as Min or Max throwing on an empty route,
                // instead of crashing.
                _map.MoveCamera(CameraUpdateFactory.NewLatLngBounds(new LatLngBounds(GetSouthWest(), GetNorthEast()), 100));
            }
            catch(Exception ex)
            {
                ex.TrackException();
            }            
        }

        public override void OnDestroyView()
        {
            // Detaches the fragment's listener and the map's loaded callback before the view is
            // destroyed, so no callback reaches this fragment afterwards.
            _routeView?.SetListener(null);
            _map?.SetOnMapLoadedCallback(null);
            _map?.Clear();
            base.OnDestroyView();
        }        
    }
}
