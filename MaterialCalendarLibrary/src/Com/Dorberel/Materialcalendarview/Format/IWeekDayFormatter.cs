namespace Com.Dorberel.Materialcalendarview.Format
{
	using Android.Runtime;

	/// <summary>
	/// <para> Provides a means of formatting the week day shown on the widget </para>
	/// </summary>
	/// <java-name>com/dorberel/materialcalendarview/format/WeekDayFormatter</java-name>
	[Register ("com/dorberel/materialcalendarview/format/WeekDayFormatter", "", "Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatterInvoker")]
	public interface IWeekDayFormatter : IJavaObject {

		/// <summary>
		/// <para>Returns the label to show for the given day of the week.</para>
		/// </summary>
		/// <java-name>format</java-name>
		[Register ("format", "(I)Ljava/lang/CharSequence;", "GetFormat_IHandler:Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatterInvoker, MaterialCalendarLibrary")]
		Java.Lang.ICharSequence FormatFormatted (int p0);

	}
}
