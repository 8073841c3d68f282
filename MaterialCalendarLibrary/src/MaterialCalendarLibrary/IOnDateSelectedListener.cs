namespace MaterialCalendarLibrary {
	using Android.Runtime;

	/// <summary>
	/// <para> Listener for date selections </para>
	/// </summary>
	/// <java-name>com/dorberel/materialcalendarview/OnDateSelectedListener</java-name>
	[Register ("com/dorberel/materialcalendarview/OnDateSelectedListener", "", "MaterialCalendarLibrary.IOnDateSelectedListenerInvoker")]
	public interface IOnDateSelectedListener : IJavaObject {

		/// <summary>
		/// <para>Called when a day is selected or deselected</para>
		/// </summary>
		/// <java-name>onDateSelected</java-name>
		[Register ("onDateSelected", "(Lcom/dorberel/materialcalendarview/MaterialCalendarView;Lcom/dorberel/materialcalendarview/CalendarDay;Z)V", "GetOnDateSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Lcom_dorberel_materialcalendarview_CalendarDay_ZHandler:MaterialCalendarLibrary.IOnDateSelectedListenerInvoker, MaterialCalendarLibrary")]
		void OnDateSelected (global::MaterialCalendarLibrary.MaterialCalendarView p0, global::MaterialCalendarLibrary.CalendarDay p1, bool p2);

	}
}
