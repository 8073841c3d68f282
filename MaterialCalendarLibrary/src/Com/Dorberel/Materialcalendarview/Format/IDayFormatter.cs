namespace Com.Dorberel.Materialcalendarview.Format
{
	using System;
	using Android.Runtime;

	/// <summary>
	/// <para> Provides a means of formatting the dates shown on the widget </para>
	/// </summary>
	/// <java-name>com/dorberel/materialcalendarview/format/DayFormatter</java-name>
	[Register ("com/dorberel/materialcalendarview/format/DayFormatter", "", "Com.Dorberel.Materialcalendarview.Format.IDayFormatterInvoker")]
	public interface IDayFormatter : IJavaObject {

		/// <summary>
		/// <para>Returns the label to show for the given day.</para>
		/// </summary>
		/// <java-name>format</java-name>
		[Register ("format", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Ljava/lang/String;", "GetFormat_Lcom_dorberel_materialcalendarview_CalendarDay_Handler:Com.Dorberel.Materialcalendarview.Format.IDayFormatterInvoker, MaterialCalendarLibrary")]
		string Format (global::MaterialCalendarLibrary.CalendarDay p0);

	}
}
