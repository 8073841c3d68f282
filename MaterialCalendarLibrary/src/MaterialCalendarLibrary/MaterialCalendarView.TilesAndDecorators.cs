/*
 * Exposes the calendar view's tile sizing, title animation orientation, top bar visibility,
 * decorator registration, navigation checks, selection clearing and date-selected dispatch to
 * managed code by forwarding each member to the matching Java method over JNI. Each registered
 * Java method has a static handler getter and an n_ callback. The getter builds and caches a
 * delegate. The callback turns raw JNI handles back into managed objects and calls the virtual
 * managed member, so a managed subclass's override runs when Java calls in. The managed members go
 * the other way: they cache a method ID, pack arguments into JValue buffers, and call into Java
 * either virtually or nonvirtually depending on whether the instance is a managed subclass.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Android.Views;
using Java.Interop;
using Java.Lang;


namespace MaterialCalendarLibrary {

	public partial class MaterialCalendarView : global::Android.Views.ViewGroup {
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for the getTileSize callback on first request and caches it in
		/// cb_getTileSize, so every later request gets the same delegate instance instead of a new
		/// wrapper.
		/// </summary>
		static Delegate GetGetTileSizeHandler ()
		{
			// Null means no delegate has been made yet; once set, the field is never cleared here,
			// so the wrap happens at most once per successful assignment.
			if (cb_getTileSize == null)
				cb_getTileSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTileSize);
			return cb_getTileSize;
		}

		/// <summary>
		/// Entry point when Java calls getTileSize on an object backed by a managed instance. It
		/// receives the JNI environment and the Java receiver as raw pointers and returns the
		/// managed TileSize value as a JNI int.
		/// </summary>
		static int n_GetTileSize (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves ownership of the incoming JNI reference with the caller, so
			// resolving the managed peer here neither takes nor releases that reference.
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// TileSize is virtual, so a managed override answers. Without an override, the base
			// getter calls the Java method nonvirtually through ThresholdClass, so the call does
			// not loop back into this callback.
			return __this.TileSize;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Same lazy, cached delegate creation as the other handler getters, here for the one-int
		/// setTileSize callback.
		/// </summary>
		static Delegate GetSetTileSize_IHandler ()
		{
			if (cb_setTileSize_I == null)
				cb_setTileSize_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTileSize_I);
			return cb_setTileSize_I;
		}

		/// <summary>
		/// Receives the int argument from Java unchanged as p0. No range check is made on this
		/// path, so any int reaches the managed setter.
		/// </summary>
		static void n_SetTileSize_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigning through the virtual property lets a managed override of the setter see the
			// value first.
			__this.TileSize = p0;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the getTileWidth callback after the first request.
		/// </summary>
		static Delegate GetGetTileWidthHandler ()
		{
			if (cb_getTileWidth == null)
				cb_getTileWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTileWidth);
			return cb_getTileWidth;
		}

		/// <summary>
		/// Java-to-managed path for getTileWidth. It resolves the peer without taking ownership of
		/// the handle and returns whatever the virtual TileWidth getter yields.
		/// </summary>
		static int n_GetTileWidth (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TileWidth;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the setTileWidth callback. The Action signature carries a single
		/// int after the two JNI pointers.
		/// </summary>
		static Delegate GetSetTileWidth_IHandler ()
		{
			if (cb_setTileWidth_I == null)
				cb_setTileWidth_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTileWidth_I);
			return cb_setTileWidth_I;
		}

		/// <summary>
		/// Forwards Java's setTileWidth argument into the virtual managed TileWidth setter.
		/// </summary>
		static void n_SetTileWidth_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TileWidth = p0;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the getTitleAnimationOrientation callback.
		/// </summary>
		static Delegate GetGetTitleAnimationOrientationHandler ()
		{
			if (cb_getTitleAnimationOrientation == null)
				cb_getTitleAnimationOrientation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTitleAnimationOrientation);
			return cb_getTitleAnimationOrientation;
		}

		/// <summary>
		/// Returns the orientation as a plain int. No mapping to an enum happens on this path, so
		/// callers on both sides see the raw number.
		/// </summary>
		static int n_GetTitleAnimationOrientation (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TitleAnimationOrientation;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the setTitleAnimationOrientation callback.
		/// </summary>
		static Delegate GetSetTitleAnimationOrientation_IHandler ()
		{
			if (cb_setTitleAnimationOrientation_I == null)
				cb_setTitleAnimationOrientation_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTitleAnimationOrientation_I);
			return cb_setTitleAnimationOrientation_I;
		}

		/// <summary>
		/// Passes the int from Java straight into the managed property with no validation, so
		/// out-of-range values are left for the Java side to handle.
		/// </summary>
		static void n_SetTitleAnimationOrientation_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TitleAnimationOrientation = p0;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the getTopbarVisible callback. Its return type is bool, matching
		/// the Z in the Java signature.
		/// </summary>
		static Delegate GetGetTopbarVisibleHandler ()
		{
			if (cb_getTopbarVisible == null)
				cb_getTopbarVisible = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetTopbarVisible);
			return cb_getTopbarVisible;
		}

		/// <summary>
		/// Reports the virtual TopbarVisible value back to Java.
		/// </summary>
		static bool n_GetTopbarVisible (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TopbarVisible;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the setTopbarVisible callback. The _Z suffix matches the single
		/// boolean parameter.
		/// </summary>
		static Delegate GetSetTopbarVisible_ZHandler ()
		{
			if (cb_setTopbarVisible_Z == null)
				cb_setTopbarVisible_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetTopbarVisible_Z);
			return cb_setTopbarVisible_Z;
		}

		/// <summary>
		/// Hands Java's boolean to the virtual TopbarVisible setter.
		/// </summary>
		static void n_SetTopbarVisible_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TopbarVisible = p0;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the single-decorator addDecorator callback. Its third pointer is
		/// the decorator's JNI handle.
		/// </summary>
		static Delegate GetAddDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_Handler ()
		{
			if (cb_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ == null)
				cb_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_);
			return cb_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_;
		}

		/// <summary>
		/// Java-to-managed path for addDecorator. It converts both the receiver and the decorator
		/// handle before calling the virtual AddDecorator.
		/// </summary>
		static void n_AddDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the decorator handle to an IDayViewDecorator. As with the receiver,
			// DoNotTransfer keeps the caller's reference intact.
			global::MaterialCalendarLibrary.IDayViewDecorator p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.IDayViewDecorator> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddDecorator (p0);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the array overload of addDecorators.
		/// </summary>
		static Delegate GetAddDecorators_arrayLcom_dorberel_materialcalendarview_DayViewDecorator_Handler ()
		{
			if (cb_addDecorators_arrayLcom_dorberel_materialcalendarview_DayViewDecorator_ == null)
				cb_addDecorators_arrayLcom_dorberel_materialcalendarview_DayViewDecorator_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddDecorators_arrayLcom_dorberel_materialcalendarview_DayViewDecorator_);
			return cb_addDecorators_arrayLcom_dorberel_materialcalendarview_DayViewDecorator_;
		}

		/// <summary>
		/// Converts the Java array into a managed IDayViewDecorator array, calls the params
		/// overload, and then writes the array back to Java.
		/// </summary>
		static void n_AddDecorators_arrayLcom_dorberel_materialcalendarview_DayViewDecorator_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray builds a managed array from the Java array handle, using the
			// IDayViewDecorator element type to wrap each element.
			global::MaterialCalendarLibrary.IDayViewDecorator[] p0 = (global::MaterialCalendarLibrary.IDayViewDecorator[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::MaterialCalendarLibrary.IDayViewDecorator));
			__this.AddDecorators (p0);
			// After the managed call, the managed array contents are copied back into the Java
			// array, so element replacements made by an override are visible to the Java caller.
			// When conversion produced null, this copy is skipped.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the java.util.Collection overload of addDecorators.
		/// </summary>
		static Delegate GetAddDecorators_Ljava_util_Collection_Handler ()
		{
			if (cb_addDecorators_Ljava_util_Collection_ == null)
				cb_addDecorators_Ljava_util_Collection_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddDecorators_Ljava_util_Collection_);
			return cb_addDecorators_Ljava_util_Collection_;
		}

		/// <summary>
		/// Java-to-managed path for the Collection overload. The Java collection is exposed as an
		/// ICollection and passed to the virtual managed overload.
		/// </summary>
		static void n_AddDecorators_Ljava_util_Collection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// FromJniHandle wraps the Java collection handle as an ICollection of decorators
			// without taking ownership of the reference. Nothing is copied back afterwards, unlike
			// the array overload.
			global::System.Collections.Generic.ICollection<global::MaterialCalendarLibrary.IDayViewDecorator> p0 = global::Android.Runtime.JavaCollection<global::MaterialCalendarLibrary.IDayViewDecorator>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddDecorators (p0);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the allowClickDaysOutsideCurrentMonth callback, a no-argument
		/// boolean query.
		/// </summary>
		static Delegate GetAllowClickDaysOutsideCurrentMonthHandler ()
		{
			if (cb_allowClickDaysOutsideCurrentMonth == null)
				cb_allowClickDaysOutsideCurrentMonth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_AllowClickDaysOutsideCurrentMonth);
			return cb_allowClickDaysOutsideCurrentMonth;
		}

		/// <summary>
		/// Returns the result of the virtual managed method, so an override can change the answer
		/// Java receives.
		/// </summary>
		static bool n_AllowClickDaysOutsideCurrentMonth (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.AllowClickDaysOutsideCurrentMonth ();
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the canGoBack callback.
		/// </summary>
		static Delegate GetCanGoBackHandler ()
		{
			if (cb_canGoBack == null)
				cb_canGoBack = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CanGoBack);
			return cb_canGoBack;
		}

		/// <summary>
		/// Forwards Java's canGoBack query to the virtual managed CanGoBack.
		/// </summary>
		static bool n_CanGoBack (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CanGoBack ();
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the canGoForward callback.
		/// </summary>
		static Delegate GetCanGoForwardHandler ()
		{
			if (cb_canGoForward == null)
				cb_canGoForward = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CanGoForward);
			return cb_canGoForward;
		}

		/// <summary>
		/// Forwards Java's canGoForward query to the virtual managed CanGoForward.
		/// </summary>
		static bool n_CanGoForward (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CanGoForward ();
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the clearSelection callback. It takes only the two JNI pointers
		/// and returns nothing.
		/// </summary>
		static Delegate GetClearSelectionHandler ()
		{
			if (cb_clearSelection == null)
				cb_clearSelection = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearSelection);
			return cb_clearSelection;
		}

		/// <summary>
		/// Runs the virtual managed ClearSelection when Java invokes clearSelection.
		/// </summary>
		static void n_ClearSelection (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearSelection ();
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for dispatchOnDateSelected, which carries a CalendarDay handle
		/// followed by a boolean.
		/// </summary>
		static Delegate GetDispatchOnDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_ZHandler ()
		{
			if (cb_dispatchOnDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z == null)
				cb_dispatchOnDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_DispatchOnDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z);
			return cb_dispatchOnDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		}

		/// <summary>
		/// Converts the CalendarDay handle to its managed wrapper and keeps the boolean as is. Both
		/// are passed to the protected virtual DispatchOnDateSelected in the same order as the Java
		/// signature.
		/// </summary>
		static void n_DispatchOnDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DispatchOnDateSelected (p0, p1);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for dispatchOnMonthChanged, which takes one CalendarDay handle.
		/// </summary>
		static Delegate GetDispatchOnMonthChanged_Lcom_dorberel_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_dispatchOnMonthChanged_Lcom_dorberel_materialcalendarview_CalendarDay_ == null)
				cb_dispatchOnMonthChanged_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DispatchOnMonthChanged_Lcom_dorberel_materialcalendarview_CalendarDay_);
			return cb_dispatchOnMonthChanged_Lcom_dorberel_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// Converts the CalendarDay handle without taking ownership of it and forwards it to
		/// DispatchOnMonthChanged.
		/// </summary>
		static void n_DispatchOnMonthChanged_Lcom_dorberel_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DispatchOnMonthChanged (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads and writes the Java tile height. The getter returns a JNI int and the setter
		/// passes a single int, with no checking on the managed side.
		/// </summary>
		public virtual unsafe int TileHeight {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getTileHeight' and count(parameter)=0]"
			[Register ("getTileHeight", "()I", "GetGetTileHeightHandler")]
			get {
				// The Java method ID is looked up once through class_ref and kept in
				// id_getTileHeight for later calls.
				if (id_getTileHeight == IntPtr.Zero)
					id_getTileHeight = JNIEnv.GetMethodID (class_ref, "getTileHeight", "()I");
				// When the runtime type is exactly ThresholdType, a normal virtual call is made.
				// For a managed subclass, the Java method of ThresholdClass is called nonvirtually
				// so the Java base behaviour runs instead of dispatching back into the managed
				// override, which would recurse. That branch looks up its method ID on every call
				// rather than caching it.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getTileHeight);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTileHeight", "()I"));
			}
			// The setter follows the same caching and dispatch choice as the getter, with one
			// argument.
			[Register ("setTileHeight", "(I)V", "GetSetTileHeight_IHandler")]
			set {
				if (id_setTileHeight_I == IntPtr.Zero)
					id_setTileHeight_I = JNIEnv.GetMethodID (class_ref, "setTileHeight", "(I)V");
				// One JValue on the stack is enough for the single int. It lives only for this
				// call, which is all the JNI call needs.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setTileHeight_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTileHeight", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Tile size as a single int, forwarded to the Java getTileSize and setTileSize methods.
		/// </summary>
		public virtual unsafe int TileSize {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getTileSize' and count(parameter)=0]"
			[Register ("getTileSize", "()I", "GetGetTileSizeHandler")]
			get {
				// Method ID cached in id_getTileSize on first access.
				if (id_getTileSize == IntPtr.Zero)
					id_getTileSize = JNIEnv.GetMethodID (class_ref, "getTileSize", "()I");
				// Virtual call for the exact binding type; nonvirtual call on ThresholdClass for
				// managed subclasses, as in TileHeight.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getTileSize);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTileSize", "()I"));
			}
			// The setter uses a cached setTileSize method ID and a one-slot JValue buffer.
			[Register ("setTileSize", "(I)V", "GetSetTileSize_IHandler")]
			set {
				if (id_setTileSize_I == IntPtr.Zero)
					id_setTileSize_I = JNIEnv.GetMethodID (class_ref, "setTileSize", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setTileSize_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTileSize", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Tile width, forwarded to the Java getTileWidth and setTileWidth methods.
		/// </summary>
		public virtual unsafe int TileWidth {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getTileWidth' and count(parameter)=0]"
			[Register ("getTileWidth", "()I", "GetGetTileWidthHandler")]
			get {
				// Lazily caches the getTileWidth method ID.
				if (id_getTileWidth == IntPtr.Zero)
					id_getTileWidth = JNIEnv.GetMethodID (class_ref, "getTileWidth", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getTileWidth);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTileWidth", "()I"));
			}
			// The setter packs the value into one JValue and picks virtual or nonvirtual dispatch
			// by runtime type.
			[Register ("setTileWidth", "(I)V", "GetSetTileWidth_IHandler")]
			set {
				if (id_setTileWidth_I == IntPtr.Zero)
					id_setTileWidth_I = JNIEnv.GetMethodID (class_ref, "setTileWidth", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setTileWidth_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTileWidth", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Title animation orientation is carried as a raw int in both directions, and nothing here
		/// checks which values are allowed.
		/// </summary>
		public virtual unsafe int TitleAnimationOrientation {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getTitleAnimationOrientation' and count(parameter)=0]"
			[Register ("getTitleAnimationOrientation", "()I", "GetGetTitleAnimationOrientationHandler")]
			get {
				// Lazily caches the getTitleAnimationOrientation method ID.
				if (id_getTitleAnimationOrientation == IntPtr.Zero)
					id_getTitleAnimationOrientation = JNIEnv.GetMethodID (class_ref, "getTitleAnimationOrientation", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getTitleAnimationOrientation);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTitleAnimationOrientation", "()I"));
			}
			// The setter sends the int unchanged to setTitleAnimationOrientation.
			[Register ("setTitleAnimationOrientation", "(I)V", "GetSetTitleAnimationOrientation_IHandler")]
			set {
				if (id_setTitleAnimationOrientation_I == IntPtr.Zero)
					id_setTitleAnimationOrientation_I = JNIEnv.GetMethodID (class_ref, "setTitleAnimationOrientation", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setTitleAnimationOrientation_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTitleAnimationOrientation", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Top bar visibility, mapped to JNI boolean calls (Z in the signatures).
		/// </summary>
		public virtual unsafe bool TopbarVisible {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getTopbarVisible' and count(parameter)=0]"
			[Register ("getTopbarVisible", "()Z", "GetGetTopbarVisibleHandler")]
			get {
				// Lazily caches the getTopbarVisible method ID. The boolean call variant matches
				// its return type.
				if (id_getTopbarVisible == IntPtr.Zero)
					id_getTopbarVisible = JNIEnv.GetMethodID (class_ref, "getTopbarVisible", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_getTopbarVisible);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTopbarVisible", "()Z"));
			}
			// The setter wraps the bool in a JValue for setTopbarVisible.
			[Register ("setTopbarVisible", "(Z)V", "GetSetTopbarVisible_ZHandler")]
			set {
				if (id_setTopbarVisible_Z == IntPtr.Zero)
					id_setTopbarVisible_Z = JNIEnv.GetMethodID (class_ref, "setTopbarVisible", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setTopbarVisible_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTopbarVisible", "(Z)V"), __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='addDecorator' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.DayViewDecorator']]"
		[Register ("addDecorator", "(Lcom/dorberel/materialcalendarview/DayViewDecorator;)V", "GetAddDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_Handler")]
		public virtual unsafe void AddDecorator (global::MaterialCalendarLibrary.IDayViewDecorator p0)
		{
			// The addDecorator method ID is cached on first use.
			if (id_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ == IntPtr.Zero)
				id_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ = JNIEnv.GetMethodID (class_ref, "addDecorator", "(Lcom/dorberel/materialcalendarview/DayViewDecorator;)V");
			JValue* __args = stackalloc JValue [1];
			// The decorator is passed by its Java handle inside the JValue, so Java receives the
			// same underlying object rather than a copy.
			__args [0] = new JValue (p0);
			// Chooses virtual dispatch for the exact type and nonvirtual dispatch for subclasses,
			// so a managed override calling the base does not loop.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addDecorator", "(Lcom/dorberel/materialcalendarview/DayViewDecorator;)V"), __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='addDecorators' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.DayViewDecorator[]']]"
		[Register ("addDecorators", "([Lcom/dorberel/materialcalendarview/DayViewDecorator;)V", "GetAddDecorators_arrayLcom_dorberel_materialcalendarview_DayViewDecorator_Handler")]
		public virtual unsafe void AddDecorators (params global::MaterialCalendarLibrary.IDayViewDecorator[] p0)
		{
			// Method ID for the array overload, cached on first call. The params modifier lets
			// callers write AddDecorators(a, b), which arrives here as a two-element array.
			if (id_addDecorators_arrayLcom_dorberel_materialcalendarview_DayViewDecorator_ == IntPtr.Zero)
				id_addDecorators_arrayLcom_dorberel_materialcalendarview_DayViewDecorator_ = JNIEnv.GetMethodID (class_ref, "addDecorators", "([Lcom/dorberel/materialcalendarview/DayViewDecorator;)V");
			// NewArray creates a Java array holding the decorators' handles. For the two-element
			// call above, that is a Java array of length 2, referenced locally.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			// The try/finally ensures the copy-back and local reference release run even if the
			// Java call throws.
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_addDecorators_arrayLcom_dorberel_materialcalendarview_DayViewDecorator_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addDecorators", "([Lcom/dorberel/materialcalendarview/DayViewDecorator;)V"), __args);
			} finally {
				// With a null argument there is no managed array to update, so both the copy-back
				// and the reference release are skipped.
				if (p0 != null) {
					// Copies the Java array back into p0, so any element the Java method replaced
					// shows up in the caller's managed array.
					JNIEnv.CopyArray (native_p0, p0);
					// Releases the local reference created by NewArray. Repeated calls without
					// this would keep filling the JNI local reference table.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='addDecorators' and count(parameter)=1 and parameter[1][@type='java.util.Collection&lt;com.dorberel.materialcalendarview.DayViewDecorator&gt;']]"
		[Register ("addDecorators", "(Ljava/util/Collection;)V", "GetAddDecorators_Ljava_util_Collection_Handler")]
		public virtual unsafe void AddDecorators (global::System.Collections.Generic.ICollection<global::MaterialCalendarLibrary.IDayViewDecorator> p0)
		{
			// The Collection overload's method ID is cached separately from the array overload's,
			// because the two have different JNI signatures.
			if (id_addDecorators_Ljava_util_Collection_ == IntPtr.Zero)
				id_addDecorators_Ljava_util_Collection_ = JNIEnv.GetMethodID (class_ref, "addDecorators", "(Ljava/util/Collection;)V");
			// ToLocalJniHandle produces a local Java reference for the managed collection, which
			// is then passed as the single argument.
			IntPtr native_p0 = global::Android.Runtime.JavaCollection<global::MaterialCalendarLibrary.IDayViewDecorator>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_addDecorators_Ljava_util_Collection_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addDecorators", "(Ljava/util/Collection;)V"), __args);
			} finally {
				// The local reference is always released in finally. Unlike the array overload, no
				// contents are copied back into the managed collection.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='allowClickDaysOutsideCurrentMonth' and count(parameter)=0]"
		[Register ("allowClickDaysOutsideCurrentMonth", "()Z", "GetAllowClickDaysOutsideCurrentMonthHandler")]
		public virtual unsafe bool AllowClickDaysOutsideCurrentMonth ()
		{
			// Lazily caches the allowClickDaysOutsideCurrentMonth method ID.
			if (id_allowClickDaysOutsideCurrentMonth == IntPtr.Zero)
				id_allowClickDaysOutsideCurrentMonth = JNIEnv.GetMethodID (class_ref, "allowClickDaysOutsideCurrentMonth", "()Z");
			// Boolean result through a virtual call, or a nonvirtual call on ThresholdClass for
			// managed subclasses.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_allowClickDaysOutsideCurrentMonth);
			else
				return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "allowClickDaysOutsideCurrentMonth", "()Z"));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='canGoBack' and count(parameter)=0]"
		[Register ("canGoBack", "()Z", "GetCanGoBackHandler")]
		public virtual unsafe bool CanGoBack ()
		{
			// Lazily caches the canGoBack method ID.
			if (id_canGoBack == IntPtr.Zero)
				id_canGoBack = JNIEnv.GetMethodID (class_ref, "canGoBack", "()Z");
			// Same dispatch rule as the other members. The result comes back as a bool.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_canGoBack);
			else
				return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "canGoBack", "()Z"));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='canGoForward' and count(parameter)=0]"
		[Register ("canGoForward", "()Z", "GetCanGoForwardHandler")]
		public virtual unsafe bool CanGoForward ()
		{
			// Lazily caches the canGoForward method ID.
			if (id_canGoForward == IntPtr.Zero)
				id_canGoForward = JNIEnv.GetMethodID (class_ref, "canGoForward", "()Z");
			// Virtual or nonvirtual call chosen by comparing the runtime type with ThresholdType.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_canGoForward);
			else
				return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "canGoForward", "()Z"));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='clearSelection' and count(parameter)=0]"
		[Register ("clearSelection", "()V", "GetClearSelectionHandler")]
		public virtual unsafe void ClearSelection ()
		{
			// Lazily caches the clearSelection method ID. No arguments are needed, so no JValue
			// buffer is allocated.
			if (id_clearSelection == IntPtr.Zero)
				id_clearSelection = JNIEnv.GetMethodID (class_ref, "clearSelection", "()V");
			// Void call with no argument array; the nonvirtual branch serves managed subclasses.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_clearSelection);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearSelection", "()V"));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='dispatchOnDateSelected' and count(parameter)=2 and parameter[1][@type='com.dorberel.materialcalendarview.CalendarDay'] and parameter[2][@type='boolean']]"
		[Register ("dispatchOnDateSelected", "(Lcom/dorberel/materialcalendarview/CalendarDay;Z)V", "GetDispatchOnDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_ZHandler")]
		protected virtual unsafe void DispatchOnDateSelected (global::MaterialCalendarLibrary.CalendarDay p0, bool p1)
		{
			// Protected hook for reporting a date selection to Java. Its method ID is cached on
			// first use.
			if (id_dispatchOnDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z == IntPtr.Zero)
				id_dispatchOnDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z = JNIEnv.GetMethodID (class_ref, "dispatchOnDateSelected", "(Lcom/dorberel/materialcalendarview/CalendarDay;Z)V");
			// Two JValue slots, filled in the order the Java signature declares: the CalendarDay,
			// then the boolean. Swapping them would pass the wrong types to Java.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Same virtual versus nonvirtual choice as every other member, so a managed override
			// that calls the base reaches the Java implementation.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_dispatchOnDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "dispatchOnDateSelected", "(Lcom/dorberel/materialcalendarview/CalendarDay;Z)V"), __args);
		}

	}
}
