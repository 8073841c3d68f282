/*
 * A bindable frame control that hosts a Google map, draws the workout route bound from the map tab
 * view model, and keeps the camera on the user's location. The MapView is created and resumed each
 * time the control is attached, and paused and destroyed on detach. The map itself arrives
 * asynchronously in OnMapReady. Location updates are subscribed only once the control is attached
 * and the map exists, so the subscribe call is made from both places. Camera following pauses for
 * five seconds after the user moves the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.CardioWorkout
{
    [Register("lt.workout.droid.views.CardioTrackingMapFrameView")]
    public class CardioTrackingMapFrameView : MvxFrameControl, IOnMapReadyCallback, GoogleMap.IOnCameraChangeListener
    {
        private bool _subscribedForMapUpdates = false;
        private DateTime _lastCamerachange;
        /// <summary>
        /// True while a camera move was started by code rather than the user, so that
        /// OnCameraChange can tell the two apart.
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
                // Redraws at once, and draws nothing while the map is not ready.
                UpdateMap();
            }
        }
        public CardioTrackingMapFrameView(Context context, IAttributeSet attrs) :
            this(Resource.Layout.cardio_tracking_map_view, context, attrs)
        {
        }

        public CardioTrackingMapFrameView(int templateId, Context context, IAttributeSet attrs) : base(templateId, context, attrs)
        {
        }

        protected CardioTrackingMapFrameView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            _map = googleMap;
            _map.SetOnCameraChangeListener(this);
            _map.MyLocationEnabled = true;
            SubscribeForMapUpdates();
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            InitMapView();
            // Each Route change in the map tab view model reaches the setter above and replaces
            // the drawn polyline.
            this.CreateBinding().For(v => v.Route).To<CardioTrackingMapTabViewModel>(vm => vm.Route).Apply();
            SubscribeForMapUpdates();
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            UnSubscribeFromMapUpdates();
            _mapView.OnPause();
            _mapView.OnDestroy();
        }

        private void InitMapView()
        {
            _mapView = Content.FindViewById<MapView>(Resource.Id.map);
            _mapView.OnCreate(null);
            _mapView.OnResume();
            _mapView.GetMapAsync(this);
        }

        private void SubscribeForMapUpdates()
        {
            // The flag stops the handler from being added twice when both OnAttachedToWindow and
            // OnMapReady run with a map available.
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
                _map.MyLocationChange -= _map_MyLocationChange;
            }
        }

        private void _map_MyLocationChange(object sender, GoogleMap.MyLocationChangeEventArgs e)
        {
            // _lastCamerachange starts at DateTime.MinValue, so the first location fix always
            // recenters. After that, recentering at zoom 17 waits until five seconds have passed
            // since the last user move.
            if (_lastCamerachange.AddSeconds(DelayAfterinteraction) < DateTime.Now)
            {
                _isAutomove = true;
                _map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(e.Location.Latitude, e.Location.Longitude), 17));
            }
        }

        public void OnCameraChange(CameraPosition position)
        {
            // The first camera change after an automatic move clears the flag and stops the
            // animation. Later changes count as user interaction and restart the five-second wait.
            if (_isAutomove)
            {
                _isAutomove = false;
                _map?.StopAnimation();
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
                // 5 dp converted to pixels for the current screen density.
                float width = TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics);
                polylineOptions.InvokeWidth(width);
                polylineOptions.AddAll(new Java.Util.ArrayList(_route.Select(r => new LatLng(r.Latitude, r.Longitude)).ToArray()));
                // Clearing removes the earlier polyline, so the whole route is redrawn each time
                // rather than extended.
                _map.Clear();
                _map.AddPolyline(polylineOptions);
            }
        }
    }
}
