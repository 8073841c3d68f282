namespace Com.Dorberel.Materialcalendarview.Format
{
	using Android.Runtime;

	/// <summary>
	/// <para> Provides a means of formatting the title shown on the widget </para>
	/// </summary>
	/// <java-name>com/dorberel/materialcalendarview/format/TitleFormatter</java-name>
	[Register ("com/dorberel/materialcalendarview/format/TitleFormatter", "", "Com.Dorberel.Materialcalendarview.Format.ITitleFormatterInvoker")]
	public interface ITitleFormatter : IJavaObject {

		/// <summary>
		/// <para>Returns the title to show for the given day.</para>
		/// </summary>
		/// <java-name>format</java-name>
		[Register ("format", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Ljava/lang/CharSequence;", "GetFormat_Lcom_dorberel_materialcalendarview_CalendarDay_Handler:Com.Dorberel.Materialcalendarview.Format.ITitleFormatterInvoker, MaterialCalendarLibrary")]
		Java.Lang.ICharSequence FormatFormatted (global::MaterialCalendarLibrary.CalendarDay p0);

	}
}
