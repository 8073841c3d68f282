// Stands in for Android.Locations: one GPS receiver, on, whose position the host sets (SetPosition, the host's
// "gps LAT LON"); each new fix goes to the listeners that requested updates. There is no network location.
using System;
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
        static readonly List<ILocationListener> listeners = new List<ILocationListener>();
        static Location last;

        public bool IsProviderEnabled(string provider) => provider == GpsProvider;
        public Location GetLastKnownLocation(string provider) => provider == GpsProvider ? last : null;
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            if (provider == GpsProvider && !listeners.Contains(listener))
                listeners.Add(listener);
        }
        public void RemoveUpdates(ILocationListener listener) => listeners.Remove(listener);

        // The receiver's fix is now here (called on the main thread), taken now; like an emulator's geo fix it
        // carries no speed.
        public static void SetPosition(double latitude, double longitude)
        {
            last = new Location(GpsProvider) { Latitude = latitude, Longitude = longitude, Accuracy = 5, Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
            foreach (var listener in listeners.ToArray())
                listener.OnLocationChanged(last);
        }
    }
}
