/*
 * Converts between DayOfWeek and two kinds of text code: two-letter day-plan codes in both
 * directions, and three-letter uppercase labels. Every unknown input falls back to Sunday, so none
 * of these methods fails.
 */
using System;

namespace CYRINO.Health.Core.Extensions
{
    public static class DayOfWeekExtension
    {
        public static DayOfWeek ParseDayPlan(this string dayPlan)
        {
            // Matching is exact and case-sensitive, so "mo", "Mon" and null all return Sunday and
            // cannot be told apart from a real "SU".
            switch (dayPlan)
            {
                case "SU":
                    return DayOfWeek.Sunday;
                case "MO":
                    return DayOfWeek.Monday;
                case "TU":
                    return DayOfWeek.Tuesday;
                case "WE":
                    return DayOfWeek.Wednesday;
                case "TH":
                    return DayOfWeek.Thursday;
                case "FR":
                    return DayOfWeek.Friday;
                case "SA":
                    return DayOfWeek.Saturday;
                default:
                    return DayOfWeek.Sunday;
            }
        }

        /// <summary>
        /// Inverse of ParseDayPlan for all seven days, so a day converted with ToDayPlan and parsed
        /// back comes out unchanged. The default is reached only for an integer cast outside the
        /// enum range.
        /// </summary>
        public static string ToDayPlan(this DayOfWeek dayPlan)
        {
            switch (dayPlan)
            {
                case DayOfWeek.Sunday:
                    return "SU";
                case DayOfWeek.Monday:
                    return "MO";
                case DayOfWeek.Tuesday:
                    return "TU";
                case DayOfWeek.Wednesday:
                    return "WE";
                case DayOfWeek.Thursday:
                    return "TH";
                case DayOfWeek.Friday:
                    return "FR";
                case DayOfWeek.Saturday:
                    return "SA";
                default:
                    return "SU";
            }
        }

        /// <summary>
        /// Labels are fixed uppercase strings, so the result does not depend on the current
        /// culture, unlike formatting a date with "ddd".
        /// </summary>
        public static string ToShort(this DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return "SUN";
                case DayOfWeek.Monday:
                    return "MON";
                case DayOfWeek.Tuesday:
                    return "TUE";
                case DayOfWeek.Wednesday:
                    return "WED";
                case DayOfWeek.Thursday:
                    return "THU";
                case DayOfWeek.Friday:
                    return "FRI";
                case DayOfWeek.Saturday:
                    return "SAT";
                default:
                    return "SUN";
            }
        }
    }
}
