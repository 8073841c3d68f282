// Stands in for Android.Locations: the host has no GPS and no network location, so no provider is enabled,
// there is no last known location and no update comes; requests are kept.
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }

    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Accuracy { get; set; }
        public bool HasAccuracy => Accuracy > 0;
        public float Speed { get; set; }
        public long Time { get; set; }
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps", NetworkProvider = "network", PassiveProvider = "passive";
        readonly List<ILocationListener> listeners = new List<ILocationListener>();

        public bool IsProviderEnabled(string provider) => false;
        public Location GetLastKnownLocation(string provider) => null;
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener) => listeners.Add(listener);
        public void RemoveUpdates(ILocationListener listener) => listeners.Remove(listener);
    }
}
