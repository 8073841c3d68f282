/*
 * Snapshot of one location fix, optionally filled from an MvxGeoLocation. Neither constructor sets
 * Distance or Second, so those are left to callers.
 */
using System;
using MvvmCross.Plugins.Location;

namespace CYRINO.Health.Core.Models
{
    public class LocationDataModel
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public bool HasAccuracy { get; set; }
        public double Accuracy { get; set; }
        public double Speed { get; set; }
        public DateTime TimeStamp { get; set; }
        public double Altitude { get; set; }
        public float Distance { get; set; }
        public int Second { get; set; }

        public LocationDataModel()
        {
        }
        public LocationDataModel(MvxGeoLocation geoLocation)
        {
            // A null geoLocation leaves every property at its default, the same as the
            // parameterless constructor.
            if (geoLocation != null)
            {
                Latitude=geoLocation.Coordinates.Latitude;
                Longitude=geoLocation.Coordinates.Longitude;
                // HasAccuracy is false when accuracy is missing or zero; missing accuracy, speed
                // and altitude are each stored as 0.
                HasAccuracy = geoLocation.Coordinates.Accuracy.HasValue && geoLocation.Coordinates.Accuracy.Value!=0;
                Accuracy=geoLocation.Coordinates.Accuracy.HasValue ? geoLocation.Coordinates.Accuracy.Value : 0;
                Speed=geoLocation.Coordinates.Speed.HasValue ? geoLocation.Coordinates.Speed.Value:0;
                // Only the clock time of the timestamp is kept, so its UTC offset is dropped.
                TimeStamp=geoLocation.Timestamp.DateTime;
                Altitude = geoLocation.Coordinates.Altitude.HasValue ? geoLocation.Coordinates.Altitude.Value : 0;
            }
        }
    }
}
