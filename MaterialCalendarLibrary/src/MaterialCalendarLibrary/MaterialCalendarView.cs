/*
 * Wraps a Java calendar view class as a C# ViewGroup subclass, so that each constructor and
 * property call crosses into Java through JNI. Calls from C# look up the Java class once, then
 * look up and cache each method ID in a static field, and call the Java method either virtually or
 * non-virtually depending on whether the instance is a managed subclass. Calls from Java enter
 * through the handler named in each Register attribute. That handler returns a cached delegate to
 * an n_ method, which finds the managed peer and reads or writes the managed property, so C#
 * overrides take effect. The static handles and delegates are shared by every instance; the class
 * handle must be resolved before any method ID.
 */
using Android.Runtime;
using System;

namespace MaterialCalendarLibrary
{
	[Register ("com/dorberel/materialcalendarview/MaterialCalendarView", DoNotGenerateAcw=true)]
	public partial class MaterialCalendarView : global::Android.Views.ViewGroup {
		/// <summary>
		/// Zero until class_ref is first read; JNIEnv.FindClass writes the found class into it
		/// through the ref argument, and later reads reuse that value.
		/// </summary>
		internal new static IntPtr java_class_handle;
		/// <summary>
		/// Every method and constructor ID in this class is looked up against this class reference,
		/// so reading it is always the first step of any Java call made here.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/dorberel/materialcalendarview/MaterialCalendarView", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class whose own method bodies the non-virtual calls below reach when the
		/// instance is a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each accessor compares GetType() with this; equality means the instance is exactly
		/// MaterialCalendarView and not a C# subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (MaterialCalendarView); }
		}

		/// <summary>
		/// Binds this wrapper to a Java object that already exists; transfer says whether the
		/// wrapper takes over the incoming JNI reference or leaves it with the caller.
		/// </summary>
		protected MaterialCalendarView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached ID of the one-argument Java constructor, filled on the first direct construction
		/// and reused afterwards.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/constructor[@name='MaterialCalendarView' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe MaterialCalendarView (global::Android.Content.Context p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passed IntPtr.Zero, so a non-zero handle here means a Java object is
			// already bound to this peer; building a second one would orphan it, so the
			// constructor stops.
			if (Handle != IntPtr.Zero)
				return;

			// The argument block lives on the stack, so it is valid only for this call; both
			// branches finish using it before returning.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// A C# subclass has its own Java type, so the instance is created from GetType() by
			// signature instead of from the cached constructor ID of this class.
			if (GetType () != typeof (MaterialCalendarView)) {
				// The handle is set between StartCreateInstance and FinishCreateInstance so the
				// peer is already registered when the Java constructor body runs and calls back
				// into overridden members; TransferLocalRef lets the peer take over the new local
				// reference.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;)V", __args),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;)V", __args);
				return;
			}

			// The constructor ID is looked up only once; later instances reuse it.
			if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
			// Same two-step create as the subclass branch, but against the cached class reference
			// and constructor ID of this exact type.
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_, __args),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_, __args);
		}

		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/constructor[@name='MaterialCalendarView' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe MaterialCalendarView (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the one-argument constructor: a bound handle means no new Java
			// object is made.
			if (Handle != IntPtr.Zero)
				return;

			// Two slots hold the context and the attribute set in the order the Java signature
			// lists them.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Subclasses are again created from their own Java type by signature, with the same
			// handle-before-finish order.
			if (GetType () != typeof (MaterialCalendarView)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;Landroid/util/AttributeSet;)V", __args),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;Landroid/util/AttributeSet;)V", __args);
				return;
			}

			// Separate cache from the one-argument constructor, because JNI method IDs are keyed
			// by signature.
			if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;)V");
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, __args),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, __args);
		}

		/// <summary>
		/// Cached delegate for Java calls to getArrowColor; null until the handler is first asked
		/// for it.
		/// </summary>
		static Delegate cb_getArrowColor;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on the ArrowColor getter; wraps n_GetArrowColor once
		/// with JNINativeWrapper.CreateDelegate and returns that same delegate on every later
		/// request.
		/// </summary>
		static Delegate GetGetArrowColorHandler ()
		{
			if (cb_getArrowColor == null)
				cb_getArrowColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetArrowColor);
			return cb_getArrowColor;
		}

		/// <summary>
		/// Entry point from Java: finds the managed peer for native__this without taking over the
		/// reference, then reads ArrowColor, so a C# override of the property answers the Java
		/// call.
		/// </summary>
		static int n_GetArrowColor (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ArrowColor;
		}
#pragma warning restore 0169

		static Delegate cb_setArrowColor_I;
#pragma warning disable 0169
		static Delegate GetSetArrowColor_IHandler ()
		{
			if (cb_setArrowColor_I == null)
				cb_setArrowColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetArrowColor_I);
			return cb_setArrowColor_I;
		}

		/// <summary>
		/// Java-side setter entry: resolves the peer the same way and assigns p0 through the
		/// managed property, so a C# override sees the new value first.
		/// </summary>
		static void n_SetArrowColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Java.Lang.Object.GetObject<MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ArrowColor = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getArrowColor;
		static IntPtr id_setArrowColor_I;
		/// <summary>
		/// Colour as a Java int; the getter and setter each cache their own method ID on first use.
		/// </summary>
		public virtual unsafe int ArrowColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getArrowColor' and count(parameter)=0]"
			[Register ("getArrowColor", "()I", "GetGetArrowColorHandler")]
			get {
				if (id_getArrowColor == IntPtr.Zero)
					id_getArrowColor = JNIEnv.GetMethodID (class_ref, "getArrowColor", "()I");
				// For the exact type a virtual call lets Java dispatch normally; for a subclass a
				// non-virtual call on ThresholdClass runs this class's Java body, so a C# override
				// that calls base does not re-enter itself through Java.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getArrowColor);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getArrowColor", "()I"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setArrowColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setArrowColor", "(I)V", "GetSetArrowColor_IHandler")]
			set {
				if (id_setArrowColor_I == IntPtr.Zero)
					id_setArrowColor_I = JNIEnv.GetMethodID (class_ref, "setArrowColor", "(I)V");

				// The int value goes into a single JValue slot matching the (I)V signature.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setArrowColor_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setArrowColor", "(I)V"), __args);
			}
		}

		static Delegate cb_getCalendarContentDescription;
#pragma warning disable 0169
		static Delegate GetGetCalendarContentDescriptionHandler ()
		{
			if (cb_getCalendarContentDescription == null)
				cb_getCalendarContentDescription = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCalendarContentDescription);
			return cb_getCalendarContentDescription;
		}

		/// <summary>
		/// Returns a new local reference to the CharSequence from the managed property, so Java
		/// receives a handle it can use.
		/// </summary>
		static IntPtr n_GetCalendarContentDescription (IntPtr jnienv, IntPtr native__this)
		{
			return CharSequence.ToLocalJniHandle (global::Java.Lang.Object.GetObject<MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).CalendarContentDescriptionFormatted);
		}
#pragma warning restore 0169

		static IntPtr id_getCalendarContentDescription;
		public virtual unsafe Java.Lang.ICharSequence CalendarContentDescriptionFormatted {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getCalendarContentDescription' and count(parameter)=0]"
			[Register ("getCalendarContentDescription", "()Ljava/lang/CharSequence;", "GetGetCalendarContentDescriptionHandler")]
			get {
				if (id_getCalendarContentDescription == IntPtr.Zero)
					id_getCalendarContentDescription = JNIEnv.GetMethodID (class_ref, "getCalendarContentDescription", "()Ljava/lang/CharSequence;");
				// The returned local reference is handed to the wrapper with TransferLocalRef, so
				// the wrapper owns it from here on.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<Java.Lang.ICharSequence> (JNIEnv.CallObjectMethod  (Handle, id_getCalendarContentDescription), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<Java.Lang.ICharSequence> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCalendarContentDescription", "()Ljava/lang/CharSequence;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Plain string form of CalendarContentDescriptionFormatted; a null CharSequence gives
		/// null.
		/// </summary>
		public string CalendarContentDescription {
			get {
				// The Formatted property is read twice, so a non-null result costs two JNI calls
				// and two wrappers.
				return CalendarContentDescriptionFormatted == null ? null : CalendarContentDescriptionFormatted.ToString ();
			}
		}

		static Delegate cb_getCurrentDate;
#pragma warning disable 0169
		static Delegate GetGetCurrentDateHandler ()
		{
			if (cb_getCurrentDate == null)
				cb_getCurrentDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentDate);
			return cb_getCurrentDate;
		}

		/// <summary>
		/// Converts the managed CurrentDate into a local JNI reference for the Java caller.
		/// </summary>
		static IntPtr n_GetCurrentDate (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).CurrentDate);
		}
#pragma warning restore 0169

		static Delegate cb_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
#pragma warning disable 0169
		static Delegate GetSetCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_ == null)
				cb_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_);
			return cb_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// Java-side setter entry for CurrentDate; both the view and the argument are resolved from
		/// raw handles before the managed setter runs.
		/// </summary>
		static void n_SetCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer because the argument reference belongs to the Java caller, which keeps
			// ownership of it.
			CalendarDay p0 = global::Java.Lang.Object.GetObject<CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CurrentDate = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getCurrentDate;
		static IntPtr id_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
		/// <summary>
		/// Date shown by the view, exchanged as a CalendarDay wrapper; the getter takes ownership
		/// of the returned local reference.
		/// </summary>
		public virtual unsafe CalendarDay CurrentDate {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getCurrentDate' and count(parameter)=0]"
			[Register ("getCurrentDate", "()Lcom/dorberel/materialcalendarview/CalendarDay;", "GetGetCurrentDateHandler")]
			get {
				if (id_getCurrentDate == IntPtr.Zero)
					id_getCurrentDate = JNIEnv.GetMethodID (class_ref, "getCurrentDate", "()Lcom/dorberel/materialcalendarview/CalendarDay;");
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<CalendarDay> (JNIEnv.CallObjectMethod  (Handle, id_getCurrentDate), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<CalendarDay> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCurrentDate", "()Lcom/dorberel/materialcalendarview/CalendarDay;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setCurrentDate' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.CalendarDay']]"
			[Register ("setCurrentDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)V", "GetSetCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Handler")]
			set {
				if (id_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_ == IntPtr.Zero)
					id_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "setCurrentDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)V");

				JValue* __args = stackalloc JValue [1];
				// The CalendarDay wrapper goes into one JValue slot matching the single object
				// parameter of setCurrentDate.
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCurrentDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)V"), __args);
			}
		}

		static Delegate cb_isDynamicHeightEnabled;
#pragma warning disable 0169
		static Delegate GetIsDynamicHeightEnabledHandler ()
		{
			if (cb_isDynamicHeightEnabled == null)
				cb_isDynamicHeightEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDynamicHeightEnabled);
			return cb_isDynamicHeightEnabled;
		}

		/// <summary>
		/// Reads DynamicHeightEnabled through the managed peer so a C# override answers Java.
		/// </summary>
		static bool n_IsDynamicHeightEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DynamicHeightEnabled;
		}
#pragma warning restore 0169

		static Delegate cb_setDynamicHeightEnabled_Z;
#pragma warning disable 0169
		static Delegate GetSetDynamicHeightEnabled_ZHandler ()
		{
			if (cb_setDynamicHeightEnabled_Z == null)
				cb_setDynamicHeightEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDynamicHeightEnabled_Z);
			return cb_setDynamicHeightEnabled_Z;
		}

		static void n_SetDynamicHeightEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Java.Lang.Object.GetObject<MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DynamicHeightEnabled = p0;
		}
#pragma warning restore 0169

		static IntPtr id_isDynamicHeightEnabled;
		static IntPtr id_setDynamicHeightEnabled_Z;
		/// <summary>
		/// The getter maps to Java isDynamicHeightEnabled and the setter to
		/// setDynamicHeightEnabled; both cache their method IDs on first use.
		/// </summary>
		public virtual unsafe bool DynamicHeightEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='isDynamicHeightEnabled' and count(parameter)=0]"
			[Register ("isDynamicHeightEnabled", "()Z", "GetIsDynamicHeightEnabledHandler")]
			get {
				if (id_isDynamicHeightEnabled == IntPtr.Zero)
					id_isDynamicHeightEnabled = JNIEnv.GetMethodID (class_ref, "isDynamicHeightEnabled", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isDynamicHeightEnabled);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isDynamicHeightEnabled", "()Z"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setDynamicHeightEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setDynamicHeightEnabled", "(Z)V", "GetSetDynamicHeightEnabled_ZHandler")]
			set {
				if (id_setDynamicHeightEnabled_Z == IntPtr.Zero)
					id_setDynamicHeightEnabled_Z = JNIEnv.GetMethodID (class_ref, "setDynamicHeightEnabled", "(Z)V");

				// The bool becomes the single JValue slot for the (Z)V signature, where Z is the
				// JNI code for boolean.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setDynamicHeightEnabled_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDynamicHeightEnabled", "(Z)V"), __args);
			}
		}

		static Delegate cb_getFirstDayOfWeek;
#pragma warning disable 0169
		static Delegate GetGetFirstDayOfWeekHandler ()
		{
			if (cb_getFirstDayOfWeek == null)
				cb_getFirstDayOfWeek = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFirstDayOfWeek);
			return cb_getFirstDayOfWeek;
		}

		/// <summary>
		/// Java entry for getFirstDayOfWeek; forwards to the managed FirstDayOfWeek property.
		/// </summary>
		static int n_GetFirstDayOfWeek (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FirstDayOfWeek;
		}
#pragma warning restore 0169

		static IntPtr id_getFirstDayOfWeek;
		/// <summary>
		/// Read-only: only the Java getter is bound, so there is no set accessor and no setter
		/// delegate.
		/// </summary>
		public virtual unsafe int FirstDayOfWeek {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getFirstDayOfWeek' and count(parameter)=0]"
			[Register ("getFirstDayOfWeek", "()I", "GetGetFirstDayOfWeekHandler")]
			get {
				if (id_getFirstDayOfWeek == IntPtr.Zero)
					id_getFirstDayOfWeek = JNIEnv.GetMethodID (class_ref, "getFirstDayOfWeek", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getFirstDayOfWeek);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFirstDayOfWeek", "()I"));
			}
		}

		static Delegate cb_getLeftArrowMask;
#pragma warning disable 0169
		static Delegate GetGetLeftArrowMaskHandler ()
		{
			if (cb_getLeftArrowMask == null)
				cb_getLeftArrowMask = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLeftArrowMask);
			return cb_getLeftArrowMask;
		}

		static IntPtr n_GetLeftArrowMask (IntPtr jnienv, IntPtr native__this)
		{
			// Wraps the managed LeftArrowMask value in a new local reference for the Java caller.
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).LeftArrowMask);
		}
#pragma warning restore 0169

		static Delegate cb_setLeftArrowMask_Landroid_graphics_drawable_Drawable_;
		static IntPtr id_getLeftArrowMask;
		static IntPtr id_setLeftArrowMask_Landroid_graphics_drawable_Drawable_;
		/// <summary>
		/// Getter-only pairs such as this one have a cb_ and id_ field but no setter fields.
		/// </summary>
		static Delegate cb_getMaximumDate;
		static IntPtr id_getMaximumDate;
		static Delegate cb_getMinimumDate;
		static IntPtr id_getMinimumDate;
		static Delegate cb_isPagingEnabled;
		static Delegate cb_setPagingEnabled_Z;
		static IntPtr id_isPagingEnabled;
		static IntPtr id_setPagingEnabled_Z;
		static Delegate cb_getRightArrowMask;
		static Delegate cb_setRightArrowMask_Landroid_graphics_drawable_Drawable_;
		static IntPtr id_getRightArrowMask;
		static IntPtr id_setRightArrowMask_Landroid_graphics_drawable_Drawable_;
		static Delegate cb_getSelectedDate;
		static Delegate cb_setSelectedDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
		static IntPtr id_getSelectedDate;
		static IntPtr id_setSelectedDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
		static Delegate cb_getSelectedDates;
		static IntPtr id_getSelectedDates;
		static Delegate cb_getSelectionColor;
		static Delegate cb_setSelectionColor_I;
		static IntPtr id_getSelectionColor;
		static IntPtr id_setSelectionColor_I;
		static Delegate cb_getSelectionMode;
		static Delegate cb_setSelectionMode_I;
		static IntPtr id_getSelectionMode;
		static IntPtr id_setSelectionMode_I;
		static Delegate cb_getShowOtherDates;
		static Delegate cb_setShowOtherDates_I;
		static IntPtr id_getShowOtherDates;
		static IntPtr id_setShowOtherDates_I;
		static Delegate cb_getTileHeight;
		static Delegate cb_setTileHeight_I;
		static IntPtr id_getTileHeight;
		static IntPtr id_setTileHeight_I;
		static Delegate cb_getTileSize;
		static Delegate cb_setTileSize_I;
		static IntPtr id_getTileSize;
		static IntPtr id_setTileSize_I;
		static Delegate cb_getTileWidth;
		static Delegate cb_setTileWidth_I;
		static IntPtr id_getTileWidth;
		static IntPtr id_setTileWidth_I;
		static Delegate cb_getTitleAnimationOrientation;
		static Delegate cb_setTitleAnimationOrientation_I;
		static IntPtr id_getTitleAnimationOrientation;
		static IntPtr id_setTitleAnimationOrientation_I;
		static Delegate cb_getTopbarVisible;
		static Delegate cb_setTopbarVisible_Z;
		static IntPtr id_getTopbarVisible;
		static IntPtr id_setTopbarVisible_Z;
		static Delegate cb_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_;
		static IntPtr id_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_;
		static Delegate cb_addDecorators_arrayLcom_dorberel_materialcalendarview_DayViewDecorator_;
		static IntPtr id_addDecorators_arrayLcom_dorberel_materialcalendarview_DayViewDecorator_;
		static Delegate cb_addDecorators_Ljava_util_Collection_;
		static IntPtr id_addDecorators_Ljava_util_Collection_;
		static Delegate cb_allowClickDaysOutsideCurrentMonth;
		static IntPtr id_allowClickDaysOutsideCurrentMonth;
		static Delegate cb_canGoBack;
		static IntPtr id_canGoBack;
		static Delegate cb_canGoForward;
		static IntPtr id_canGoForward;
		static Delegate cb_clearSelection;
		static IntPtr id_clearSelection;
		/// <summary>
		/// Suffix CalendarDay_Z means a CalendarDay followed by a boolean, matching a Java method
		/// with those two parameters.
		/// </summary>
		static Delegate cb_dispatchOnDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		static IntPtr id_dispatchOnDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		static Delegate cb_dispatchOnMonthChanged_Lcom_dorberel_materialcalendarview_CalendarDay_;
		static IntPtr id_dispatchOnMonthChanged_Lcom_dorberel_materialcalendarview_CalendarDay_;
		/// <summary>
		/// Two CalendarDay parameters in order, so this ID is distinct from the single-argument
		/// CalendarDay signatures.
		/// </summary>
		static Delegate cb_dispatchOnRangeSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_;
		static IntPtr id_dispatchOnRangeSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_;
		static Delegate cb_goToNext;
		static IntPtr id_goToNext;
		static Delegate cb_goToPrevious;
		static IntPtr id_goToPrevious;
		static Delegate cb_invalidateDecorators;
		static IntPtr id_invalidateDecorators;
		static Delegate cb_newState;
		static IntPtr id_newState;
		static Delegate cb_onDateClicked_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		static IntPtr id_onDateClicked_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		static Delegate cb_onDateUnselected_Lcom_dorberel_materialcalendarview_CalendarDay_;
		static IntPtr id_onDateUnselected_Lcom_dorberel_materialcalendarview_CalendarDay_;
		/// <summary>
		/// ZIIII is a boolean followed by four ints, the parameter list of a Java layout method.
		/// </summary>
		static Delegate cb_onLayout_ZIIII;
		static IntPtr id_onLayout_ZIIII;
		static Delegate cb_removeDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_;
		static IntPtr id_removeDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_;
		static Delegate cb_removeDecorators;
		static IntPtr id_removeDecorators;
		static Delegate cb_selectRange_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_;
		static IntPtr id_selectRange_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_;
		static Delegate cb_setAllowClickDaysOutsideCurrentMonth_Z;
		static IntPtr id_setAllowClickDaysOutsideCurrentMonth_Z;
		static Delegate cb_setContentDescriptionArrowFuture_Ljava_lang_CharSequence_;
		static IntPtr id_setContentDescriptionArrowFuture_Ljava_lang_CharSequence_;
		static Delegate cb_setContentDescriptionArrowPast_Ljava_lang_CharSequence_;
		static IntPtr id_setContentDescriptionArrowPast_Ljava_lang_CharSequence_;
		static Delegate cb_setContentDescriptionCalendar_Ljava_lang_CharSequence_;
		static IntPtr id_setContentDescriptionCalendar_Ljava_lang_CharSequence_;
		/// <summary>
		/// Three setCurrentDate overloads, with CalendarDay and boolean, Calendar, or Date, each
		/// need their own ID because JNI resolves methods by name and full signature.
		/// </summary>
		static Delegate cb_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		static IntPtr id_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		static Delegate cb_setCurrentDate_Ljava_util_Calendar_;
		static IntPtr id_setCurrentDate_Ljava_util_Calendar_;
		static Delegate cb_setCurrentDate_Ljava_util_Date_;
		static IntPtr id_setCurrentDate_Ljava_util_Date_;
		/// <summary>
		/// The three setDateSelected fields likewise differ only by the date type before the
		/// trailing boolean.
		/// </summary>
		static Delegate cb_setDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		static IntPtr id_setDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		static Delegate cb_setDateSelected_Ljava_util_Calendar_Z;
		static IntPtr id_setDateSelected_Ljava_util_Calendar_Z;
		static Delegate cb_setDateSelected_Ljava_util_Date_Z;
		static IntPtr id_setDateSelected_Ljava_util_Date_Z;
		static Delegate cb_setDateTextAppearance_I;
		static IntPtr id_setDateTextAppearance_I;
		static Delegate cb_setDayFormatter_Lcom_dorberel_materialcalendarview_format_DayFormatter_;
		static IntPtr id_setDayFormatter_Lcom_dorberel_materialcalendarview_format_DayFormatter_;
		static Delegate cb_setHeaderTextAppearance_I;
		static IntPtr id_setHeaderTextAppearance_I;
		static Delegate cb_setOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_;
		static IntPtr id_setOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_;
		static Delegate cb_setOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_;
		static IntPtr id_setOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_;
		static Delegate cb_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_;
		static IntPtr id_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_;
		static Delegate cb_setSelectedDate_Ljava_util_Calendar_;
		static IntPtr id_setSelectedDate_Ljava_util_Calendar_;
		static Delegate cb_setSelectedDate_Ljava_util_Date_;
		static IntPtr id_setSelectedDate_Ljava_util_Date_;
		/// <summary>
		/// Width, height and size in Dp each have their own int-taking method and cached ID,
		/// separate from the plain TileHeight, TileSize and TileWidth pairs above.
		/// </summary>
		static Delegate cb_setTileHeightDp_I;
		static IntPtr id_setTileHeightDp_I;
		static Delegate cb_setTileSizeDp_I;
		static IntPtr id_setTileSizeDp_I;
		static Delegate cb_setTileWidthDp_I;
		static IntPtr id_setTileWidthDp_I;
		static Delegate cb_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_;
		static IntPtr id_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_;
		/// <summary>
		/// One overload takes an int and the next an array of CharSequence, so each has its own
		/// cached ID; setWeekDayLabels below follows the same split.
		/// </summary>
		static Delegate cb_setTitleMonths_I;
		static IntPtr id_setTitleMonths_I;
		static Delegate cb_setTitleMonths_arrayLjava_lang_CharSequence_;
		static IntPtr id_setTitleMonths_arrayLjava_lang_CharSequence_;
		static Delegate cb_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_;
		static IntPtr id_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_;
		static Delegate cb_setWeekDayLabels_I;
		static IntPtr id_setWeekDayLabels_I;
		static Delegate cb_setWeekDayLabels_arrayLjava_lang_CharSequence_;
		static IntPtr id_setWeekDayLabels_arrayLjava_lang_CharSequence_;
		static Delegate cb_setWeekDayTextAppearance_I;
		static IntPtr id_setWeekDayTextAppearance_I;
		/// <summary>
		/// These three IDs have no cb_ partner, so no Java-to-managed callback delegate is cached
		/// for them.
		/// </summary>
		static IntPtr id_showDecoratedDisabled_I;
		static IntPtr id_showOtherMonths_I;
		static IntPtr id_showOutOfRange_I;
		/// <summary>
		/// State accessors: cb_state and id_state are cached like every other pair.
		/// </summary>
		static Delegate cb_state;
		static IntPtr id_state;
		/// <summary>
		/// Each WeakReference refers to a listener without keeping it alive, so the listener can be
		/// collected unless something else holds it.
		/// </summary>
		WeakReference weak_implementor_SetOnDateChangedListener;
		WeakReference weak_implementor_SetOnMonthChangedListener;
		WeakReference weak_implementor_SetOnRangeSelectedListener;
	}
}
