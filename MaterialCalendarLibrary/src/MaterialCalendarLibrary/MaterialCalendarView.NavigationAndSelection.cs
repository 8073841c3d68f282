/*
 * Binds navigation, selection, decorator and layout methods of a Java calendar view so that
 * managed code can call them and Java can call back into managed overrides. Each bound method
 * comes as up to three cooperating members: a static getter that creates and caches a delegate, a
 * static n_ callback that Java invokes through that delegate, and a virtual managed method that
 * calls into Java. The managed method looks up its JNI method ID once and stores it in an id_
 * field. It then calls the Java method virtually or non-virtually, depending on whether the
 * instance is exactly ThresholdType. The cb_ and id_ fields, class_ref, ThresholdType and
 * ThresholdClass are shared by every method here.
 */
using System;
using Android.Runtime;

namespace MaterialCalendarLibrary
{
	public partial class MaterialCalendarView : Android.Views.ViewGroup
	{
		/// <summary>
		/// The attribute pairs this method with its Java name, its JNI signature (one object
		/// argument, void return) and the name of the static handler getter, which the runtime uses
		/// to wire Java calls to a managed override.
		/// </summary>
		[Android.Runtime.RegisterAttribute ("dispatchOnMonthChanged", "(Lcom/dorberel/materialcalendarview/CalendarDay;)V", "GetDispatchOnMonthChanged_Lcom_dorberel_materialcalendarview_CalendarDay_Handler")]
		protected virtual unsafe void DispatchOnMonthChanged (global::MaterialCalendarLibrary.CalendarDay p0)
		{
			// The method ID is resolved against class_ref on the first call only and then reused
			// from the static field; IntPtr.Zero marks "not yet looked up".
			if (id_dispatchOnMonthChanged_Lcom_dorberel_materialcalendarview_CalendarDay_ == IntPtr.Zero)
				id_dispatchOnMonthChanged_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "dispatchOnMonthChanged", "(Lcom/dorberel/materialcalendarview/CalendarDay;)V");
			// The argument array lives on the stack for the duration of this call, so no heap
			// allocation or cleanup is needed for the JNI arguments.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// If the runtime type is exactly the bound type, a normal virtual JNI call is correct.
			// For a managed subclass, a virtual call would dispatch to the Java override that
			// forwards back into the managed override, which may call base here again, looping
			// forever; the non-virtual call on ThresholdClass runs the Java implementation
			// directly.
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_dispatchOnMonthChanged_Lcom_dorberel_materialcalendarview_CalendarDay_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "dispatchOnMonthChanged", "(Lcom/dorberel/materialcalendarview/CalendarDay;)V"), __args);
		}

		/// <summary>
		/// Returns the callback Java uses when a managed subclass overrides
		/// DispatchOnRangeSelected; the delegate shape is JNI env, this, and two object handles,
		/// matching the two-argument signature.
		/// </summary>
		private static Delegate GetDispatchOnRangeSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_Handler ()
		{
			// The delegate is created once and held in a static field, which keeps it reachable
			// for as long as native code may call through it.
			if (cb_dispatchOnRangeSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_ == null)
				cb_dispatchOnRangeSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DispatchOnRangeSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_);
			return cb_dispatchOnRangeSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// Java calls this entry point; it turns raw handles into managed wrappers and forwards to
		/// the virtual method, so a managed override receives the call.
		/// </summary>
		static void n_DispatchOnRangeSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// DoNotTransfer leaves the incoming references owned by the Java caller; the wrappers
			// do not delete them.
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::MaterialCalendarLibrary.CalendarDay p1 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Because DispatchOnRangeSelected is virtual, this reaches the most-derived managed
			// override, not just the binding below.
			__this.DispatchOnRangeSelected (p0, p1);
		}

		[Android.Runtime.RegisterAttribute ("dispatchOnRangeSelected", "(Lcom/dorberel/materialcalendarview/CalendarDay;Lcom/dorberel/materialcalendarview/CalendarDay;)V", "GetDispatchOnRangeSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_Handler")]
		protected virtual unsafe void DispatchOnRangeSelected (global::MaterialCalendarLibrary.CalendarDay p0, global::MaterialCalendarLibrary.CalendarDay p1)
		{
			if (id_dispatchOnRangeSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_ == IntPtr.Zero)
				id_dispatchOnRangeSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "dispatchOnRangeSelected", "(Lcom/dorberel/materialcalendarview/CalendarDay;Lcom/dorberel/materialcalendarview/CalendarDay;)V");
			// Two slots, filled in the order the JNI signature lists the parameters; swapping them
			// would pass the range ends to Java reversed.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Example: a subclass overriding this method and calling base has a GetType()
			// different from ThresholdType, so the else branch runs and the Java implementation on
			// ThresholdClass is invoked without dispatching back to the subclass.
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_dispatchOnRangeSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "dispatchOnRangeSelected", "(Lcom/dorberel/materialcalendarview/CalendarDay;Lcom/dorberel/materialcalendarview/CalendarDay;)V"), __args);
		}

		/// <summary>
		/// The delegate takes only the JNI env and the instance handle because goToNext has no
		/// parameters.
		/// </summary>
		static Delegate GetGoToNextHandler ()
		{
			if (cb_goToNext == null)
				cb_goToNext = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_GoToNext);
			return cb_goToNext;
		}

		static void n_GoToNext (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards into the virtual GoToNext, which lets a managed override observe navigation
			// started from Java.
			__this.GoToNext ();
		}

		/// <summary>
		/// GoToNext has no arguments, so the JNI call below passes none and no argument array is
		/// built.
		/// </summary>
		[Android.Runtime.RegisterAttribute ("goToNext", "()V", "GetGoToNextHandler")]
		public virtual unsafe void GoToNext ()
		{
			if (id_goToNext == IntPtr.Zero)
				id_goToNext = JNIEnv.GetMethodID (class_ref, "goToNext", "()V");
			// For a managed subclass the method ID is looked up on ThresholdClass each time
			// through this branch; only the virtual-call ID is cached.
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_goToNext);
			else
				JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "goToNext", "()V"));
		}

		/// <summary>
		/// Same caching pattern as the other handler getters: created on first request, then
		/// returned from cb_goToPrevious.
		/// </summary>
		static Delegate GetGoToPreviousHandler ()
		{
			if (cb_goToPrevious == null)
				cb_goToPrevious = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_GoToPrevious);
			return cb_goToPrevious;
		}

		static void n_GoToPrevious (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java-side calls to goToPrevious land here and are routed to the managed virtual
			// method.
			__this.GoToPrevious ();
		}

		[Android.Runtime.RegisterAttribute ("goToPrevious", "()V", "GetGoToPreviousHandler")]
		public virtual unsafe void GoToPrevious ()
		{
			// Lazily resolves the goToPrevious ID once per process, then reuses it on every call.
			if (id_goToPrevious == IntPtr.Zero)
				id_goToPrevious = JNIEnv.GetMethodID (class_ref, "goToPrevious", "()V");
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_goToPrevious);
			else
				JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "goToPrevious", "()V"));
		}

		/// <summary>
		/// Supplies the callback that lets a managed override of InvalidateDecorators receive calls
		/// originating in Java.
		/// </summary>
		static Delegate GetInvalidateDecoratorsHandler ()
		{
			if (cb_invalidateDecorators == null)
				cb_invalidateDecorators = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InvalidateDecorators);
			return cb_invalidateDecorators;
		}

		static void n_InvalidateDecorators (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual method so overrides see the call.
			__this.InvalidateDecorators ();
		}

		[Android.Runtime.RegisterAttribute ("invalidateDecorators", "()V", "GetInvalidateDecoratorsHandler")]
		public virtual unsafe void InvalidateDecorators ()
		{
			if (id_invalidateDecorators == IntPtr.Zero)
				id_invalidateDecorators = JNIEnv.GetMethodID (class_ref, "invalidateDecorators", "()V");
			// Chooses virtual or non-virtual dispatch as in the other bindings, so overriding
			// InvalidateDecorators and calling base does not recurse.
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_invalidateDecorators);
			else
				JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "invalidateDecorators", "()V"));
		}

		/// <summary>
		/// A Func rather than an Action is used because the Java method returns an object; the
		/// result travels back to Java as an IntPtr handle.
		/// </summary>
		static Delegate GetNewStateHandler ()
		{
			if (cb_newState == null)
				cb_newState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_NewState);
			return cb_newState;
		}

		static IntPtr n_NewState (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed StateBuilder returned by the override is converted into a local JNI
			// reference that Java receives as the method's return value.
			return JNIEnv.ToLocalJniHandle (__this.NewState ());
		}

		/// <summary>
		/// Returns the Java-created StateBuilder wrapped as a managed object.
		/// </summary>
		[Android.Runtime.RegisterAttribute ("newState", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetNewStateHandler")]
		public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder NewState ()
		{
			if (id_newState == IntPtr.Zero)
				id_newState = JNIEnv.GetMethodID (class_ref, "newState", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
			// TransferLocalRef hands the local reference returned by the call to the managed
			// wrapper, which takes over releasing it.
			if (((object) this).GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_newState), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallNonvirtualObjectMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "newState", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The bool in the delegate shape corresponds to the Z in the JNI signature; JNI passes it
		/// as a primitive, so no handle conversion is needed for it.
		/// </summary>
		static Delegate GetOnDateClicked_Lcom_dorberel_materialcalendarview_CalendarDay_ZHandler ()
		{
			if (cb_onDateClicked_Lcom_dorberel_materialcalendarview_CalendarDay_Z == null)
				cb_onDateClicked_Lcom_dorberel_materialcalendarview_CalendarDay_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_OnDateClicked_Lcom_dorberel_materialcalendarview_CalendarDay_Z);
			return cb_onDateClicked_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		}

		/// <summary>
		/// Only the CalendarDay needs wrapping; p1 already arrives as a managed bool.
		/// </summary>
		static void n_OnDateClicked_Lcom_dorberel_materialcalendarview_CalendarDay_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Routes the click into the virtual OnDateClicked so a subclass can intercept it.
			__this.OnDateClicked (p0, p1);
		}

		[Android.Runtime.RegisterAttribute ("onDateClicked", "(Lcom/dorberel/materialcalendarview/CalendarDay;Z)V", "GetOnDateClicked_Lcom_dorberel_materialcalendarview_CalendarDay_ZHandler")]
		protected virtual unsafe void OnDateClicked (global::MaterialCalendarLibrary.CalendarDay p0, bool p1)
		{
			if (id_onDateClicked_Lcom_dorberel_materialcalendarview_CalendarDay_Z == IntPtr.Zero)
				id_onDateClicked_Lcom_dorberel_materialcalendarview_CalendarDay_Z = JNIEnv.GetMethodID (class_ref, "onDateClicked", "(Lcom/dorberel/materialcalendarview/CalendarDay;Z)V");
			// Slot 0 holds the CalendarDay reference and slot 1 the boolean, matching the
			// "(L...CalendarDay;Z)V" order.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onDateClicked_Lcom_dorberel_materialcalendarview_CalendarDay_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onDateClicked", "(Lcom/dorberel/materialcalendarview/CalendarDay;Z)V"), __args);
		}

		/// <summary>
		/// Caches the delegate for the unselect callback, which carries one object handle after env
		/// and this.
		/// </summary>
		static Delegate GetOnDateUnselected_Lcom_dorberel_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_onDateUnselected_Lcom_dorberel_materialcalendarview_CalendarDay_ == null)
				cb_onDateUnselected_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnDateUnselected_Lcom_dorberel_materialcalendarview_CalendarDay_);
			return cb_onDateUnselected_Lcom_dorberel_materialcalendarview_CalendarDay_;
		}

		static void n_OnDateUnselected_Lcom_dorberel_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Forwards to the protected virtual method so a subclass override runs.
			__this.OnDateUnselected (p0);
		}

		[Android.Runtime.RegisterAttribute ("onDateUnselected", "(Lcom/dorberel/materialcalendarview/CalendarDay;)V", "GetOnDateUnselected_Lcom_dorberel_materialcalendarview_CalendarDay_Handler")]
		protected virtual unsafe void OnDateUnselected (global::MaterialCalendarLibrary.CalendarDay p0)
		{
			if (id_onDateUnselected_Lcom_dorberel_materialcalendarview_CalendarDay_ == IntPtr.Zero)
				id_onDateUnselected_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "onDateUnselected", "(Lcom/dorberel/materialcalendarview/CalendarDay;)V");
			// One argument slot for the single CalendarDay parameter.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onDateUnselected_Lcom_dorberel_materialcalendarview_CalendarDay_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onDateUnselected", "(Lcom/dorberel/materialcalendarview/CalendarDay;)V"), __args);
		}

		/// <summary>
		/// The delegate mirrors onLayout's shape: a bool followed by four ints after the env and
		/// instance handles.
		/// </summary>
		static Delegate GetOnLayout_ZIIIIHandler ()
		{
			if (cb_onLayout_ZIIII == null)
				cb_onLayout_ZIIII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, int, int, int, int>) n_OnLayout_ZIIII);
			return cb_onLayout_ZIIII;
		}

		/// <summary>
		/// Java's layout pass calls in here; all five values are primitives and are forwarded
		/// unchanged.
		/// </summary>
		static void n_OnLayout_ZIIII (IntPtr jnienv, IntPtr native__this, bool p0, int p1, int p2, int p3, int p4)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnLayout (p0, p1, p2, p3, p4);
		}

		/// <summary>
		/// Overrides the view group's layout hook. In Android's onLayout(boolean, int, int, int,
		/// int) the bool reports whether size or position changed and the ints are the left, top,
		/// right and bottom edges.
		/// </summary>
		[Android.Runtime.RegisterAttribute ("onLayout", "(ZIIII)V", "GetOnLayout_ZIIIIHandler")]
		protected override unsafe void OnLayout (bool p0, int p1, int p2, int p3, int p4)
		{
			if (id_onLayout_ZIIII == IntPtr.Zero)
				id_onLayout_ZIIII = JNIEnv.GetMethodID (class_ref, "onLayout", "(ZIIII)V");
			// Five slots in the order Z, I, I, I, I; the bool must stay in slot 0 for the
			// signature to match.
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			__args [4] = new JValue (p4);
			// A managed subclass that overrides OnLayout and calls base goes through the
			// non-virtual branch, reaching the Java layout code instead of re-entering itself.
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onLayout_ZIIII, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onLayout", "(ZIIII)V"), __args);
		}

		/// <summary>
		/// Caches the callback used when a managed override of RemoveDecorator is invoked from
		/// Java.
		/// </summary>
		static Delegate GetRemoveDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_Handler ()
		{
			if (cb_removeDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ == null)
				cb_removeDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_);
			return cb_removeDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_;
		}

		static void n_RemoveDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The decorator handle is wrapped as the managed interface type so the override
			// receives an IDayViewDecorator.
			global::MaterialCalendarLibrary.IDayViewDecorator p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.IDayViewDecorator> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveDecorator (p0);
		}

		[Android.Runtime.RegisterAttribute ("removeDecorator", "(Lcom/dorberel/materialcalendarview/DayViewDecorator;)V", "GetRemoveDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_Handler")]
		public virtual unsafe void RemoveDecorator (global::MaterialCalendarLibrary.IDayViewDecorator p0)
		{
			// The method ID is looked up once against class_ref using the decorator-argument
			// signature.
			if (id_removeDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ == IntPtr.Zero)
				id_removeDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ = JNIEnv.GetMethodID (class_ref, "removeDecorator", "(Lcom/dorberel/materialcalendarview/DayViewDecorator;)V");
			JValue* __args = stackalloc JValue [1];
			// The interface wrapper is converted to its JNI handle for the call.
			__args [0] = new JValue (p0);
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_removeDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "removeDecorator", "(Lcom/dorberel/materialcalendarview/DayViewDecorator;)V"), __args);
		}

		/// <summary>
		/// Handler for the parameterless removeDecorators, created once and reused.
		/// </summary>
		static Delegate GetRemoveDecoratorsHandler ()
		{
			if (cb_removeDecorators == null)
				cb_removeDecorators = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RemoveDecorators);
			return cb_removeDecorators;
		}

		static void n_RemoveDecorators (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual RemoveDecorators.
			__this.RemoveDecorators ();
		}

		[Android.Runtime.RegisterAttribute ("removeDecorators", "()V", "GetRemoveDecoratorsHandler")]
		public virtual unsafe void RemoveDecorators ()
		{
			if (id_removeDecorators == IntPtr.Zero)
				id_removeDecorators = JNIEnv.GetMethodID (class_ref, "removeDecorators", "()V");
			// Same exact-type test as elsewhere picks a virtual call for the bound type itself and
			// a non-virtual one for subclasses.
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_removeDecorators);
			else
				JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "removeDecorators", "()V"));
		}

		/// <summary>
		/// Delegate with two object handles after env and this, matching selectRange's two
		/// CalendarDay parameters.
		/// </summary>
		static Delegate GetSelectRange_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_selectRange_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_ == null)
				cb_selectRange_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SelectRange_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_);
			return cb_selectRange_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// Wraps both range endpoints without taking ownership of the Java references, then
		/// forwards them in the same order.
		/// </summary>
		static void n_SelectRange_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::MaterialCalendarLibrary.CalendarDay p1 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SelectRange (p0, p1);
		}

		[Android.Runtime.RegisterAttribute ("selectRange", "(Lcom/dorberel/materialcalendarview/CalendarDay;Lcom/dorberel/materialcalendarview/CalendarDay;)V", "GetSelectRange_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_Handler")]
		public virtual unsafe void SelectRange (global::MaterialCalendarLibrary.CalendarDay p0, global::MaterialCalendarLibrary.CalendarDay p1)
		{
			if (id_selectRange_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_ == IntPtr.Zero)
				id_selectRange_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "selectRange", "(Lcom/dorberel/materialcalendarview/CalendarDay;Lcom/dorberel/materialcalendarview/CalendarDay;)V");
			// Slot 0 takes the first endpoint and slot 1 the second, in signature order.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_selectRange_Lcom_dorberel_materialcalendarview_CalendarDay_Lcom_dorberel_materialcalendarview_CalendarDay_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "selectRange", "(Lcom/dorberel/materialcalendarview/CalendarDay;Lcom/dorberel/materialcalendarview/CalendarDay;)V"), __args);
		}

		/// <summary>
		/// The bool parameter maps directly to the Z in "(Z)V".
		/// </summary>
		static Delegate GetSetAllowClickDaysOutsideCurrentMonth_ZHandler ()
		{
			if (cb_setAllowClickDaysOutsideCurrentMonth_Z == null)
				cb_setAllowClickDaysOutsideCurrentMonth_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetAllowClickDaysOutsideCurrentMonth_Z);
			return cb_setAllowClickDaysOutsideCurrentMonth_Z;
		}

		static void n_SetAllowClickDaysOutsideCurrentMonth_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the flag to the virtual setter so overrides see calls made from Java.
			__this.SetAllowClickDaysOutsideCurrentMonth (p0);
		}

		[Android.Runtime.RegisterAttribute ("setAllowClickDaysOutsideCurrentMonth", "(Z)V", "GetSetAllowClickDaysOutsideCurrentMonth_ZHandler")]
		public virtual unsafe void SetAllowClickDaysOutsideCurrentMonth (bool p0)
		{
			if (id_setAllowClickDaysOutsideCurrentMonth_Z == IntPtr.Zero)
				id_setAllowClickDaysOutsideCurrentMonth_Z = JNIEnv.GetMethodID (class_ref, "setAllowClickDaysOutsideCurrentMonth", "(Z)V");
			// One slot for the boolean flag.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (((object) this).GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setAllowClickDaysOutsideCurrentMonth_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAllowClickDaysOutsideCurrentMonth", "(Z)V"), __args);
		}

		/// <summary>
		/// Caches the callback for overrides of the CharSequence setter; the text arrives as a
		/// single object handle.
		/// </summary>
		static Delegate GetSetContentDescriptionArrowFuture_Ljava_lang_CharSequence_Handler ()
		{
			if (cb_setContentDescriptionArrowFuture_Ljava_lang_CharSequence_ == null)
				cb_setContentDescriptionArrowFuture_Ljava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetContentDescriptionArrowFuture_Ljava_lang_CharSequence_);
			return cb_setContentDescriptionArrowFuture_Ljava_lang_CharSequence_;
		}

		static void n_SetContentDescriptionArrowFuture_Ljava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming handle is wrapped as ICharSequence, the managed view of Java's
			// CharSequence.
			global::Java.Lang.ICharSequence p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetContentDescriptionArrowFuture (p0);
		}

		[Android.Runtime.RegisterAttribute ("setContentDescriptionArrowFuture", "(Ljava/lang/CharSequence;)V", "GetSetContentDescriptionArrowFuture_Ljava_lang_CharSequence_Handler")]
		public virtual unsafe void SetContentDescriptionArrowFuture (global::Java.Lang.ICharSequence p0)
		{
			if (id_setContentDescriptionArrowFuture_Ljava_lang_CharSequence_ == IntPtr.Zero)
				id_setContentDescriptionArrowFuture_Ljava_lang_CharSequence_ = JNIEnv.GetMethodID (class_ref, "setContentDescriptionArrowFuture", "(Ljava/lang/CharSequence;)V");
			// The managed text is converted into a new local JNI reference that this method owns
			// and must release.
			IntPtr native_p0 = CharSequence.ToLocalJniHandle (p0);
			// The try block guarantees the local reference created above is released even if the
			// Java call throws.
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setContentDescriptionArrowFuture_Ljava_lang_CharSequence_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setContentDescriptionArrowFuture", "(Ljava/lang/CharSequence;)V"), __args);
			} finally {
				// Deletes the local reference from ToLocalJniHandle; skipping this would use up
				// local reference slots when the setter is called repeatedly without returning to
				// Java.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Convenience overload for .NET strings: a null string is passed through as null,
		/// otherwise the text is wrapped in a Java string for the CharSequence overload.
		/// </summary>
		public void SetContentDescriptionArrowFuture (string p0)
		{
			global::Java.Lang.String p0_js = p0 == null ? null : new global::Java.Lang.String (p0);
			// Delegates to the CharSequence overload, which does the JNI call and cleanup.
			SetContentDescriptionArrowFuture (p0_js);
			// The temporary Java string exists only for this call and is disposed immediately
			// afterward; null-conditional access skips disposal when the input was null.
			p0_js?. Dispose ();
		}

		/// <summary>
		/// Same lazy creation and caching of the callback delegate, here for the arrow-past content
		/// description setter.
		/// </summary>
		static Delegate GetSetContentDescriptionArrowPast_Ljava_lang_CharSequence_Handler ()
		{
			if (cb_setContentDescriptionArrowPast_Ljava_lang_CharSequence_ == null)
				cb_setContentDescriptionArrowPast_Ljava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetContentDescriptionArrowPast_Ljava_lang_CharSequence_);
			return cb_setContentDescriptionArrowPast_Ljava_lang_CharSequence_;
		}
	}
}
