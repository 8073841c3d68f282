// Stands in for MvvmCross.Plugins.Location.MvxGeoLocation and MvxCoordinates: one location fix.
using System;

namespace MvvmCross.Plugins.Location
{
    public class MvxGeoLocation
    {
        public MvxCoordinates Coordinates { get; set; } = new MvxCoordinates();

        public DateTimeOffset Timestamp { get; set; }
    }

    /// <summary>
    /// Lacks the Heading, HeadingAccuracy and AltitudeAccuracy properties that MvvmCross's
    /// MvxCoordinates has.
    /// </summary>
    public class MvxCoordinates
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public double? Accuracy { get; set; }

        public double? Altitude { get; set; }

        public double? Speed { get; set; }
    }
}
