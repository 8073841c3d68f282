/*
 * Turns an enum value into the Name of the DisplayAttribute on its declared field, falling back to
 * the value's ToString when that field has no such attribute.
 */
using System;
using System.Linq;
using System.Reflection;
using MvvmCross.Platform.Converters;
using System.Globalization;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Converters
{
    public class EnumDisplayNameValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value is cast to Enum, so a non-enum value throws InvalidCastException.
            return GetEnumDisplayName((Enum) value);
        }

        public static string GetEnumDisplayName(Enum value)
        {
            var f = value.GetType().GetTypeInfo().DeclaredFields.FirstOrDefault(x => x.Name == value.ToString());
            var attributes = (DisplayAttribute[]) f.GetCustomAttributes(typeof(DisplayAttribute), false);

            return (attributes != null && attributes.Length > 0) ? attributes[0].Name : value.ToString();
        }
    }
}
