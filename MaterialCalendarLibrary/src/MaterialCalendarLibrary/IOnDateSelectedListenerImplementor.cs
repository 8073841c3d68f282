using System;
using Android.Runtime;
using Java.Interop;

namespace MaterialCalendarLibrary {

	/// <summary>
	/// Java peer that turns the widget's date-selected callback into a .NET event; the registered
	/// name must match the Java class the runtime creates.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/dorberel/materialcalendarview/OnDateSelectedListenerImplementor")]
	internal sealed class IOnDateSelectedListenerImplementor : global::Java.Lang.Object, global::MaterialCalendarLibrary.IOnDateSelectedListener {
		private object sender;
		public EventHandler<DateSelectedEventArgs> Handler;
		
		public IOnDateSelectedListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/dorberel/materialcalendarview/OnDateSelectedListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// Copies Handler to a local first so a concurrent unsubscribe between the null check and
		/// the call cannot cause a null invocation.
		/// </summary>
		public void OnDateSelected (global::MaterialCalendarLibrary.MaterialCalendarView p0, global::MaterialCalendarLibrary.CalendarDay p1, bool p2)
		{
			var __h = Handler;
			if (__h != null)
				__h (sender, new DateSelectedEventArgs (p0, p1, p2));
		}

		/// <summary>
		/// Reports true when no handler remains, so the listener can be detached.
		/// </summary>
		internal static bool __IsEmpty (IOnDateSelectedListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
