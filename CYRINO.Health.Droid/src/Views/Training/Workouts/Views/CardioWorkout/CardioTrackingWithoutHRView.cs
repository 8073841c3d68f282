/*
 * A fragment for a cardio workout without heart rate data that shows a Google map of the route and
 * the user's position. It registers a receiver for location provider changes that reports to the
 * view model. It hosts a MapView whose map arrives asynchronously in OnMapReady, binds Route from
 * the view model in OnStart, and redraws the route polyline on each update. The camera follows
 * location changes except within five seconds after the user moves the map. Keep-screen-on and
 * background mode follow resume and pause, and the view model's listener stops when the fragment
 * is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Java.Lang;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.CardioWorkout
{
    [MvxFragmentX(typeof(Core.Modules.Main.ViewModels.Home.RootNavigationViewModel), Resource.Id.content_frame, true)]
    [Register("lt.workout.droid.views.cardioworkout.CardioTrackingWithoutHRView")]
    [MvxViewFor(typeof(CardioTrackingWithoutHRViewModel))]
    public class CardioTrackingWithoutHRView : BaseBackNavigationFragment<CardioTrackingWithoutHRViewModel>,
        IOnMapReadyCallback,
        GoogleMap.IOnCameraChangeListener
    {
        /// <summary>
        /// Created in OnCreate with the view model, registered when the view is created and
        /// unregistered when the view is destroyed.
        /// </summary>
        private GpsStatusReceiver _gpsStatusReceiver;
        private View _root;
        private bool _subscribedForMapUpdates = false;
        private DateTime _lastCamerachange;
        /// <summary>
        /// True while a camera move was started by code rather than the user, so OnCameraChange can
        /// tell the two apart.
        /// </summary>
        private bool _isAutomove = true;
        /// <summary>
        /// Seconds after a user camera move during which location updates do not recenter the map.
        /// </summary>
        private const double DelayAfterinteraction = 5;
        private MapView _mapView;
        private GoogleMap _map;
        private List<LocationDataModel> _route = null;

        public List<LocationDataModel> Route
        {
            get
            {
                return _route;
            }
            set
            {
                _route = value;
                // Redraws at once, and does nothing until the map is ready.
                UpdateMap();
            }
        }

        protected override int FragmentLayoutId => Resource.Layout.cardio_tracking_without_hr_view;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _gpsStatusReceiver = new GpsStatusReceiver(ViewModel);
        }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _root = base.OnCreateView(inflater, container, savedInstanceState);

            _mapView = _root.FindViewById<MapView>(Resource.Id.map);
            // The MapView is created and resumed once here; it is paused and destroyed in
            // OnDestroyView.
            _mapView.OnCreate(null);
            _mapView.OnResume();
            _mapView.GetMapAsync(this);
            // Hides the up arrow in the action bar while this screen shows.
            MvxActivity.SupportActionBar.SetDisplayHomeAsUpEnabled(false);

            // Listens for the system broadcast sent when location providers are switched on or
            // off.
            Context.RegisterReceiver(_gpsStatusReceiver, new IntentFilter("android.location.PROVIDERS_CHANGED"));

            return _root;
        }

        public override void OnDestroyView()
        {
            // The MapView is paused and destroyed before the base view teardown.
            if (_mapView != null)
            {
                _mapView.OnPause();
                _mapView.OnDestroy();
            }
            base.OnDestroyView();
            try
            {
                // UnregisterReceiver throws IllegalArgumentException for a receiver that is not
                // registered; that case is only logged.
                Context.UnregisterReceiver(_gpsStatusReceiver);
            }
            catch (IllegalArgumentException)
            {
                Logger.Debug("Broadcast receiver not yet registered. We can't check if broadcast receiver registration state. See http://stackoverflow.com/questions/2682043/how-to-check-if-receiver-is-registered-in-android", Mobile.Logging.LogLevel.Info);
            }
        }
        public override void OnResume()
        {
            base.OnResume();
            // Applied again on each resume because OnPause clears it. Unlike the tab view, resume
            // runs no foreground-mode command here.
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
            // The binding is created on every start and pushes the view model's Route into Route,
            // which redraws the map.
            this.CreateBindingSet<CardioTrackingWithoutHRView, CardioTrackingWithoutHRViewModel>()
                .Bind(this).For(t => t.Route).To(vm => vm.Route)
                .Apply();
            // Covers a map that became ready before OnStart; OnMapReady covers the opposite order.
            SubscribeForMapUpdates();
            if (ViewModel.IsTrackRouteOn)
            {
                if (!CheckLocationPermissions())
                {
                    using (Handler h = new Handler(Looper.MainLooper))
                    {
                        // Close is posted so it runs after OnStart finishes.
                        h.Post(() => ViewModel.Close());
                    }
                }
            }
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            _map = googleMap;
            _map.SetOnCameraChangeListener(this);
            _map.MyLocationEnabled = true;
            SubscribeForMapUpdates();
        }

        private void SubscribeForMapUpdates()
        {
            // Adds the handler at most once, and only once the map exists.
            if (!_subscribedForMapUpdates && _map != null)
            {
                _subscribedForMapUpdates = true;
                _map.MyLocationChange += _map_MyLocationChange;
            }
        }

        private void UnSubscribeFromMapUpdates()
        {
            if (_subscribedForMapUpdates)
            {
                _subscribedForMapUpdates = false;
                _map.MyLocationChange += _map_MyLocationChange;
            }
        }

        private void _map_MyLocationChange(object sender, GoogleMap.MyLocationChangeEventArgs e)
        {
            // Example: if the user last moved the map 3 seconds ago, this update is ignored; at 6
            // seconds the camera recenters at zoom 17. The zero initial time means the first fix
            // always recenters.
            if (_lastCamerachange.AddSeconds(DelayAfterinteraction) < DateTime.Now)
            {
                _isAutomove = true;
                _map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(e.Location.Latitude, e.Location.Longitude), 17));
            }
        }

        public void OnCameraChange(CameraPosition position)
        {
            // The first camera change after an automatic move clears the flag and stops the
            // animation. Any later change is stored as user interaction.
            if (_isAutomove)
            {
                _isAutomove = false;
                _map.StopAnimation();
            }
            else
            {
                _lastCamerachange = DateTime.Now;
            }
        }
        private void UpdateMap()
        {
            if (_map != null && _route != null)
            {
                var polylineOptions = new PolylineOptions();
                polylineOptions.InvokeColor(Color.Argb(255, 223, 90, 79));
                float width = TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics);
                polylineOptions.InvokeWidth(width);
                polylineOptions.AddAll(new Java.Util.ArrayList(_route.Select(r => new LatLng(r.Latitude, r.Longitude)).ToArray()));
                // Clearing removes the earlier polyline, so the full route is redrawn each time.
                _map.Clear();
                _map.AddPolyline(polylineOptions);
            }
        }

        public override void OnDestroy()
        {
            // Stops the view model's listener before the base fragment teardown.
            ViewModel.StopListener();
            base.OnDestroy();
        }
    }
}
