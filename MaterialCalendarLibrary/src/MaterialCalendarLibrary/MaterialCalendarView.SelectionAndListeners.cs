/*
 * Exposes members of the calendar widget by forwarding each property access and method call over
 * JNI to the Java object behind Handle. Each member resolves its Java method id on first use,
 * keeps it in a static field and reuses it after that. When the instance's runtime type is
 * ThresholdType, the call is dispatched virtually. For a managed subclass, the call goes
 * non-virtually to the bound Java class's own method, so an override that calls base does not come
 * back into itself. Returned objects are wrapped with TransferLocalRef, which hands the local JNI
 * reference to the wrapper.
 */
using System;
using Android.Runtime;

namespace MaterialCalendarLibrary {

	// The members that none of the other MaterialCalendarView pieces holds, in the same generated form;
	// their method ids are declared with the others in MaterialCalendarView.cs.
	public partial class MaterialCalendarView {

		/// <summary>
		/// The Register names and signatures on the accessors must match the Java class exactly, or
		/// the method id lookup fails.
		/// </summary>
		public virtual unsafe global::Android.Graphics.Drawables.Drawable LeftArrowMask {
			[Register ("getLeftArrowMask", "()Landroid/graphics/drawable/Drawable;", "GetGetLeftArrowMaskHandler")]
			get {
				// After the first call the field is no longer zero, so later calls skip the JNI
				// lookup.
				if (id_getLeftArrowMask == IntPtr.Zero)
					id_getLeftArrowMask = JNIEnv.GetMethodID (class_ref, "getLeftArrowMask", "()Landroid/graphics/drawable/Drawable;");
				// The subclass branch looks the id up on ThresholdClass on every call instead of
				// using the cached one.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (JNIEnv.CallObjectMethod (Handle, id_getLeftArrowMask), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLeftArrowMask", "()Landroid/graphics/drawable/Drawable;")), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setLeftArrowMask", "(Landroid/graphics/drawable/Drawable;)V", "GetSetLeftArrowMask_Handler")]
			set {
				if (id_setLeftArrowMask_Landroid_graphics_drawable_Drawable_ == IntPtr.Zero)
					id_setLeftArrowMask_Landroid_graphics_drawable_Drawable_ = JNIEnv.GetMethodID (class_ref, "setLeftArrowMask", "(Landroid/graphics/drawable/Drawable;)V");
				// The single argument goes in a stack-allocated JValue array that lives only for
				// this call. Java receives the drawable's handle.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setLeftArrowMask_Landroid_graphics_drawable_Drawable_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLeftArrowMask", "(Landroid/graphics/drawable/Drawable;)V"), __args);
			}
		}

		/// <summary>
		/// Reading wraps the Java day with GetObject, which takes ownership of the returned local
		/// reference. Writing passes the CalendarDay's handle to setSelectedDate.
		/// </summary>
		public virtual unsafe CalendarDay SelectedDate {
			[Register ("getSelectedDate", "()Lcom/dorberel/materialcalendarview/CalendarDay;", "GetGetSelectedDateHandler")]
			get {
				if (id_getSelectedDate == IntPtr.Zero)
					id_getSelectedDate = JNIEnv.GetMethodID (class_ref, "getSelectedDate", "()Lcom/dorberel/materialcalendarview/CalendarDay;");
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<CalendarDay> (JNIEnv.CallObjectMethod (Handle, id_getSelectedDate), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<CalendarDay> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSelectedDate", "()Lcom/dorberel/materialcalendarview/CalendarDay;")), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setSelectedDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)V", "GetSetSelectedDate_Handler")]
			set {
				if (id_setSelectedDate_Lcom_dorberel_materialcalendarview_CalendarDay_ == IntPtr.Zero)
					id_setSelectedDate_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "setSelectedDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setSelectedDate_Lcom_dorberel_materialcalendarview_CalendarDay_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSelectedDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)V"), __args);
			}
		}

		/// <summary>
		/// The int crosses JNI unchanged in both directions; nothing is converted here.
		/// </summary>
		public virtual unsafe int SelectionColor {
			[Register ("getSelectionColor", "()I", "GetGetSelectionColorHandler")]
			get {
				if (id_getSelectionColor == IntPtr.Zero)
					id_getSelectionColor = JNIEnv.GetMethodID (class_ref, "getSelectionColor", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getSelectionColor);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSelectionColor", "()I"));
			}
			[Register ("setSelectionColor", "(I)V", "GetSetSelectionColor_Handler")]
			set {
				if (id_setSelectionColor_I == IntPtr.Zero)
					id_setSelectionColor_I = JNIEnv.GetMethodID (class_ref, "setSelectionColor", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setSelectionColor_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSelectionColor", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Read and written as a raw int. The managed side does no range check, so any value
		/// reaches the Java setter.
		/// </summary>
		public virtual unsafe int SelectionMode {
			[Register ("getSelectionMode", "()I", "GetGetSelectionModeHandler")]
			get {
				if (id_getSelectionMode == IntPtr.Zero)
					id_getSelectionMode = JNIEnv.GetMethodID (class_ref, "getSelectionMode", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getSelectionMode);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSelectionMode", "()I"));
			}
			[Register ("setSelectionMode", "(I)V", "GetSetSelectionMode_Handler")]
			set {
				if (id_setSelectionMode_I == IntPtr.Zero)
					id_setSelectionMode_I = JNIEnv.GetMethodID (class_ref, "setSelectionMode", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setSelectionMode_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSelectionMode", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Like SelectionMode, this is a raw int passed through without a check on the managed
		/// side.
		/// </summary>
		public virtual unsafe int ShowOtherDates {
			[Register ("getShowOtherDates", "()I", "GetGetShowOtherDatesHandler")]
			get {
				if (id_getShowOtherDates == IntPtr.Zero)
					id_getShowOtherDates = JNIEnv.GetMethodID (class_ref, "getShowOtherDates", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getShowOtherDates);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getShowOtherDates", "()I"));
			}
			[Register ("setShowOtherDates", "(I)V", "GetSetShowOtherDates_Handler")]
			set {
				if (id_setShowOtherDates_I == IntPtr.Zero)
					id_setShowOtherDates_I = JNIEnv.GetMethodID (class_ref, "setShowOtherDates", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setShowOtherDates_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setShowOtherDates", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Java enters the managed side here with raw JNI pointers. Both pointers are wrapped with
		/// DoNotTransfer because the references still belong to the JNI caller. The virtual method
		/// is then called, so a managed override of SetContentDescriptionArrowPast receives the
		/// call.
		/// </summary>
		static void n_SetContentDescriptionArrowPast_Ljava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetContentDescriptionArrowPast (p0);
		}

		/// <summary>
		/// The argument is a Java ICharSequence, so a .NET string must be wrapped first, for
		/// example in Java.Lang.String.
		/// </summary>
		[Register ("setContentDescriptionArrowPast", "(Ljava/lang/CharSequence;)V", "GetSetContentDescriptionArrowPast_Handler")]
		public virtual unsafe void SetContentDescriptionArrowPast (global::Java.Lang.ICharSequence p0)
		{
			if (id_setContentDescriptionArrowPast_Ljava_lang_CharSequence_ == IntPtr.Zero)
				id_setContentDescriptionArrowPast_Ljava_lang_CharSequence_ = JNIEnv.GetMethodID (class_ref, "setContentDescriptionArrowPast", "(Ljava/lang/CharSequence;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setContentDescriptionArrowPast_Ljava_lang_CharSequence_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setContentDescriptionArrowPast", "(Ljava/lang/CharSequence;)V"), __args);
		}

		/// <summary>
		/// Forwards only; nothing on this side reads the text appearance back.
		/// </summary>
		[Register ("setDateTextAppearance", "(I)V", "GetSetDateTextAppearance_Handler")]
		public virtual unsafe void SetDateTextAppearance (int p0)
		{
			if (id_setDateTextAppearance_I == IntPtr.Zero)
				id_setDateTextAppearance_I = JNIEnv.GetMethodID (class_ref, "setDateTextAppearance", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setDateTextAppearance_I, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDateTextAppearance", "(I)V"), __args);
		}

		/// <summary>
		/// The Java method name pairs setOnDateChangedListener with the OnDateSelectedListener
		/// type, and the Register signature has to keep that pairing.
		/// IOnDateSelectedListenerImplementor is one object that fits: it raises its Handler with a
		/// DateSelectedEventArgs for each selection Java reports.
		/// </summary>
		[Register ("setOnDateChangedListener", "(Lcom/dorberel/materialcalendarview/OnDateSelectedListener;)V", "GetSetOnDateChangedListener_Handler")]
		public virtual unsafe void SetOnDateChangedListener (IOnDateSelectedListener p0)
		{
			if (id_setOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_ == IntPtr.Zero)
				id_setOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_ = JNIEnv.GetMethodID (class_ref, "setOnDateChangedListener", "(Lcom/dorberel/materialcalendarview/OnDateSelectedListener;)V");
			JValue* __args = stackalloc JValue [1];
			// Java receives the listener's handle; this wrapper keeps no managed reference to the
			// listener.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnDateChangedListener", "(Lcom/dorberel/materialcalendarview/OnDateSelectedListener;)V"), __args);
		}

		/// <summary>
		/// Forwards a month listener in the same way. Each call hands Java one listener object, and
		/// nothing is stored on the managed side.
		/// </summary>
		[Register ("setOnMonthChangedListener", "(Lcom/dorberel/materialcalendarview/OnMonthChangedListener;)V", "GetSetOnMonthChangedListener_Handler")]
		public virtual unsafe void SetOnMonthChangedListener (IOnMonthChangedListener p0)
		{
			if (id_setOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_ == IntPtr.Zero)
				id_setOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_ = JNIEnv.GetMethodID (class_ref, "setOnMonthChangedListener", "(Lcom/dorberel/materialcalendarview/OnMonthChangedListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnMonthChangedListener", "(Lcom/dorberel/materialcalendarview/OnMonthChangedListener;)V"), __args);
		}
	}
}
