/*
 * Shows a view only when the nullable boolean is exactly false; true and null both give Gone,
 * since null never equals false.
 */
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Infrastructure.Converters
{
    public class InverseBooleanNullableVisibilityConverter : MvxValueConverter<bool?, ViewStates>
    {
        protected override ViewStates Convert(bool? value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == false ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
