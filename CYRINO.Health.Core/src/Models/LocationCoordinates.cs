using System.Globalization;

namespace CYRINO.Health.Core.Models
{
    /// <summary>
    /// A point in degrees. ToString gives "latitude,longitude" as the distance service reads it.
    /// </summary>
    public class LocationCoordinates
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1}", Latitude, Longitude);
        }
    }
}
