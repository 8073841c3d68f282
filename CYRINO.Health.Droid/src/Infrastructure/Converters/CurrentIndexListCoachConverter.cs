/*
 * Turns an index into four flags with only that position set, so index 2 gives false, false, true,
 * false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Infrastructure.Converters
{
    public class CurrentIndexListCoachConverter : MvxValueConverter<int, List<bool>>
    {
        protected override List<bool> Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            bool[] booleaList = {false, false, false, false};
            // Indexes outside 0 to 3 throw IndexOutOfRangeException.
            booleaList[value] = true;
            return booleaList.ToList();
        }
    }
}
