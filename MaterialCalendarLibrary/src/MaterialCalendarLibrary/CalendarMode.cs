using Android.Runtime;

namespace MaterialCalendarLibrary {

	/// <summary>
	/// Whether the calendar pages by month or by week.
	/// </summary>
	[Register ("com/dorberel/materialcalendarview/CalendarMode", DoNotGenerateAcw=true)]
	public sealed class CalendarMode : global::Java.Lang.Object {

		CalendarMode (string name)
		{
			Name = name;
		}

		public string Name { get; }

		[Register ("WEEKS")]
		public static CalendarMode Weeks { get; } = new CalendarMode ("WEEKS");

		public override string ToString ()
		{
			return Name;
		}
	}
}
