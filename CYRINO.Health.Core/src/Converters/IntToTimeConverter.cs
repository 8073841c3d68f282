using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace CYRINO.Health.Core.Converters
{
    public class IntToTimeConverter : MvxValueConverter<int, string>
    {
        /// <summary>
        /// value is in seconds. 3725 gives "01:02:05" and 125 gives "02:05". The "hh" part wraps at
        /// 24 hours, so days are not shown.
        /// </summary>
        protected override string Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {

            var time = TimeSpan.FromSeconds(value);
            //here backslash is must to tell that colon is
            //not the part of format, it just a character that we want in output
            var format = time >= TimeSpan.FromHours(1) ? @"hh\:mm\:ss" : @"mm\:ss"; ;
            var str = time.ToString(format);

            return str;
        }
    }
}
