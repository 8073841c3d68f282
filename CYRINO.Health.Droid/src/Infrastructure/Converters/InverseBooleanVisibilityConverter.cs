/*
 * Reverses the boolean visibility mapping: false shows the view and true removes it from layout as
 * Gone, ignoring any parameter.
 */
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Infrastructure.Converters
{
    public class InverseBooleanVisibilityConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
