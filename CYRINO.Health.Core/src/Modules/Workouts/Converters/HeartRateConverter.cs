/*
 * Converts an integer heart rate into display text, showing "--" instead of the number for low or
 * missing readings.
 */
using System;
using System.Globalization;
using CYRINO.Health.Core.Enums;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Core.Modules.Workouts.Converters {
    public class HeartRateConverter : MvxValueConverter<int, string>
    {
        protected override string Convert (int value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only values above 25 are shown. For example, 25 or 0 gives "--" and 26 gives "26".
            return (value > 25) ? value.ToString () : "--";
        }
    }
}
