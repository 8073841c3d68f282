/*
 * Resizes the am/pm part of a time text: each regex match gets an absolute size span whose dp size
 * comes from the binding parameter.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Android.Text;
using Android.Text.Style;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Infrastructure.Converters
{
    public class ScheduleTimePeriodValueConverter : MvxValueConverter<string, ISpanned>
    {
        /// <summary>
        /// Matches a whole-word am or pm plus any following space-separated words or +number
        /// tokens, so in "10:00 pm +1" the span covers "pm +1".
        /// </summary>
        private static readonly string Pattern = "([ap][m]\\b)(\\s{1}((\\+\\d+)|\\w)+)*";
        private static readonly Regex RegEx = new Regex(Pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        protected override ISpanned Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value))
                return null;

            var spannableString = new SpannableString(value);

            try
            {
                var matches = RegEx.Matches(value);
                // The parameter is a dp size converted to whole pixels; a null or non-numeric one
                // throws and is caught.
                var period = (int) DimensionHelper.DpToPixels(float.Parse(parameter.ToString()));
                foreach (Match match in matches)
                    spannableString.SetSpan(
                        new AbsoluteSizeSpan(period), match.Index, match.Index + match.Length,
                        SpanTypes.InclusiveInclusive);
            }
            catch (Exception ex)
            {
                // Errors are logged and the text is still returned, possibly unstyled.
                Logger.Error(ex.TraceMessage());
            }

            return spannableString;
        }
    }
}
