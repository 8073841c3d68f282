/*
 * Three internal invoker classes let managed code call Java objects that implement the
 * DayFormatter, TitleFormatter or WeekDayFormatter interfaces, and let Java call back into managed
 * implementations of them. Each class follows the same path: the constructor checks the handle
 * against a class reference looked up once per type, then keeps a global reference to the object's
 * runtime class. The public format method looks up a method ID against that class on first use and
 * calls it with one argument. A static native entry point, reached through a cached delegate,
 * carries calls from Java into managed code, and Dispose releases the global class reference
 * before the base disposal.
 */
namespace Com.Dorberel.Materialcalendarview.Format
{
	using System;
	using System.Text;
	using Android.Runtime;
	using Android.Views;
	
	/// <summary>
	///  Provides a means of formatting the dates shown on the widget
	/// </summary>
	[Android.Runtime.Register ("com/dorberel/materialcalendarview/format/DayFormatter", DoNotGenerateAcw=true)]
	internal class IDayFormatterInvoker : Java.Lang.Object, Com.Dorberel.Materialcalendarview.Format.IDayFormatter {

		/// <summary>
		/// Global reference to the wrapped object's runtime class, not to the interface class; it
		/// is created in the constructor, deleted in Dispose, and used for method ID lookups.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Reports the per-instance runtime class rather than the static interface reference held
		/// in java_class_ref.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IDayFormatterInvoker); }
		}

		//
		// The static methods.
		//

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.dorberel.materialcalendarview.format']/interface[@name='DayFormatter']"
		public static unsafe Com.Dorberel.Materialcalendarview.Format.IDayFormatter GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			// Hands the handle to Java.Lang.Object.GetObject, which yields a managed peer typed as
			// the interface; transfer says whether ownership of the JNI reference passes along.
			return global::Java.Lang.Object.GetObject<Com.Dorberel.Materialcalendarview.Format.IDayFormatter> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the constructor initializer, before the base constructor, so a handle whose
		/// object is not an instance of the Java interface fails with InvalidCastException before
		/// any peer is built.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "com.dorberel.materialcalendarview.format.DayFormatter"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The reference is zeroed after deletion, so a second Dispose call skips
			// DeleteGlobalRef instead of deleting it twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IDayFormatterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference valid only in the current JNI frame, so it
			// is promoted to a global one and the local copy is released at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate for the Java-to-managed callback, built once on first request and then reused.
		/// </summary>
		static Delegate cb_format_Lcom_dorberel_materialcalendarview_CalendarDay_;
#pragma warning disable 0169
		/// <summary>
		/// Found by name through the Register attribute on IDayFormatter.Format, so renaming it
		/// breaks the binding; it has no direct managed callers, hence the warning suppression.
		/// </summary>
		static Delegate GetFormat_Lcom_dorberel_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_format_Lcom_dorberel_materialcalendarview_CalendarDay_ == null)
				cb_format_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Format_Lcom_dorberel_materialcalendarview_CalendarDay_);
			return cb_format_Lcom_dorberel_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// Wraps both the Java receiver and the CalendarDay without taking ownership, calls the
		/// managed Format, and turns its string into a new Java string handle returned to Java.
		/// </summary>
		static IntPtr n_Format_Lcom_dorberel_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Dorberel.Materialcalendarview.Format.IDayFormatter __this = global::Java.Lang.Object.GetObject<global::Com.Dorberel.Materialcalendarview.Format.IDayFormatter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.Format (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID cache; zero until the first Format call.
		/// </summary>
		IntPtr id_format_Lcom_dorberel_materialcalendarview_CalendarDay_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview.format']/interface[@name='DayFormatter']/method[@name='format' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.CalendarDay']]"
		public unsafe string Format (global::MaterialCalendarLibrary.CalendarDay p0)
		{
			// The JNI signature must match the Java method exactly, so GetMethodID fails if the
			// parameter or return type here diverges from the Java interface.
			if (id_format_Lcom_dorberel_materialcalendarview_CalendarDay_ == IntPtr.Zero)
				id_format_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "format", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Ljava/lang/String;");
			// The single argument is marshalled through a one-element JValue array on the stack.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// CallObjectMethod returns a local reference; TransferLocalRef lets GetString release
			// it after copying the text into a managed string.
			var __rm = JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_format_Lcom_dorberel_materialcalendarview_CalendarDay_, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}

		/// <summary>
		/// Interface class looked up when the type initializes; only Validate reads it.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/dorberel/materialcalendarview/format/DayFormatter");
	}


	/// <summary>
	/// Same pattern as the day formatter invoker, but the Java method returns CharSequence, so the
	/// managed method is FormatFormatted and results cross as ICharSequence rather than string.
	/// </summary>
	[Android.Runtime.Register ("com/dorberel/materialcalendarview/format/TitleFormatter", DoNotGenerateAcw=true)]
	internal class ITitleFormatterInvoker : Java.Lang.Object, Com.Dorberel.Materialcalendarview.Format.ITitleFormatter {

		IntPtr class_ref;

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ITitleFormatterInvoker); }
		}

		//
		// The static methods.
		//

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.dorberel.materialcalendarview.format']/interface[@name='TitleFormatter']"
		public static unsafe Com.Dorberel.Materialcalendarview.Format.ITitleFormatter GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Dorberel.Materialcalendarview.Format.ITitleFormatter> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "com.dorberel.materialcalendarview.format.TitleFormatter"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ITitleFormatterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_format_Lcom_dorberel_materialcalendarview_CalendarDay_;
#pragma warning disable 0169
		static Delegate GetFormat_Lcom_dorberel_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_format_Lcom_dorberel_materialcalendarview_CalendarDay_ == null)
				cb_format_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Format_Lcom_dorberel_materialcalendarview_CalendarDay_);
			return cb_format_Lcom_dorberel_materialcalendarview_CalendarDay_;
		}

		static IntPtr n_Format_Lcom_dorberel_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Dorberel.Materialcalendarview.Format.ITitleFormatter __this = global::Java.Lang.Object.GetObject<global::Com.Dorberel.Materialcalendarview.Format.ITitleFormatter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle converts the managed ICharSequence result into a local JNI
			// reference for Java to receive.
			IntPtr __ret = CharSequence.ToLocalJniHandle (__this.FormatFormatted (p0));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_format_Lcom_dorberel_materialcalendarview_CalendarDay_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview.format']/interface[@name='TitleFormatter']/method[@name='format' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.CalendarDay']]"
		public unsafe global::Java.Lang.ICharSequence FormatFormatted (global::MaterialCalendarLibrary.CalendarDay p0)
		{
			if (id_format_Lcom_dorberel_materialcalendarview_CalendarDay_ == IntPtr.Zero)
				id_format_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "format", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Ljava/lang/CharSequence;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The returned local reference is handed to GetObject with TransferLocalRef, so the
			// resulting ICharSequence peer owns it.
			var __rm = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_format_Lcom_dorberel_materialcalendarview_CalendarDay_, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}

		/// <summary>
		/// Interface class for TitleFormatter, used by Validate to reject handles of other types.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/dorberel/materialcalendarview/format/TitleFormatter");
	}


	/// <summary>
	/// Same pattern again, with an int argument in place of a CalendarDay.
	/// </summary>
	[Android.Runtime.Register ("com/dorberel/materialcalendarview/format/WeekDayFormatter", DoNotGenerateAcw=true)]
	internal class IWeekDayFormatterInvoker : Java.Lang.Object, Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatter {

		IntPtr class_ref;

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IWeekDayFormatterInvoker); }
		}

		//
		// The static methods.
		//

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.dorberel.materialcalendarview.format']/interface[@name='WeekDayFormatter']"
		public static unsafe Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatter GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatter> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "com.dorberel.materialcalendarview.format.WeekDayFormatter"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IWeekDayFormatterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_format_I;
#pragma warning disable 0169
		static Delegate GetFormat_IHandler ()
		{
			if (cb_format_I == null)
				cb_format_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_Format_I);
			return cb_format_I;
		}

		/// <summary>
		/// Only the receiver needs wrapping; p0 arrives as a Java int and is passed straight to
		/// FormatFormatted.
		/// </summary>
		static IntPtr n_Format_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatter __this = global::Java.Lang.Object.GetObject<global::Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = CharSequence.ToLocalJniHandle (__this.FormatFormatted (p0));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_format_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview.format']/interface[@name='WeekDayFormatter']/method[@name='format' and count(parameter)=1 and parameter[1][@type='int']]"
		public unsafe global::Java.Lang.ICharSequence FormatFormatted (int p0)
		{
			if (id_format_I == IntPtr.Zero)
				id_format_I = JNIEnv.GetMethodID (class_ref, "format", "(I)Ljava/lang/CharSequence;");
			JValue* __args = stackalloc JValue [1];
			// JValue holds the int directly, so no object reference is created for the argument.
			__args [0] = new JValue (p0);
			var __rm = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_format_I, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}

		/// <summary>
		/// Interface class for WeekDayFormatter, checked by Validate before the base constructor
		/// runs.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/dorberel/materialcalendarview/format/WeekDayFormatter");
	}

}
