/*
 * Formats a phone number for display from its digits, and strips the formatting again when the
 * view writes the value back.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Core.Converters
{
    public class PhoneNumberValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // After non-digits are removed, the output depends on the digit count. Up to 3 digits
            // are returned unchanged, 4 to 7 become 555-1234, and 8 or more become (555) 123-4567,
            // with every digit past the sixth in the last group.
            var val = Regex.Replace(value.ToString(), @"\D", "");

            if (val.Length <= 3)
            {
                return val;
            } 
            else if (val.Length <= 7)
            {
                return string.Format("{0}-{1}",
                     val.Substring(0, 3), val.Substring(3));
            }
            else
            {
                return string.Format("({0}) {1}-{2}",
                     val.Substring(0, 3), val.Substring(3, 3), val.Substring(6));
            }
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Regex.Replace(value.ToString(), @"\D", "");
        }
    }
}
