// Stands in for MvvmCross.Platform.ExtensionMethods.MvxCrossCoreExtensions: turns a value into one
// that fits a given type (null to default, strings and numbers to enums, IConvertible changes,
// string parsing through the type's converter).
using System;
using System.ComponentModel;
using System.Globalization;

namespace MvvmCross.Platform.ExtensionMethods
{
    public static class MvxCrossCoreExtensions
    {
        /// <summary>
        /// A value that cannot be converted is returned unchanged.
        /// </summary>
        public static object MakeSafeValueCore(this Type propertyType, object value)
        {
            if (value == null)
            {
                return propertyType.IsValueType && Nullable.GetUnderlyingType(propertyType) == null
                    ? Activator.CreateInstance(propertyType)
                    : null;
            }

            if (propertyType.IsInstanceOfType(value))
            {
                return value;
            }

            var targetType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            try
            {
                if (targetType.IsEnum)
                {
                    return value is string text
                        ? Enum.Parse(targetType, text, true)
                        : Enum.ToObject(targetType, value);
                }

                if (targetType == typeof(string))
                {
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                }

                if (value is string s)
                {
                    // This stub parses strings through the target type's TypeConverter, so a
                    // string can become, for example, a Guid here. MvvmCross converts with
                    // Convert.ChangeType alone, which leaves such a value unconverted.
                    var converter = TypeDescriptor.GetConverter(targetType);
                    if (converter.CanConvertFrom(typeof(string)))
                    {
                        return converter.ConvertFromInvariantString(s);
                    }
                }

                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(targetType))
                {
                    return Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException
                                              || exception is OverflowException || exception is ArgumentException
                                              || exception is NotSupportedException)
            {
            }

            return value;
        }
    }
}
