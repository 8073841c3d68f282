/*
 * Returns the negation of the bound boolean, letting a view property follow the opposite of a
 * view-model flag.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Infrastructure.Converters
{
    public class InverseBooleanConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }
    }
}
