/*
 * Picks the drawable resource id for an index circle: the active coach circle when the flag is
 * true, otherwise the inactive one.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Infrastructure.Converters
{
    public class IndexCircleCoachConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value ? Resource.Drawable.NotActiveCoachCircle : Resource.Drawable.ActiveCoachCircle;
        }
    }
}
