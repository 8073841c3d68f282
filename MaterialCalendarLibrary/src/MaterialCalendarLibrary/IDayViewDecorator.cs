namespace MaterialCalendarLibrary {
	using Android.Runtime;

	/// <summary>
	/// <para> Provides a means of decorating individual days in DayView-s </para>
	/// </summary>
	/// <java-name>com/dorberel/materialcalendarview/DayViewDecorator</java-name>
	[Register ("com/dorberel/materialcalendarview/DayViewDecorator", "", "MaterialCalendarLibrary.IDayViewDecoratorInvoker")]
	public interface IDayViewDecorator : IJavaObject {

		/// <summary>
		/// <para>decorate the day represented by day for the MaterialCalendarView represented by widget.</para>
		/// </summary>
		/// <java-name>decorate</java-name>
		[Register ("decorate", "(Lcom/dorberel/materialcalendarview/DayViewFacade;)V", "GetDecorate_Lcom_dorberel_materialcalendarview_DayViewFacade_Handler:MaterialCalendarLibrary.IDayViewDecoratorInvoker, MaterialCalendarLibrary")]
		void Decorate (global::MaterialCalendarLibrary.DayViewFacade p0);

		/// <summary>
		/// <para>Return true if this decorator should be applied to the provided day</para>
		/// </summary>
		/// <java-name>shouldDecorate</java-name>
		[Register ("shouldDecorate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Z", "GetShouldDecorate_Lcom_dorberel_materialcalendarview_CalendarDay_Handler:MaterialCalendarLibrary.IDayViewDecoratorInvoker, MaterialCalendarLibrary")]
		bool ShouldDecorate (global::MaterialCalendarLibrary.CalendarDay p0);

	}
}
