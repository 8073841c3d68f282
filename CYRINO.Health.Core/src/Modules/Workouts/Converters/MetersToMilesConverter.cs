/*
 * Converts a distance in meters into a miles string with one decimal place, for display bindings.
 */
using System;
using System.Globalization;
using CYRINO.Health.Core.Helpers;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Core.Modules.Workouts.Converters {
    public class MetersToMilesConverter : MvxValueConverter<float, string>
    {
        protected override string Convert (float value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion goes through decimal so that Math.Round keeps exactly one decimal
            // place. ToString formats with the thread's current culture, not the culture argument.
            return Math.Round ((decimal)LocationHelper.ConvertMetersToMiles (value), 1).ToString ();
        }
    }
}
