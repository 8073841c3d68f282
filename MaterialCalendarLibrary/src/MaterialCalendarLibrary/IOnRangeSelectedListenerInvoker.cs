/*
 * Wraps a Java object that implements the range-selected listener so that C# can call it, and
 * routes calls from Java into C# implementations. The constructor checks the handle against the
 * interface class and keeps a global reference to the object's concrete class, which
 * ThresholdClass returns and Dispose releases. The outgoing OnRangeSelected caches its Java method
 * ID, converts the list, and invokes the Java method. The static n_ callback does the reverse
 * conversion for calls that arrive from Java.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace MaterialCalendarLibrary {
	
	[Register ("com/dorberel/materialcalendarview/OnRangeSelectedListener", DoNotGenerateAcw=true)]
	internal class IOnRangeSelectedListenerInvoker : Java.Lang.Object, IOnRangeSelectedListener {
		IntPtr class_ref;

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IOnRangeSelectedListenerInvoker); }
		}

		public static new IOnRangeSelectedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IOnRangeSelectedListener> (handle, transfer);
		}
		
		/// <summary>
		/// Validate runs inside the base constructor call, so a handle that is not an instance of
		/// the listener interface throws InvalidCastException before any wrapper state is set.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dorberel.materialcalendarview.OnRangeSelectedListener"));
			return handle;
		}

		/// <summary>
		/// class_ref is reset to zero after deletion, so a second Dispose skips DeleteGlobalRef
		/// instead of freeing the same reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnRangeSelectedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only valid for the current native
			// frame. It is promoted to a global reference stored in class_ref, and the local
			// reference is released.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}
		
		static Delegate cb_onRangeSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the native-callable delegate on the first request and caches it in the static
		/// field, so every later request returns the same delegate.
		/// </summary>
		static Delegate GetOnRangeSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Ljava_util_List_Handler ()
		{
			if (cb_onRangeSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Ljava_util_List_ == null)
				cb_onRangeSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnRangeSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Ljava_util_List_);
			return cb_onRangeSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Ljava_util_List_;
		}

		/// <summary>
		/// Entry point for calls from Java. It turns the raw handles for the receiver, the view and
		/// the list into managed objects without taking ownership of them, then dispatches to the
		/// managed implementation.
		/// </summary>
		static void n_OnRangeSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::MaterialCalendarLibrary.IOnRangeSelectedListener __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.IOnRangeSelectedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::MaterialCalendarLibrary.MaterialCalendarView p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (native_p0, JniHandleOwnership.DoNotTransfer);
			IList<global::MaterialCalendarLibrary.CalendarDay> p1 = global::Android.Runtime.JavaList<global::MaterialCalendarLibrary.CalendarDay>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnRangeSelected (p0, p1);
		}
#pragma warning disable 0169

		IntPtr id_onRangeSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Ljava_util_List_;
		public unsafe void OnRangeSelected (global::MaterialCalendarLibrary.MaterialCalendarView p0, IList<global::MaterialCalendarLibrary.CalendarDay> p1)
		{
			// The method ID is looked up on first use and cached per instance. Its JNI signature
			// takes a MaterialCalendarView and a java.util.List and returns void.
			if (id_onRangeSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Ljava_util_List_ == IntPtr.Zero)
				id_onRangeSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "onRangeSelected", "(Lcom/dorberel/materialcalendarview/MaterialCalendarView;Ljava/util/List;)V");
			// The list is converted to a local Java reference, which is deleted right after
			// CallVoidMethod returns.
			IntPtr native_p1 = JavaList<global::MaterialCalendarLibrary.CalendarDay>.ToLocalJniHandle (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod  (Handle, id_onRangeSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Ljava_util_List_, __args);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Looked up once when the type initializes; Validate uses it for its instance check.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/dorberel/materialcalendarview/OnRangeSelectedListener");
	}
}
