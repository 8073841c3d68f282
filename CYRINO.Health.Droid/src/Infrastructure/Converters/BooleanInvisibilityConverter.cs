/*
 * Binds a boolean to an Android view state: true makes the view Invisible, keeping its layout
 * space, and false makes it Visible.
 */
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Infrastructure.Converters
{
    public class BooleanInvisibilityConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value ? ViewStates.Visible : ViewStates.Invisible;
        }
    }
}
