/*
 * Converts between .NET DateTime, the calendar library's CalendarDay and Java Calendar
 * milliseconds. Months shift by one because Java months run 0–11 while DateTime months run 1–12.
 * It can also find a chosen weekday in the same week as a date.
 */
using System;
using Java.Util;
using MaterialCalendarLibrary;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class CalendarHelper
    {
        private const int JavaToCSharpGregorianCalendarMonthDeviation = 1;

        public static DateTime GetDayOfWeekDate(DateTime dateInWeek, DayOfWeek dayOfWeekToFindDate)
        {
            // Steps back 0–6 days to the nearest dayOfWeekToFindDate on or before the date,
            // keeping the time of day. Example: Thursday (4) looking for Monday (1) gives (4 - 1 +
            // 7) % 7 = 3, so three days earlier.
            return dateInWeek.AddDays(-((((int) dateInWeek.DayOfWeek - (int) dayOfWeekToFindDate) + 7) % 7));
        }

        public static DateTime ToDateTime(this CalendarDay calendarDay)
        {
            // Example: CalendarDay month 0 (January) becomes DateTime month 1; the reverse
            // conversion below subtracts the same one.
            return new DateTime(calendarDay.Year, calendarDay.Month + JavaToCSharpGregorianCalendarMonthDeviation, calendarDay.Day);
        }

        public static CalendarDay ToGregorianDate(this DateTime dateTime)
        {
            return CalendarDay.From(dateTime.Year, dateTime.Month - JavaToCSharpGregorianCalendarMonthDeviation, dateTime.Day);
        }

        public static long GetGregorianCalendarTimeInMs(this DateTime dateTime)
        {
            // Calendar.Instance starts at the current moment in the device's default time zone.
            // Milliseconds are not set, so they carry over from now, and the result is read as
            // local time.
            var calendar = Calendar.Instance;
            calendar.Set(CalendarField.DayOfMonth, dateTime.Day);
            calendar.Set(CalendarField.HourOfDay, dateTime.Hour);
            calendar.Set(CalendarField.Minute, dateTime.Minute);
            calendar.Set(CalendarField.Second, dateTime.Second);
            calendar.Set(CalendarField.Month, dateTime.Month - JavaToCSharpGregorianCalendarMonthDeviation);
            calendar.Set(CalendarField.Year, dateTime.Year);
            return calendar.TimeInMillis;
        }                            
    }
}
