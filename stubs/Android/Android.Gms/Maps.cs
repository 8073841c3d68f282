// Stands in for Google Play services maps (Android.Gms.Maps, Android.Gms.Maps.Model): the map is ready at
// once and keeps its markers, lines and camera; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback : IJavaObject
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public sealed class GoogleMap : Java.Lang.Object
    {
        public List<MarkerOptions> Markers { get; } = new List<MarkerOptions>();
        public List<PolylineOptions> Polylines { get; } = new List<PolylineOptions>();
        public CameraUpdate Camera { get; private set; }
        public bool MyLocationEnabled { get; set; }
        public event EventHandler<MyLocationChangeEventArgs> MyLocationChange;

        public Marker AddMarker(MarkerOptions options) { Markers.Add(options); return new Marker(); }
        public Polyline AddPolyline(PolylineOptions options) { Polylines.Add(options); return new Polyline(); }
        public void Clear() { Markers.Clear(); Polylines.Clear(); }
        public void MoveCamera(CameraUpdate update) => Camera = update;
        public void AnimateCamera(CameraUpdate update) => Camera = update;
        public void StopAnimation() { }
        public void SetOnMapLoadedCallback(IOnMapLoadedCallback callback) => Handler.Main.Post(() => callback?.OnMapLoaded());
        public void SetOnCameraChangeListener(IOnCameraChangeListener listener) { }

        public interface IOnMapLoadedCallback : IJavaObject { void OnMapLoaded(); }
        public interface IOnCameraChangeListener : IJavaObject { void OnCameraChange(CameraPosition position); }

        public class MyLocationChangeEventArgs : EventArgs
        {
            public MyLocationChangeEventArgs(Android.Locations.Location location) { Location = location; }
            public Android.Locations.Location Location { get; }
        }
    }

    public class MapView : FrameLayout
    {
        public MapView(Context context) : base(context) { }
        public MapView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected MapView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Each call makes a new GoogleMap here, so markers added through an earlier map are not on
        /// a later one, unlike Android, which gives the same map.
        /// </summary>
        public void GetMapAsync(IOnMapReadyCallback callback) => Handler.Main.Post(() => callback.OnMapReady(new GoogleMap()));
        public void OnCreate(Bundle savedInstanceState) { }
        public void OnResume() { }
        public void OnPause() { }
        public void OnDestroy() { }
    }

    public class SupportMapFragment : Android.Support.V4.App.Fragment
    {
        public SupportMapFragment() { }
        protected SupportMapFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState) => new MapView(Activity);
        public void GetMapAsync(IOnMapReadyCallback callback) => Handler.Main.Post(() => callback.OnMapReady(new GoogleMap()));
    }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLng target, float zoom) { Target = target; Zoom = zoom; }
        public LatLng Target { get; }
        public float Zoom { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(latLng, zoom);
        /// <summary>
        /// Zoom is 0 and the padding is ignored here, unlike Android, which fits the bounds into
        /// the view.
        /// </summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding) => new CameraUpdate(bounds.Center, 0);
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int width, int height, int padding) => new CameraUpdate(bounds.Center, 0);
    }
}

namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
    }

    public sealed class LatLngBounds : Java.Lang.Object
    {
        public LatLngBounds(LatLng southwest, LatLng northeast) { Southwest = southwest; Northeast = northeast; }
        public LatLng Southwest { get; }
        public LatLng Northeast { get; }
        /// <summary>
        /// Longitudes are averaged here, so bounds from 170 to -170 give a center at 0, unlike
        /// Android, which gives 180 across the antimeridian.
        /// </summary>
        public LatLng Center => new LatLng((Southwest.Latitude + Northeast.Latitude) / 2, (Southwest.Longitude + Northeast.Longitude) / 2);
    }

    public sealed class CameraPosition : Java.Lang.Object
    {
        public LatLng Target { get; set; }
        public float Zoom { get; set; }
    }

    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(int resourceId) { ResourceId = resourceId; }
        public int ResourceId { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor(resourceId);
    }

    public sealed class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }
        public MarkerOptions SetPosition(LatLng latlng) { Position = latlng; return this; }
        public MarkerOptions SetTitle(string title) => this;
        public MarkerOptions SetIcon(BitmapDescriptor icon) => this;
        public MarkerOptions Anchor(float u, float v) => this;
    }

    public sealed class PolylineOptions : Java.Lang.Object
    {
        public IList<LatLng> Points { get; } = new List<LatLng>();
        public PolylineOptions Add(LatLng point) { Points.Add(point); return this; }
        public PolylineOptions Add(params LatLng[] points) { foreach (var p in points) Points.Add(p); return this; }
        public PolylineOptions AddAll(Java.Util.ArrayList points) { foreach (var p in points.Items.OfType<LatLng>()) Points.Add(p); return this; }
        public PolylineOptions InvokeWidth(float width) => this;
        public PolylineOptions InvokeColor(int color) => this;
    }

    public sealed class Marker : Java.Lang.Object
    {
    }

    public sealed class Polyline : Java.Lang.Object
    {
    }
}
