/*
 * Picks the small favourite star icon: marked when the bound value is true, unmarked when false,
 * with no parameter handling.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Converters
{
    public class IsStarSelectedBoolToSmallImageIDValueConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value
                ? Resource.Drawable.workout_12_icon_favorite_small_marked
                : Resource.Drawable.workout_12_icon_favorite_small_unmarked;
        }
    }
}
