/*
 * Adapts a C# EventHandler to the Java range-selected listener interface. The constructor creates
 * the paired Java object and stores the sender. Each OnRangeSelected call then passes the view and
 * the list of days to Handler as RangeSelectedEventArgs, and does nothing when no handler is
 * attached.
 */
using System;
using Android.Runtime;
using Java.Interop;
using System.Collections.Generic;

namespace MaterialCalendarLibrary {

	[global::Android.Runtime.Register ("mono/com/dorberel/materialcalendarview/OnRangeSelectedListenerImplementor")]
	internal sealed class IOnRangeSelectedListenerImplementor : global::Java.Lang.Object, global::MaterialCalendarLibrary.IOnRangeSelectedListener {
		private object sender;
		public EventHandler<RangeSelectedEventArgs> Handler;
		
		public IOnRangeSelectedListenerImplementor (object sender) : base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/dorberel/materialcalendarview/OnRangeSelectedListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public void OnRangeSelected (global::MaterialCalendarLibrary.MaterialCalendarView p0, global::System.Collections.Generic.IList<global::MaterialCalendarLibrary.CalendarDay> p1)
		{
			var __h = Handler;
			if (__h != null)
				__h (sender, new RangeSelectedEventArgs (p0, p1));
		}

		/// <summary>
		/// Returns true once Handler is null. It reads value.Handler directly, so a null value
		/// throws NullReferenceException.
		/// </summary>
		internal static bool __IsEmpty (IOnRangeSelectedListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
