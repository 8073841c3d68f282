/*
 * Looks up a localized string by member name on the Strings resource class, and can change its
 * case according to the binding parameter.
 */
using System;
using System.Reflection;
using static CYRINO.Health.Core.Resources.AppRes;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Core.Converters
{
    public class StringResourceConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must name a public static property of Strings or, when no property
            // matches, a public static field of it.
            System.Reflection.PropertyInfo property = typeof(Strings).GetProperty(value);
            string propertyDescription = null;

            if (property == null)
            {
                //check fields
                FieldInfo field = typeof(Strings).GetField(value);
                propertyDescription = (string) field.GetValue(null);
            }
            else
                propertyDescription = (string) property.GetValue(null, null);

            ConverterTransform transform;
            // A null or unparseable parameter leaves the text unchanged. The parameter AllCaps
            // upper-cases it with the current culture, SmallCaps lower-cases it, and any other
            // ConverterTransform member leaves it as is.
            bool converterTransformSuccessfull = Enum.TryParse(parameter == null ? null : parameter.ToString(), out transform);
            if (converterTransformSuccessfull)
            {
                switch (transform)
                {
                    case ConverterTransform.AllCaps:
                        propertyDescription = propertyDescription.ToUpper();
                        break;
                    case ConverterTransform.SmallCaps:
                        propertyDescription = propertyDescription.ToLower();
                        break;
                }
            }

            return propertyDescription;
        }
    }
}
