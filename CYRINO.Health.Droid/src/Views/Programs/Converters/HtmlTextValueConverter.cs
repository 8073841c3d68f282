/*
 * Turns a plain string with line breaks into styled Android text by parsing it as HTML. A null
 * value gives null.
 */
using System;
using System.Globalization;
using Android.OS;
using Android.Text;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Views.Programs.Converters
{
    public class HtmlTextValueConverter : MvxValueConverter<string, ISpanned>
    {
        protected override ISpanned Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // HTML parsing collapses raw line breaks into spaces, so each Environment.NewLine
            // becomes <br> first.
            string text = value.Replace(System.Environment.NewLine, "<br>");

            // The one-argument FromHtml is the only form below Android N. From N on, the
            // ModeLegacy flag is passed, which keeps the same parsing as that older call.
            if (Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.N)
            {
                return Html.FromHtml(text);
            }
            else
            {
                #pragma warning disable CS0618 // Type or member is obsolete
                var spanned = Html.FromHtml(text, FromHtmlOptions.ModeLegacy);
                #pragma warning restore CS0618 // Type or member is obsolete
                return spanned;
            }
        }
    }
}
