using System;

namespace MaterialCalendarLibrary {

	/// <summary>
	/// Carries the calendar, the day and whether it is now selected to handlers of DateChanged.
	/// </summary>
	public class DateSelectedEventArgs : EventArgs
	{
		public DateSelectedEventArgs (MaterialCalendarView p0, CalendarDay p1, bool p2)
		{
			P0 = p0;
			P1 = p1;
			P2 = p2;
		}

		public MaterialCalendarView P0 { get; }
		public CalendarDay P1 { get; }
		public bool P2 { get; }
	}

	/// <summary>
	/// Carries the calendar and the first day of the month now shown to handlers of MonthChanged.
	/// </summary>
	public class MonthChangedEventArgs : EventArgs
	{
		public MonthChangedEventArgs (MaterialCalendarView p0, CalendarDay p1)
		{
			P0 = p0;
			P1 = p1;
		}

		public MaterialCalendarView P0 { get; }
		public CalendarDay P1 { get; }
	}
}
