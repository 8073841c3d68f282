/*
 * Wraps a Java week-day formatter so managed code can build one from an array of labels and ask it
 * for the label of a day number. The Java class handle and the constructor and format method IDs
 * are each looked up once, cached in static fields and shared by all instances. Both constructors
 * turn their array into a Java array, run the Java constructor, then copy the array back and free
 * the local reference. Java can call FormatFormatted back through the handler named in its
 * Register attribute, so a managed subclass override answers Java callers too.
 */
using System;
using Android.Runtime;

namespace Com.Dorberel.Materialcalendarview.Format
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.dorberel.materialcalendarview.format']/class[@name='ArrayWeekDayFormatter']"
	[global::Android.Runtime.Register ("com/dorberel/materialcalendarview/format/ArrayWeekDayFormatter", DoNotGenerateAcw=true)]
	public class ArrayWeekDayFormatter : global::Java.Lang.Object, global::Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatter
	{
		/// <summary>
		/// Filled in by FindClass on the first read of class_ref and reused on every later read.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/dorberel/materialcalendarview/format/ArrayWeekDayFormatter", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the exact Java class and managed type this wrapper
		/// binds, which FormatFormatted compares against the runtime type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ArrayWeekDayFormatter); }
		}

		protected ArrayWeekDayFormatter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_arrayLjava_lang_CharSequence_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dorberel.materialcalendarview.format']/class[@name='ArrayWeekDayFormatter']/constructor[@name='ArrayWeekDayFormatter' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence[]']]"
		[Register (".ctor", "([Ljava/lang/CharSequence;)V", "")]
		public unsafe ArrayWeekDayFormatter (global::Java.Lang.ICharSequence[] p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java instance is already attached to this object, so no
			// second Java object is constructed.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				const string __id = "([Ljava/lang/CharSequence;)V";

				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);

				// A managed subclass needs a Java object of its own Java type, so creation goes by
				// runtime type and signature rather than by the cached base-class constructor ID.
				if (GetType () != typeof (ArrayWeekDayFormatter)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), __id, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, __id, __args);
					return;
				}

				if (id_ctor_arrayLjava_lang_CharSequence_ == IntPtr.Zero)
					id_ctor_arrayLjava_lang_CharSequence_ = JNIEnv.GetMethodID (class_ref, "<init>", "([Ljava/lang/CharSequence;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_arrayLjava_lang_CharSequence_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_arrayLjava_lang_CharSequence_, __args);
			} finally {
				// Copies any element changes made on the Java side back into the caller's array,
				// then frees the local reference from NewArray; a null array skips both steps.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Follows the same construction path as the char-sequence overload, but NewArray builds
		/// the Java array from plain strings.
		/// </summary>
		[Register (".ctor", "([Ljava/lang/CharSequence;)V", "")]
		public unsafe ArrayWeekDayFormatter (string[] p0)
					: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				const string __id = "([Ljava/lang/CharSequence;)V";

				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);

				if (GetType () != typeof (ArrayWeekDayFormatter)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), __id, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, __id, __args);
					return;
				}

				if (id_ctor_arrayLjava_lang_CharSequence_ == IntPtr.Zero)
					id_ctor_arrayLjava_lang_CharSequence_ = JNIEnv.GetMethodID (class_ref, "<init>", "([Ljava/lang/CharSequence;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_arrayLjava_lang_CharSequence_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_arrayLjava_lang_CharSequence_, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		static Delegate cb_format_I;

		/// <summary>
		/// Lazily creates and caches the delegate the runtime binds to Java's format(int), which
		/// routes Java callers to n_Format_I.
		/// </summary>
		static Delegate GetFormat_IHandler ()
		{
			if (cb_format_I == null)
				cb_format_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_Format_I);
			return cb_format_I;
		}

		static IntPtr n_Format_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Resolves the managed peer without taking ownership, because the JNI reference
			// belongs to the caller for the length of the call.
			global::Com.Dorberel.Materialcalendarview.Format.ArrayWeekDayFormatter __this = global::Java.Lang.Object.GetObject<global::Com.Dorberel.Materialcalendarview.Format.ArrayWeekDayFormatter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual managed method so overrides run, then returns the result to Java
			// as a new local reference.
			return global::Android.Runtime.CharSequence.ToLocalJniHandle (__this.FormatFormatted (p0));
		}

		static IntPtr id_format_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview.format']/class[@name='ArrayWeekDayFormatter']/method[@name='format' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("format", "(I)Ljava/lang/CharSequence;", "GetFormat_IHandler")]
		public unsafe virtual global::Java.Lang.ICharSequence FormatFormatted (int p0)
		{
			if (id_format_I == IntPtr.Zero)
				id_format_I = JNIEnv.GetMethodID (class_ref, "format", "(I)Ljava/lang/CharSequence;");

			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);

			// For an object of exactly this type a virtual Java call is correct; for a subclass it
			// would dispatch back into the managed override and recurse, so the base Java method
			// is called nonvirtually instead.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (JNIEnv.CallObjectMethod (Handle, id_format_I, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "format", "(I)Ljava/lang/CharSequence;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		public string Format (int p0)
		{
			// A null char sequence from Java becomes a null string rather than an exception.
			return FormatFormatted (p0)?.ToString ();
		}
	}
}
