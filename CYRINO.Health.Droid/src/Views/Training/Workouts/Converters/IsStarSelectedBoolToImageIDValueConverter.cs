/*
 * Picks the favourite star icon: marked when true. When false, it picks the small unmarked icon if
 * the binding parameter is a boxed false, and the regular unmarked icon otherwise, including when
 * the parameter is missing or true.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Converters
{
    public class IsStarSelectedBoolToImageIDValueConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
                return Resource.Drawable.workout_12_icon_favorite_marked;

            if (parameter is bool && !(bool)parameter)
                    return Resource.Drawable.workout_12_icon_favorite_small_unmarked;

                return Resource.Drawable.workout_12_icon_favorite_unmarked;
        }
    }
}
