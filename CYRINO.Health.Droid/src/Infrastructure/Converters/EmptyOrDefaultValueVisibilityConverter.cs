/*
 * Hides a view when its bound string, collection or integer is empty or zero, and shows it for
 * anything else.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Android.Views;
using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Infrastructure.Converters
{
    public class EmptyOrDefaultValueVisibilityConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                // Checked before IEnumerable because a string is also one.
                case string stringValue:
                    return string.IsNullOrEmpty(stringValue) ? ViewStates.Gone : ViewStates.Visible;

                case IEnumerable enumValue:
                    return (enumValue.Count() > 0) ? ViewStates.Visible : ViewStates.Gone;

                case int intValue:
                    return intValue == 0 ? ViewStates.Gone : ViewStates.Visible;

                // Null matches no type pattern, so it too shows the view.
                default:
                    return ViewStates.Visible;
            }
        }
    }
}
