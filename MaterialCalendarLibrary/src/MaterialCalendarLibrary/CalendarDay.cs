/*
 * Holds a year, a zero-based month and a day, with equality on all three fields. The constructor
 * is private, so From is the way to make one. ToString prints the month plus one.
 */
using Android.Runtime;

namespace MaterialCalendarLibrary {

	/// <summary>
	/// One day of the calendar; Month counts from 0, as in java.util.Calendar.
	/// </summary>
	[Register ("com/dorberel/materialcalendarview/CalendarDay", DoNotGenerateAcw=true)]
	public sealed class CalendarDay : global::Java.Lang.Object {

		CalendarDay (int year, int month, int day)
		{
			Year = year;
			Month = month;
			Day = day;
		}

		public int Year { get; }
		public int Month { get; }
		public int Day { get; }

		[Register ("from", "(III)Lcom/dorberel/materialcalendarview/CalendarDay;", "")]
		public static CalendarDay From (int year, int month, int day)
		{
			return new CalendarDay (year, month, day);
		}

		public override bool Equals (object obj)
		{
			return obj is CalendarDay other && other.Year == Year && other.Month == Month && other.Day == Day;
		}

		public override int GetHashCode ()
		{
			// Year 1, month 2, day 3 hashes to (12 + 2) * 32 + 3 = 451. Months 0–11 and days 0–31
			// always give distinct hashes.
			return (Year * 12 + Month) * 32 + Day;
		}

		public override string ToString ()
		{
			return $"CalendarDay{{{Year}-{Month + 1}-{Day}}}";
		}
	}
}
