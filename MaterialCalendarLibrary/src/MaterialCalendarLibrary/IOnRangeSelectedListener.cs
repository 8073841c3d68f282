namespace MaterialCalendarLibrary {
	using Android.Runtime;

	/// <summary>
	/// <para> Listener for range selections </para>
	/// </summary>
	/// <java-name>com/dorberel/materialcalendarview/OnRangeSelectedListener</java-name>
	[Register ("com/dorberel/materialcalendarview/OnRangeSelectedListener", "", "MaterialCalendarLibrary.IOnRangeSelectedListenerInvoker")]
	public interface IOnRangeSelectedListener : IJavaObject {

		/// <summary>
		/// <para>Called when a range is selected</para>
		/// </summary>
		/// <java-name>onRangeSelected</java-name>
		[Register ("onRangeSelected", "(Lcom/dorberel/materialcalendarview/MaterialCalendarView;Ljava/util/List;)V", "GetOnRangeSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Ljava_util_List_Handler:MaterialCalendarLibrary.IOnRangeSelectedListenerInvoker, MaterialCalendarLibrary")]
		void OnRangeSelected (global::MaterialCalendarLibrary.MaterialCalendarView p0, global::System.Collections.Generic.IList<global::MaterialCalendarLibrary.CalendarDay> p1);

	}
}
