using Android.Runtime;

namespace MaterialCalendarLibrary {

	/// <summary>
	/// Whether the calendar pages by month or by week.
	/// </summary>
	[Register ("com/dorberel/materialcalendarview/CalendarMode", DoNotGenerateAcw=true)]
	public sealed class CalendarMode : global::Java.Lang.Object {

		CalendarMode (string name, int visibleWeeksCount)
		{
			Name = name;
			VisibleWeeksCount = visibleWeeksCount;
		}

		public string Name { get; }
		public int VisibleWeeksCount { get; }

		[Register ("MONTHS")]
		public static CalendarMode Months { get; } = new CalendarMode ("MONTHS", 6);

		[Register ("WEEKS")]
		public static CalendarMode Weeks { get; } = new CalendarMode ("WEEKS", 1);

		public override string ToString ()
		{
			return Name;
		}
	}
}
