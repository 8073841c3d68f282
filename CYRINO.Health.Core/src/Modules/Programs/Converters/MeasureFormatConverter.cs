using System;
using System.Text.RegularExpressions;
using CYRINO.ProgramService.Dto;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Core.Modules.Programs.Converters
{
    /// <summary>
    /// Two-way binding between a decimal measurement and text. Zero shows as blank, and input is
    /// checked with a per-measurement pattern.
    /// </summary>
    public class MeasureFormatConverter : MvxValueConverter<decimal, string>
    {
        //Save previous value to use it if out of validation field was changed
        private decimal _oldValue = decimal.Zero;

        protected override string Convert(decimal value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Zero is treated as "not entered" and shown empty, so a real zero cannot be
            // displayed.
            if (value == decimal.Zero)
            {
                return string.Empty;
            }
            // Uses the current culture's separator, while ConvertBack accepts both ',' and '.'.
            return value.ToString();
        }

        private decimal Validate(string input, string pattern)
        {
            // Search for the valid value
            var match = Regex.Match(input, pattern).Value;

            // If the field was cleared, store zero; if match not found, return the last valid value
            if (string.IsNullOrEmpty(match))
            {
                return string.IsNullOrEmpty(input) ? (_oldValue = decimal.Zero) : _oldValue;
            }

            // Save value as last valid and return it
            return _oldValue = System.Convert.ToDecimal(match.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
        }

        protected override decimal ConvertBack(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var result = decimal.Zero;
            // The parameter must be the exact name of a MeasurementType value, or Enum.Parse
            // throws. A null parameter throws here.
            var enumType = (MeasurementType)Enum.Parse(typeof(MeasurementType), parameter.ToString());

            switch (enumType)
            {
                case MeasurementType.Weight:
                    // Up to three whole digits and one optional decimal, for example 180 or 180.5.
                    // 1805 fails, so the last valid value is kept.
                    result = Validate(value, "^[0-9]{1,3}([.,][0-9]{1})?$");
                    break; 
                case MeasurementType.Waist:
                    // Only two whole digits, so the largest is 99.9. For example, 105 is rejected.
                    result = Validate(value, "^[0-9]{1,2}([.,][0-9]{1})?$");
                    break;
            }
            return result;
        }
    }
}
