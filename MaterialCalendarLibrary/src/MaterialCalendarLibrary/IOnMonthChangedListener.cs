namespace MaterialCalendarLibrary {
	using Android.Runtime;

	/// <summary>
	/// <para> Listener for Month change </para>
	/// </summary>
	/// <java-name>com/dorberel/materialcalendarview/OnMonthChangedListener</java-name>
	[Register ("com/dorberel/materialcalendarview/OnMonthChangedListener", "", "MaterialCalendarLibrary.IOnMonthChangedListenerInvoker")]
	public interface IOnMonthChangedListener : IJavaObject {

		/// <summary>
		/// <para>Called when a new Month is visible</para>
		/// </summary>
		/// <java-name>onMonthChanged</java-name>
		[Register ("onMonthChanged", "(Lcom/dorberel/materialcalendarview/MaterialCalendarView;Lcom/dorberel/materialcalendarview/CalendarDay;)V", "GetOnMonthChanged_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Lcom_dorberel_materialcalendarview_CalendarDay_Handler:MaterialCalendarLibrary.IOnMonthChangedListenerInvoker, MaterialCalendarLibrary")]
		void OnMonthChanged (global::MaterialCalendarLibrary.MaterialCalendarView p0, global::MaterialCalendarLibrary.CalendarDay p1);

	}
}
