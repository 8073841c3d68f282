/*
 * Maps a boolean to visibility: true shows the view, and false hides it as Gone by default.
 */
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Infrastructure.Converters
{
    public class BooleanVisibilityConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any parameter whose text is "invisible" hides the view with Invisible instead,
            // keeping its layout space.
            var defaultValue = parameter != null && parameter.ToString() == "invisible" ?  ViewStates.Invisible :  ViewStates.Gone;

            return !value ? defaultValue : ViewStates.Visible;
        }
    }
}
