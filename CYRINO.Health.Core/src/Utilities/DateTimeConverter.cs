/*
 * Turns a date into short relative labels for grouped lists: week headers ("This Week", "Last
 * Week" or a start–end range) and day labels ("Yesterday", an abbreviated weekday, or month and
 * day). Each public method converts the input to local time, then tests it against half-open
 * ranges built from DateTimeExtension week bounds around DateTime.Now, so the result depends on
 * the clock at call time. Private helpers split into range tests and formatters that read the same
 * week bounds.
 */
using System;
using CYRINO.Health.Core.Extensions;

namespace CYRINO.Health.Core.Utilities
{
    public class DateTimeConverter
    {
        private const string WeekDayFormat = "ddd";
        private const string EarlierDayFormat = "MMM d";
        private const string SimpleWeekFormat = "MMM d";
        private const string WeekYearFormat = "MMM d, yyy";
        private const string Yesterday = "Yesterday";
        private const string ThisWeek = "This Week";
        private const string LastWeek = "Last Week";
        public string GetWeekName(DateTime date)
        {
            // Last week is tested only when this week fails; dates after the current week also
            // fall through to the range label.
            if (IsThisWeek(date.ToLocalTime()))
            {
                return ThisWeek;
            }

            if (IsLastWeek(date.ToLocalTime()))
            {
                return LastWeek;
            }

            return GetEarlierWeekName(date.ToLocalTime());
        }

        public string GetDayName(DateTime date)
        {
            // Within this week the label is "Yesterday" or a weekday name; every other date, past
            // or future, gets month and day.
            if (IsThisWeek(date.ToLocalTime()))
            {
                return GetThisWeekDayName(date.ToLocalTime());
            }

            return GetEarlierDayName(date.ToLocalTime());
        }

        public bool IsThisWeek(DateTime date)
        {
            // Range runs from this week's start up to, but not including, one day past the week
            // end reported for now.
            var dateStart = DateTimeExtension.WeekStartDate(DateTime.Now);
            var dateEnd = GetNextWeekStartDate();
            return IsCurrentWeek(dateStart, dateEnd, date.ToLocalTime());
        }

        private string GetEarlierWeekName(DateTime date)
        {
            // The start shows a year only when the week crosses a year boundary; the end always
            // carries one.
            var startOfWeekName = IsDifferentYearsInWeek(date) ? GetStartOfWeekYearName(date) : GetStartOfWeekName(date);
            return $"{startOfWeekName} - {GetEndOfWeekYearName(date)}";
        }

        private bool IsLastWeek(DateTime date)
        {
            // Seven days before this week's start, up to that start, which is excluded.
            var weekStart = DateTimeExtension.WeekStartDate(DateTime.Now).AddDays(-7);
            var startNextWeek = DateTimeExtension.WeekStartDate(DateTime.Now);
            return IsCurrentWeek(weekStart, startNextWeek, date);
        }

        private bool IsCurrentWeek(DateTime startOfWeek, DateTime startOfNextWeek, DateTime date)
        {
            // Start inclusive, end exclusive; DateTime.Compare compares ticks and ignores Kind.
            return DateTime.Compare(date, startOfWeek) >= 0
                                 && DateTime.Compare(date, startOfNextWeek) < 0;
        }

        private bool IsDifferentYearsInWeek(DateTime date)
        {
            var startOfWeek = DateTimeExtension.WeekStartDate(date);
            var endOfWeek = DateTimeExtension.WeekEndDate(date);
            return startOfWeek.Year != endOfWeek.Year;
        }

        private bool IsYesterday(DateTime date)
        {
            var yesterdayDate = DateTime.Now;
            yesterdayDate = yesterdayDate.AddDays(-1);
            // Compares calendar days only, so any time on the previous local day matches.
            return DateTime.Compare(yesterdayDate.Date, date.Date) == 0;
        }

        private string GetThisWeekDayName(DateTime date)
        {
            if (IsYesterday(date))
            {
                return Yesterday;
            }

            return date.ToString(WeekDayFormat);
        }

        private string GetEarlierDayName(DateTime date)
        {
            return date.ToString(EarlierDayFormat);
        }

        private string GetStartOfWeekName(DateTime date)
        {
            return DateTimeExtension.WeekStartDate(date).ToString(SimpleWeekFormat);
        }

        private string GetStartOfWeekYearName(DateTime date)
        {
            return DateTimeExtension.WeekStartDate(date).ToString(WeekYearFormat);
        }

        private string GetEndOfWeekYearName(DateTime date)
        {
            return DateTimeExtension.WeekEndDate(date).ToString(WeekYearFormat);
        }

        private DateTime GetNextWeekStartDate()
        {
            var endOfWeek = DateTimeExtension.WeekEndDate(DateTime.Now);
            return endOfWeek.AddDays(1);
        }
    }
}
