/*
 * Date helpers for formatting, Sunday-to-Saturday week bounds, month bounds and JSON storage of
 * nullable DateTimeOffset values. GetDateTimeOffset and GetDateTimeOffsetSerialized work as a
 * getter and setter pair around a cached field and a serialized string.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Extensions
{
    public static class DateTimeExtension
    {
        /// <summary>
        /// None of these format calls pass a culture, so "/" and the month and day names follow the
        /// current culture.
        /// </summary>
        public static string ToSlashDateString(this DateTime date)
        {
            return date.ToString("MM/dd/yyyy");
        }
        public static string ToLongWithDayDateString(this DateTime date)
        {
            return date.ToString("ddd, MMMM dd, yyyy, hh:mm tt");
        }

        /// <summary>
        /// default(DateTime) means no value and yields an empty string; otherwise only the time of
        /// day is printed, in 24-hour form.
        /// </summary>
        public static string ToDurationString(this DateTime time)
        {
            if (time == default(DateTime))
            {
                return string.Empty;
            }

            return time.ToString("HH:mm:ss");
        }

        public static string ToDateWithMonthString(this DateTime time)
        {
            return time.ToString("MMMM dd, yyyy");
        }

        public static bool IsSameWeek(this DateTime source, DateTime param)
        {
            return source.WeekStartDate() == param.WeekStartDate();
        }

        /// <summary>
        /// Subtracts the DayOfWeek number, where Sunday is 0, from the date part; for example, a
        /// Wednesday the 10th minus 3 days gives Sunday the 7th at midnight.
        /// </summary>
        public static DateTime WeekStartDate(this DateTime date)
        {
            return date.Date.AddDays(-(int)date.DayOfWeek);
        }

        public static DateTime WeekEndDate(this DateTime date)
        {
            return date.WeekStartDate().AddDays(6);
        }

        /// <summary>
        /// Subtracting Day - 1 days lands on the 1st at midnight; for example, the 17th minus 16
        /// days gives the 1st.
        /// </summary>
        public static DateTime MonthStartDate(this DateTime date)
        {
            return date.Date.AddDays(-date.Day + 1);
        }

        public static DateTime MonthEndDate(this DateTime date)
        {
            // Moving to the next month's 1st and stepping back one day works for months of any
            // length.
            return date.MonthStartDate().AddMonths(1).AddDays(-1);
        }

        public static bool IsSameMonth(this DateTime source, DateTime param)
        {
            return source.Year == param.Year && source.Month == param.Month;
        }

        /// <summary>
        /// ToLocalTime treats an Unspecified kind as UTC, which is why a warning is logged before
        /// both dates are compared as local days.
        /// </summary>
        public static bool IsSameLocalDate(this DateTime source, DateTime param)
        {
            if(source.Kind == DateTimeKind.Unspecified || param.Kind == DateTimeKind.Unspecified)
                Logger.Warn("Ensure that both date params have a kind to be sure function working correct.");

            return source.ToLocalTime().Date == param.ToLocalTime().Date;
        }

        /// <summary>
        /// With an offset in the pattern, ParseExact returns the value converted to local time. A
        /// null provider means the current culture, and input that does not match the pattern
        /// throws FormatException.
        /// </summary>
        public static DateTime ConvertToLocalTime(string date)
        {  
            // "yyyy-MM-ddTHH:mm:sszzz"            
            DateTime dt = DateTime.ParseExact(date, "yyyy-MM-ddTHH:mm:sszzz", null);

            return dt;
        }

        public static string TimeZone(this DateTime date)
        {
            return TimeZoneInfo.Local.IsDaylightSavingTime(date) ? TimeZoneInfo.Local.DaylightName : TimeZoneInfo.Local.StandardName;
        }

        public static int TotalMonths(this DateTime start, DateTime end)
        {
            // Counts calendar-month steps and ignores days; for example, the 31st of one month to
            // the 1st of the next gives 1. The absolute value makes argument order irrelevant.
            return Math.Abs((start.Year * 12 + start.Month) - (end.Year * 12 + end.Month));
        }

        public static List<string> DaysOfWeekAbbrList()
        {
            var daysOfWeekAbrList = new List<string>();

            // Enum order starts at Sunday, giving S, M, T, W, T, F, S, so the letters are not
            // unique.
            foreach (var value in Enum.GetValues(typeof(DayOfWeek)))
            {
                daysOfWeekAbrList.Add(value.ToString().Substring(0, 1));
            }
            return daysOfWeekAbrList;
        }

        /// <summary>
        /// The cached field wins if it is set; otherwise the stored JSON is parsed and written back
        /// to the field through ref, so later calls skip parsing. A null stored string leaves the
        /// field null.
        /// </summary>
        public static DateTimeOffset? GetDateTimeOffset(ref DateTimeOffset? localField, string dbStorageProperty)
        {
            DateTimeOffset? GetDeserializedDate()
            {
                DateTimeOffset? result = null;

                if (dbStorageProperty != null)
                {
                    result = JsonConvert.DeserializeObject<DateTimeOffset?>(dbStorageProperty);
                }

                return result;
            }

            return localField = localField ?? GetDeserializedDate();
        }

        /// <summary>
        /// Updates the cached field first, then returns the JSON to store, or null for a null
        /// value, so the field and the stored string stay in step.
        /// </summary>
        public static string GetDateTimeOffsetSerialized(ref DateTimeOffset? localField, DateTimeOffset? dateValue)
        {
            localField = dateValue;

            if (localField == null)
            {
                return null;
            }

            return JsonConvert.SerializeObject(localField);
        }
    }
}
