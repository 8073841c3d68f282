/*
 * Converts a coaching overview page index into that page's illustration drawable. Indexes 0, 1 and
 * 2 each give one drawable id, and any other index gives 0, which is no generated resource id.
 */
using System;
using System.Globalization;

using CYRINO.Health.Core.Enums;

using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Views.Coach
{
    public class CoachingOverviewPageConverter : MvxValueConverter<int, int>
    {
        protected override int Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case 0: return Resource.Drawable.question_mark;
                case 1: return Resource.Drawable.ready_or_not;
                case 2: return Resource.Drawable.exercise_logging;
                default: return 0;
            }
        }
    }
}
