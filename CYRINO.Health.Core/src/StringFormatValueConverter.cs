/*
 * MvvmCross converter that applies the binding parameter as a .NET format string to the bound
 * value.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;


namespace CYRINO.Health.Core
{
    public class StringFormatValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            if (parameter == null)
            {
                return value;
            }

            // Parameter "0.00" with value 3.14159 builds "{0:0.00}" and yields "3.14"; the culture
            // argument is not used, so the current culture applies.
            return string.Format("{0:" + parameter + "}", value);
        }
    }
}
