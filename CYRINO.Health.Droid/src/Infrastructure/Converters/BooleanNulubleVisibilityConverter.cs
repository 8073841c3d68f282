/*
 * Maps a nullable boolean to visibility where only true shows the view; false and null, read as
 * false by GetValueOrDefault, give Gone.
 */
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Infrastructure.Converters
{
    public class BooleanNulubleVisibilityConverter : MvxValueConverter<bool?, ViewStates>
    {
        protected override ViewStates Convert(bool? value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.GetValueOrDefault() == false ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
