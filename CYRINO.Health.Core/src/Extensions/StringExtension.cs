/*
 * String helpers for null-or-empty checks, media URL building, lenient parsing to DateTime and
 * Guid, and length or truncation counted in text elements.
 */
using System;
using System.Globalization;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Extensions
{
    public static class StringExtension
    {
        public static bool IsEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        public static string ToThumbnailUrl(this string str)
        {
            // Null or empty input yields an empty string; otherwise the name is appended after a
            // slash, so "a.jpg" becomes the thumbnail base URL plus "/a.jpg".
            if (str.IsEmpty()) return string.Empty;

            return string.Format("{0}/{1}", AppSettings.MediaBaseUrlThumbnail, str);
        }

        public static string ToPhotoUrl(this string str)
        {
            return string.Format("{0}/{1}", AppSettings.MediaBaseUrlPhoto, str);
        }

        public static DateTime ToDate(this string datetime)
        {
            DateTime date = DateTime.MinValue;
            // A failed parse leaves the result at DateTime.MinValue, so callers must treat that
            // value as no date.
            DateTime.TryParse(datetime, out date);

            return date;
        }

        public static Guid ToGuid(this string parsedString)
        {
            if (!string.IsNullOrEmpty(parsedString))
            {
                // Quotes are stripped so that a JSON-quoted Guid string still parses; any failure
                // returns Guid.Empty.
                parsedString = parsedString.Replace("\"", "");
                Guid guidResult;
                if (Guid.TryParse(parsedString, out guidResult))
                    return guidResult;
            }
            return Guid.Empty;
        }

        public static string CharsSubstring(this string text, int length)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            var element = StringInfo.ParseCombiningCharacters(text);
            if (element.Length > length)
                text = text.Substring(0, element[length]);

            return text;
        }

        public static int CharsLength(this string text)
        {
            // On Android the UTF-16 length is returned, so a combining sequence counts as several
            // characters there but as one on other platforms.
            if (AppRes.Platform == PlatformType.Android)
                return text.Length;

            return StringInfo.ParseCombiningCharacters(text).Length;
        }
    }
}
