/*
 * Distance helpers for coordinates. They give a local great-circle estimate in meters, convert
 * units to miles and kilometers, and fetch batch distances through the registered Google API
 * service, returned in miles. The coordinate-pair methods all lead to CalculateDistance.
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Entity.Net.Location;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Models;
using MvvmCross.Platform;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Helpers
{
    public static class LocationHelper
    {
        public static double CalculateDistanceInMeters(LocationCoordinates origin, LocationCoordinates destination)
        {
            return CalculateDistance(origin.Latitude, origin.Longitude, destination.Latitude, destination.Longitude);
        }

        private static double deg2rad(double deg)
        {
            return deg * Math.PI / 180;
        }

        private static double rad2deg(double rad)
        {
            return (rad / Math.PI) * 180;
        }

        public static double CalculateDistanceInMiles(LocationCoordinates origin, LocationCoordinates destination)
        {
            // The factor is 0.00062137 miles per meter, so 1000 m gives about 0.621 miles.
            return CalculateDistanceInMeters(origin, destination) * 0.00062137;
        }

        public static double ConvertMetersToMiles(int distanceInMeters)
        {
            return distanceInMeters * 0.00062137;
        }

        public static double ConvertMetersToMiles(float distanceInMeters)
        {
            return distanceInMeters * 0.00062137;
        }

        public static double ConvertMilesToKilometers(double distanceInMiles)
        {
            return distanceInMiles * 1.60934;
        }

        public static async Task<IEnumerable<double>> CalculateDistances(LocationCoordinates origin,
            IEnumerable<LocationCoordinates> destinations)
        {
            IEnumerable<double> distancesInMiles = null;
            // Returns null when no IGoogleApiService is registered, or when either the call or the
            // API result reports failure, so callers must check for null.
            if (Mvx.TryResolve(out IGoogleApiService googleApiService))
            {
                var distanceResponse = await googleApiService.GetDistances(origin, destinations).ConfigureAwait(false);
                if (distanceResponse.Success && distanceResponse.Result.IsSucceed)
                {
                    var googleDistanceMatrixDto = distanceResponse.Result.DestinationDistances;
                    // Each returned entry is read as meters and turned into miles. The result is a
                    // LINQ projection, evaluated when it is enumerated.
                    distancesInMiles = googleDistanceMatrixDto.Select(ConvertMetersToMiles);
                }
            }
            return distancesInMiles;
        }

        /// <summary>
        /// Uses the spherical law of cosines on inputs in degrees and returns meters.
        /// </summary>
        public static double CalculateDistance(double lat1, double lon1, double lat2, double lon2)
        {
            if (lat1 == lat2 && lon1 == lon2)
                return 0;

            double theta = lon1 - lon2;
            double dist = Math.Sin(deg2rad(lat1)) * Math.Sin(deg2rad(lat2)) + Math.Cos(deg2rad(lat1)) * Math.Cos(deg2rad(lat2)) * Math.Cos(deg2rad(theta));
            dist = Math.Acos(dist);

            // For very close points, rounding can push the cosine sum slightly past 1, which makes
            // Acos return NaN; that case is reported as 0.
            if (Double.IsNaN(dist))
                return 0;

            dist = rad2deg(dist);

            // The central angle in degrees becomes nautical miles (60 per degree), then statute
            // miles (1.1515 each), then meters (1609.344 per mile).
            dist = dist * 60 * 1.1515;
            dist = dist * 1609.344;
            return (dist);
        }
    }
}
