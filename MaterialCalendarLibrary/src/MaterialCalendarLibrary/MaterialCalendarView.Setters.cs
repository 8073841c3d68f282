/*
 * Exposes a Java calendar view's setters and two static flag queries to .NET, and lets Java code
 * reach managed overrides of those setters. Each setter comes as a trio: a static handler getter
 * that hands the Android runtime a cached delegate, an n_ callback that Java invokes on a managed
 * subclass, and a public virtual method that forwards the call to Java through JNI. Calls from
 * .NET go from the public method into JNI. Calls from Java on a managed subclass enter through the
 * n_ callback and then dispatch virtually into the public method, which the subclass may override.
 * Method IDs and delegates are cached lazily in static fields that all instances share, and the
 * string-array overloads convert to Java character sequences before delegating.
 */
using System;
using Android.Runtime;

namespace MaterialCalendarLibrary;

public partial class MaterialCalendarView : global::Android.Views.ViewGroup
{
    /// <summary>
    /// This getter is named as the connector in the Register attribute on
    /// SetOnRangeSelectedListener. The Android runtime calls it when it registers native methods
    /// for a managed subclass, and the delegate it returns is what Java invokes in place of the
    /// Java setter.
    /// </summary>
    private static global::System.Delegate GetSetOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_Handler()
    {
        // The delegate is built once and kept in a static field, so later registrations reuse it
        // and it stays reachable while Java may call it. JNINativeWrapper.CreateDelegate wraps the
        // callback so that managed exceptions are marshaled instead of unwinding through native
        // frames.
        if (cb_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_ == null)
            cb_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_ = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>)n_SetOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_);
        return cb_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_;
    }

    /// <summary>
    /// This is the entry point from Java: jnienv is the JNI environment, native__this is the Java
    /// receiver, and native_p0 is the raw reference to the listener argument.
    /// </summary>
    private static void n_SetOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_(global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
    {
        // DoNotTransfer leaves ownership of the incoming JNI reference with the JNI caller, so
        // GetObject only finds or creates the managed peer and does not release the handle.
        MaterialCalendarView __this = global::Java.Lang.Object.GetObject<MaterialCalendarView>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        // The Java listener object is resolved to the managed listener interface so the managed
        // setter can receive it with the same type it declares.
        global::MaterialCalendarLibrary.IOnRangeSelectedListener? p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.IOnRangeSelectedListener>(native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        // This is a virtual call, so a managed override of SetOnRangeSelectedListener in the
        // subclass runs here rather than the Java implementation.
        __this.SetOnRangeSelectedListener(p0);
    }

#pragma warning disable 0169
    /// <summary>
    /// Register ties this method to the Java name, to the JNI signature (one listener object, void
    /// return) and to the connector getter above. All three strings must match the Java side
    /// exactly, or the method lookups fail at run time.
    /// </summary>
    [global::Android.Runtime.Register("setOnRangeSelectedListener", "(Lcom/dorberel/materialcalendarview/OnRangeSelectedListener;)V", "GetSetOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_Handler")]
    public unsafe virtual void SetOnRangeSelectedListener(global::MaterialCalendarLibrary.IOnRangeSelectedListener? p0)
    {
        // The Java method ID is resolved against class_ref on first use and cached in a static
        // field, where IntPtr.Zero means not yet resolved.
        if (id_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_ == IntPtr.Zero)
            id_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_ = JNIEnv.GetMethodID(class_ref, "setOnRangeSelectedListener", "(Lcom/dorberel/materialcalendarview/OnRangeSelectedListener;)V");
        // This is a one-slot argument buffer on the stack. It lives only for the duration of this
        // call, which is enough because JNI reads the arguments synchronously.
        JValue* __args = stackalloc JValue[1];
        __args[0] = new JValue(p0);
        // When the runtime type is exactly the bound type, a normal virtual Java call is made.
        // Otherwise this is a managed subclass whose Java peer routes setOnRangeSelectedListener
        // back into the n_ callback, so the call goes nonvirtually to ThresholdClass's
        // implementation, since a virtual call would re-enter the managed override and recurse. In
        // that branch the method ID is looked up on each call instead of being cached.
        if (((object)this).GetType() == ThresholdType)
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_, __args);
        else
            JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setOnRangeSelectedListener", "(Lcom/dorberel/materialcalendarview/OnRangeSelectedListener;)V"), __args);
    }
#pragma warning restore 0169

    /// <summary>
    /// This follows the same handler pattern for the Calendar overload of setSelectedDate. The two
    /// setSelectedDate overloads keep separate delegates and method IDs because their JNI
    /// signatures differ.
    /// </summary>
    private static global::System.Delegate GetSetSelectedDate_Ljava_util_Calendar_Handler()
    {
        if (cb_setSelectedDate_Ljava_util_Calendar_ == null)
            cb_setSelectedDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>)n_SetSelectedDate_Ljava_util_Calendar_);
        return cb_setSelectedDate_Ljava_util_Calendar_;
    }

    private static void n_SetSelectedDate_Ljava_util_Calendar_(global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
    {
        MaterialCalendarView __this = global::Java.Lang.Object.GetObject<MaterialCalendarView>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        // The Java Calendar argument is wrapped as a borrowed reference, without taking ownership
        // of it.
        global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar>(native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        __this.SetSelectedDate(p0);
    }

#pragma warning disable 0169
    /// <summary>
    /// The signature (Ljava/util/Calendar;)V is what separates this overload from the Date one when
    /// Java resolves setSelectedDate.
    /// </summary>
    [global::Android.Runtime.Register("setSelectedDate", "(Ljava/util/Calendar;)V", "GetSetSelectedDate_Ljava_util_Calendar_Handler")]
    public unsafe virtual void SetSelectedDate(global::Java.Util.Calendar p0)
    {
        // The method ID is resolved on first use only and is kept apart from the Date overload's
        // cached ID.
        if (id_setSelectedDate_Ljava_util_Calendar_ == IntPtr.Zero)
            id_setSelectedDate_Ljava_util_Calendar_ = JNIEnv.GetMethodID(class_ref, "setSelectedDate", "(Ljava/util/Calendar;)V");
        JValue* __args = stackalloc JValue[1];
        __args[0] = new JValue(p0);
        // This uses the same dispatch choice as the listener setter: a virtual call for the exact
        // bound type, and a nonvirtual call to ThresholdClass for managed subclasses so that
        // overrides are not re-entered.
        if (((object)this).GetType() == ThresholdType)
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setSelectedDate_Ljava_util_Calendar_, __args);
        else
            JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setSelectedDate", "(Ljava/util/Calendar;)V"), __args);
    }
#pragma warning restore 0169

    /// <summary>
    /// This is the handler for the Date overload, and it keeps its own cached delegate because the
    /// Java signature differs from the Calendar overload's.
    /// </summary>
    private static global::System.Delegate GetSetSelectedDate_Ljava_util_Date_Handler()
    {
        if (cb_setSelectedDate_Ljava_util_Date_ == null)
            cb_setSelectedDate_Ljava_util_Date_ = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>)n_SetSelectedDate_Ljava_util_Date_);
        return cb_setSelectedDate_Ljava_util_Date_;
    }

    private static void n_SetSelectedDate_Ljava_util_Date_(global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
    {
        MaterialCalendarView __this = global::Java.Lang.Object.GetObject<MaterialCalendarView>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        // The Java Date is resolved to its managed peer before the overload that takes a Date is
        // called.
        global::Java.Util.Date? p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Date>(native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        __this.SetSelectedDate(p0);
    }

#pragma warning disable 0169
    /// <summary>
    /// The signature (Ljava/util/Date;)V selects the Java overload that takes a Date.
    /// </summary>
    [global::Android.Runtime.Register("setSelectedDate", "(Ljava/util/Date;)V", "GetSetSelectedDate_Ljava_util_Date_Handler")]
    public unsafe virtual void SetSelectedDate(global::Java.Util.Date? p0)
    {
        if (id_setSelectedDate_Ljava_util_Date_ == IntPtr.Zero)
            id_setSelectedDate_Ljava_util_Date_ = JNIEnv.GetMethodID(class_ref, "setSelectedDate", "(Ljava/util/Date;)V");
        JValue* __args = stackalloc JValue[1];
        // JValue carries the Java handle of the Date peer into the argument buffer.
        __args[0] = new JValue(p0);
        if (((object)this).GetType() == ThresholdType)
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setSelectedDate_Ljava_util_Date_, __args);
        else
            JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setSelectedDate", "(Ljava/util/Date;)V"), __args);
    }
#pragma warning restore 0169

    /// <summary>
    /// For int setters the delegate takes an int in place of the third IntPtr, because JNI passes
    /// Java int values directly rather than as object references.
    /// </summary>
    private static global::System.Delegate GetSetTileHeightDp_IHandler()
    {
        if (cb_setTileHeightDp_I == null)
            cb_setTileHeightDp_I = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, int>)n_SetTileHeightDp_I);
        return cb_setTileHeightDp_I;
    }

    private static void n_SetTileHeightDp_I(global::System.IntPtr jnienv, global::System.IntPtr native__this, int p0)
    {
        // A primitive argument needs no peer lookup, so resolving the receiver and calling the
        // setter fit in one expression.
        global::Java.Lang.Object.GetObject<MaterialCalendarView>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.SetTileHeightDp(p0);
    }

#pragma warning disable 0169
    /// <summary>
    /// The signature (I)V means one Java int argument and no return value.
    /// </summary>
    [global::Android.Runtime.Register("setTileHeightDp", "(I)V", "GetSetTileHeightDp_IHandler")]
    public unsafe virtual void SetTileHeightDp(int p0)
    {
        if (id_setTileHeightDp_I == IntPtr.Zero)
            id_setTileHeightDp_I = JNIEnv.GetMethodID(class_ref, "setTileHeightDp", "(I)V");
        JValue* __args = stackalloc JValue[1];
        // The int is copied into the JValue by value, so no JNI reference is created and nothing
        // needs releasing afterwards.
        __args[0] = new JValue(p0);
        if (((object)this).GetType() == ThresholdType)
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setTileHeightDp_I, __args);
        else
            JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTileHeightDp", "(I)V"), __args);
    }
#pragma warning restore 0169

    /// <summary>
    /// The tile-size setter follows the same int handler pattern, with its own cached delegate.
    /// </summary>
    private static global::System.Delegate GetSetTileSizeDp_IHandler()
    {
        if (cb_setTileSizeDp_I == null)
            cb_setTileSizeDp_I = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, int>)n_SetTileSizeDp_I);
        return cb_setTileSizeDp_I;
    }

    private static void n_SetTileSizeDp_I(global::System.IntPtr jnienv, global::System.IntPtr native__this, int p0)
    {
        global::Java.Lang.Object.GetObject<MaterialCalendarView>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.SetTileSizeDp(p0);
    }

#pragma warning disable 0169
    /// <summary>
    /// Register binds this method to Java setTileSizeDp with one int argument.
    /// </summary>
    [global::Android.Runtime.Register("setTileSizeDp", "(I)V", "GetSetTileSizeDp_IHandler")]
    public unsafe virtual void SetTileSizeDp(int p0)
    {
        if (id_setTileSizeDp_I == IntPtr.Zero)
            id_setTileSizeDp_I = JNIEnv.GetMethodID(class_ref, "setTileSizeDp", "(I)V");
        JValue* __args = stackalloc JValue[1];
        __args[0] = new JValue(p0);
        // The dispatch choice matches the other setters, and only the virtual branch uses the
        // cached method ID.
        if (((object)this).GetType() == ThresholdType)
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setTileSizeDp_I, __args);
        else
            JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTileSizeDp", "(I)V"), __args);
    }
#pragma warning restore 0169

    /// <summary>
    /// This is the handler getter for setTileWidthDp; its delegate is created once and then reused.
    /// </summary>
    private static global::System.Delegate GetSetTileWidthDp_IHandler()
    {
        if (cb_setTileWidthDp_I == null)
            cb_setTileWidthDp_I = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, int>)n_SetTileWidthDp_I);
        return cb_setTileWidthDp_I;
    }

    private static void n_SetTileWidthDp_I(global::System.IntPtr jnienv, global::System.IntPtr native__this, int p0)
    {
        global::Java.Lang.Object.GetObject<MaterialCalendarView>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.SetTileWidthDp(p0);
    }

#pragma warning disable 0169
    /// <summary>
    /// Register binds this method to Java setTileWidthDp with the signature (I)V.
    /// </summary>
    [global::Android.Runtime.Register("setTileWidthDp", "(I)V", "GetSetTileWidthDp_IHandler")]
    public unsafe virtual void SetTileWidthDp(int p0)
    {
        if (id_setTileWidthDp_I == IntPtr.Zero)
            id_setTileWidthDp_I = JNIEnv.GetMethodID(class_ref, "setTileWidthDp", "(I)V");
        JValue* __args = stackalloc JValue[1];
        __args[0] = new JValue(p0);
        // Managed subclasses take the nonvirtual branch so that Java's implementation runs instead
        // of looping back into an override.
        if (((object)this).GetType() == ThresholdType)
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setTileWidthDp_I, __args);
        else
            JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTileWidthDp", "(I)V"), __args);
    }
#pragma warning restore 0169

    /// <summary>
    /// This is the handler for the title formatter setter, whose argument crosses as an object
    /// reference and is typed as IntPtr.
    /// </summary>
    private static global::System.Delegate GetSetTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_Handler()
    {
        if (cb_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_ == null)
            cb_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_ = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>)n_SetTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_);
        return cb_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_;
    }

    private static void n_SetTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_(global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
    {
        MaterialCalendarView __this = global::Java.Lang.Object.GetObject<MaterialCalendarView>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        // The Java formatter object is resolved to the managed formatter interface before it is
        // passed on.
        global::Com.Dorberel.Materialcalendarview.Format.ITitleFormatter? p0 = global::Java.Lang.Object.GetObject<global::Com.Dorberel.Materialcalendarview.Format.ITitleFormatter>(native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        __this.SetTitleFormatter(p0);
    }

#pragma warning disable 0169
    /// <summary>
    /// The JNI signature names the Java formatter type, and it must match the Java method for the
    /// lookup to succeed.
    /// </summary>
    [global::Android.Runtime.Register("setTitleFormatter", "(Lcom/dorberel/materialcalendarview/format/TitleFormatter;)V", "GetSetTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_Handler")]
    public unsafe virtual void SetTitleFormatter(global::Com.Dorberel.Materialcalendarview.Format.ITitleFormatter p0)
    {
        if (id_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_ == IntPtr.Zero)
            id_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_ = JNIEnv.GetMethodID(class_ref, "setTitleFormatter", "(Lcom/dorberel/materialcalendarview/format/TitleFormatter;)V");
        JValue* __args = stackalloc JValue[1];
        __args[0] = new JValue(p0);
        // The formatter peer's Java handle is what Java receives through the argument buffer.
        if (((object)this).GetType() == ThresholdType)
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_, __args);
        else
            JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTitleFormatter", "(Lcom/dorberel/materialcalendarview/format/TitleFormatter;)V"), __args);
    }
#pragma warning restore 0169

    /// <summary>
    /// This is the handler for the int overload of setTitleMonths; the array overload uses a
    /// separate delegate.
    /// </summary>
    private static global::System.Delegate GetSetTitleMonths_IHandler()
    {
        if (cb_setTitleMonths_I == null)
            cb_setTitleMonths_I = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, int>)n_SetTitleMonths_I);
        return cb_setTitleMonths_I;
    }

    private static void n_SetTitleMonths_I(global::System.IntPtr jnienv, global::System.IntPtr native__this, int p0)
    {
        global::Java.Lang.Object.GetObject<MaterialCalendarView>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.SetTitleMonths(p0);
    }

#pragma warning disable 0169
    /// <summary>
    /// The signature (I)V distinguishes this setTitleMonths overload from the CharSequence array
    /// overload.
    /// </summary>
    [global::Android.Runtime.Register("setTitleMonths", "(I)V", "GetSetTitleMonths_IHandler")]
    public unsafe virtual void SetTitleMonths(int p0)
    {
        if (id_setTitleMonths_I == IntPtr.Zero)
            id_setTitleMonths_I = JNIEnv.GetMethodID(class_ref, "setTitleMonths", "(I)V");
        JValue* __args = stackalloc JValue[1];
        __args[0] = new JValue(p0);
        // This uses the same virtual or nonvirtual choice as the other setters.
        if (((object)this).GetType() == ThresholdType)
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setTitleMonths_I, __args);
        else
            JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTitleMonths", "(I)V"), __args);
    }
#pragma warning restore 0169

    /// <summary>
    /// This is the handler for the CharSequence array overload of setTitleMonths, where the array
    /// arrives as one IntPtr.
    /// </summary>
    private static global::System.Delegate GetSetTitleMonths_arrayLjava_lang_CharSequence_Handler()
    {
        if (cb_setTitleMonths_arrayLjava_lang_CharSequence_ == null)
            cb_setTitleMonths_arrayLjava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>)n_SetTitleMonths_arrayLjava_lang_CharSequence_);
        return cb_setTitleMonths_arrayLjava_lang_CharSequence_;
    }

    private static void n_SetTitleMonths_arrayLjava_lang_CharSequence_(global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
    {
        MaterialCalendarView __this = global::Java.Lang.Object.GetObject<MaterialCalendarView>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        // GetArray builds a managed array whose elements are managed wrappers for the entries of
        // the Java array.
        global::Java.Lang.ICharSequence[]? p0 = (global::Java.Lang.ICharSequence[]?)global::Android.Runtime.JNIEnv.GetArray(native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof(global::Java.Lang.ICharSequence));
        // The call is virtual, so a managed override of the array overload receives the converted
        // array.
        __this.SetTitleMonths(p0);
        // After the setter returns, element changes made to the managed array are written back
        // into the Java array so that the Java caller sees them. When p0 is null there is nothing
        // to copy.
        if (p0 != null)
            global::Android.Runtime.JNIEnv.CopyArray(p0, native_p0);
    }

#pragma warning disable 0169
    /// <summary>
    /// The signature ([Ljava/lang/CharSequence;)V means a Java array of CharSequence and no return
    /// value.
    /// </summary>
    [global::Android.Runtime.Register("setTitleMonths", "([Ljava/lang/CharSequence;)V", "GetSetTitleMonths_arrayLjava_lang_CharSequence_Handler")]
    public unsafe virtual void SetTitleMonths(global::Java.Lang.ICharSequence[]? p0)
    {
        if (id_setTitleMonths_arrayLjava_lang_CharSequence_ == IntPtr.Zero)
            id_setTitleMonths_arrayLjava_lang_CharSequence_ = JNIEnv.GetMethodID(class_ref, "setTitleMonths", "([Ljava/lang/CharSequence;)V");
        // NewArray creates a Java array holding the elements of p0 and returns a local reference
        // to it, so Java works on its own array rather than on the managed one.
        IntPtr native_p0 = JNIEnv.NewArray(p0);
        // The try/finally makes the copy-back and the release of the local reference run even when
        // the Java call throws.
        try
        {
            JValue* __args = stackalloc JValue[1];
            // Here the JValue carries the handle of the new Java array, not p0 itself.
            __args[0] = new JValue(native_p0);
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setTitleMonths_arrayLjava_lang_CharSequence_, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTitleMonths", "([Ljava/lang/CharSequence;)V"), __args);
        }
        finally
        {
            if (p0 != null)
            {
                // Elements are copied from the Java array back into p0, so any changes the Java
                // setter made to the array show up in the caller's managed array.
                JNIEnv.CopyArray(native_p0, p0);
                // Local references use up a limited per-frame table, so the array reference is
                // freed here rather than when the native frame returns.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }
    }

#pragma warning restore 0169
    /// <summary>
    /// This convenience overload takes .NET strings. It is neither virtual nor registered, so it
    /// exists only on the managed side and always goes through the virtual array overload, which
    /// means an override of that overload also covers calls made here.
    /// </summary>
    public void SetTitleMonths(string[]? p0)
    {
        // Each string becomes a Java CharSequence wrapper, and the resulting array is what crosses
        // into Java.
        global::Java.Lang.ICharSequence[] jlo_p0 = global::Android.Runtime.CharSequence.ArrayFromStringArray(p0);
        SetTitleMonths(jlo_p0);
        if (jlo_p0 != null)
        {
            // Each wrapper is disposed after the call so that its Java reference is released now
            // instead of at garbage collection. The null-conditional call skips null elements.
            for (int z = 0; z < jlo_p0.Length; z++)
                jlo_p0[z]?.Dispose();
        }
    }

    /// <summary>
    /// This is the handler for the weekday formatter setter; its delegate is cached like the title
    /// formatter's.
    /// </summary>
    private static global::System.Delegate GetSetWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_Handler()
    {
        if (cb_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_ == null)
            cb_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_ = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>)n_SetWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_);
        return cb_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_;
    }

    private static void n_SetWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_(global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
    {
        MaterialCalendarView __this = global::Java.Lang.Object.GetObject<MaterialCalendarView>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        // The Java argument is resolved to the managed weekday formatter interface before it is
        // handed to the setter.
        global::Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatter? p0 = global::Java.Lang.Object.GetObject<global::Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatter>(native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        __this.SetWeekDayFormatter(p0);
    }

#pragma warning disable 0169
    /// <summary>
    /// The JNI signature names the Java weekday formatter type, and it must match the Java method
    /// for the lookup to succeed.
    /// </summary>
    [global::Android.Runtime.Register("setWeekDayFormatter", "(Lcom/dorberel/materialcalendarview/format/WeekDayFormatter;)V", "GetSetWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_Handler")]
    public unsafe virtual void SetWeekDayFormatter(global::Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatter p0)
    {
        if (id_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_ == IntPtr.Zero)
            id_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_ = JNIEnv.GetMethodID(class_ref, "setWeekDayFormatter", "(Lcom/dorberel/materialcalendarview/format/WeekDayFormatter;)V");
        JValue* __args = stackalloc JValue[1];
        __args[0] = new JValue(p0);
        // This uses the same dispatch choice: a virtual call for the exact bound type, and a
        // nonvirtual call for managed subclasses.
        if (((object)this).GetType() == ThresholdType)
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_, __args);
        else
            JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setWeekDayFormatter", "(Lcom/dorberel/materialcalendarview/format/WeekDayFormatter;)V"), __args);
    }
#pragma warning restore 0169

    /// <summary>
    /// This is the handler for the int overload of setWeekDayLabels, which is kept apart from the
    /// array overload's delegate.
    /// </summary>
    private static global::System.Delegate GetSetWeekDayLabels_IHandler()
    {
        if (cb_setWeekDayLabels_I == null)
            cb_setWeekDayLabels_I = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, int>)n_SetWeekDayLabels_I);
        return cb_setWeekDayLabels_I;
    }

    private static void n_SetWeekDayLabels_I(global::System.IntPtr jnienv, global::System.IntPtr native__this, int p0)
    {
        global::Java.Lang.Object.GetObject<MaterialCalendarView>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.SetWeekDayLabels(p0);
    }

#pragma warning disable 0169
    /// <summary>
    /// The signature (I)V selects the int overload of Java setWeekDayLabels.
    /// </summary>
    [global::Android.Runtime.Register("setWeekDayLabels", "(I)V", "GetSetWeekDayLabels_IHandler")]
    public unsafe virtual void SetWeekDayLabels(int p0)
    {
        if (id_setWeekDayLabels_I == IntPtr.Zero)
            id_setWeekDayLabels_I = JNIEnv.GetMethodID(class_ref, "setWeekDayLabels", "(I)V");
        JValue* __args = stackalloc JValue[1];
        __args[0] = new JValue(p0);
        if (((object)this).GetType() == ThresholdType)
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setWeekDayLabels_I, __args);
        else
            JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setWeekDayLabels", "(I)V"), __args);
    }
#pragma warning restore 0169

    /// <summary>
    /// This is the handler for the CharSequence array overload of setWeekDayLabels.
    /// </summary>
    private static global::System.Delegate GetSetWeekDayLabels_arrayLjava_lang_CharSequence_Handler()
    {
        if (cb_setWeekDayLabels_arrayLjava_lang_CharSequence_ == null)
            cb_setWeekDayLabels_arrayLjava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>)n_SetWeekDayLabels_arrayLjava_lang_CharSequence_);
        return cb_setWeekDayLabels_arrayLjava_lang_CharSequence_;
    }

    private static void n_SetWeekDayLabels_arrayLjava_lang_CharSequence_(global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
    {
        MaterialCalendarView __this = global::Java.Lang.Object.GetObject<MaterialCalendarView>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
        // The Java array is converted into a new managed array of CharSequence wrappers before the
        // managed setter runs.
        global::Java.Lang.ICharSequence[]? p0 = (global::Java.Lang.ICharSequence[]?)global::Android.Runtime.JNIEnv.GetArray(native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof(global::Java.Lang.ICharSequence));
        __this.SetWeekDayLabels(p0);
        // Element changes made by a managed override are copied back to the Java array, and a null
        // array is skipped.
        if (p0 != null)
            global::Android.Runtime.JNIEnv.CopyArray(p0, native_p0);
    }

#pragma warning disable 0169
    /// <summary>
    /// The signature ([Ljava/lang/CharSequence;)V selects the array overload of setWeekDayLabels.
    /// </summary>
    [global::Android.Runtime.Register("setWeekDayLabels", "([Ljava/lang/CharSequence;)V", "GetSetWeekDayLabels_arrayLjava_lang_CharSequence_Handler")]
    public unsafe virtual void SetWeekDayLabels(global::Java.Lang.ICharSequence[]? p0)
    {
        if (id_setWeekDayLabels_arrayLjava_lang_CharSequence_ == IntPtr.Zero)
            id_setWeekDayLabels_arrayLjava_lang_CharSequence_ = JNIEnv.GetMethodID(class_ref, "setWeekDayLabels", "([Ljava/lang/CharSequence;)V");
        // A fresh Java array is built from p0, and its local reference is handled in the finally
        // block below.
        IntPtr native_p0 = JNIEnv.NewArray(p0);
        try
        {
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(native_p0);
            if (((object)this).GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setWeekDayLabels_arrayLjava_lang_CharSequence_, __args);
            else
                JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setWeekDayLabels", "([Ljava/lang/CharSequence;)V"), __args);
        }
        finally
        {
            if (p0 != null)
            {
                // Java-side element changes are copied back into p0 before the local reference is
                // released.
                JNIEnv.CopyArray(native_p0, p0);
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }
    }

#pragma warning restore 0169
    /// <summary>
    /// This strings overload is managed-only and routes through the virtual array overload, then
    /// disposes the temporary wrappers.
    /// </summary>
    public void SetWeekDayLabels(string[]? p0)
    {
        global::Java.Lang.ICharSequence[] jlo_p0 = global::Android.Runtime.CharSequence.ArrayFromStringArray(p0);
        SetWeekDayLabels(jlo_p0);
        if (jlo_p0 != null)
        {
            // Disposing each wrapper releases its Java peer right away, and null entries are
            // skipped.
            for (int z = 0; z < jlo_p0.Length; z++)
                jlo_p0[z]?.Dispose();
        }
    }

    /// <summary>
    /// This is the handler for setWeekDayTextAppearance, which takes an int the same way as the
    /// other int setters.
    /// </summary>
    private static global::System.Delegate GetSetWeekDayTextAppearance_IHandler()
    {
        if (cb_setWeekDayTextAppearance_I == null)
            cb_setWeekDayTextAppearance_I = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, int>)n_SetWeekDayTextAppearance_I);
        return cb_setWeekDayTextAppearance_I;
    }

    private static void n_SetWeekDayTextAppearance_I(global::System.IntPtr jnienv, global::System.IntPtr native__this, int p0)
    {
        global::Java.Lang.Object.GetObject<MaterialCalendarView>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.SetWeekDayTextAppearance(p0);
    }

#pragma warning disable 0169
    /// <summary>
    /// Register binds this method to Java setWeekDayTextAppearance with one int argument and no
    /// return value.
    /// </summary>
    [global::Android.Runtime.Register("setWeekDayTextAppearance", "(I)V", "GetSetWeekDayTextAppearance_IHandler")]
    public unsafe virtual void SetWeekDayTextAppearance(int p0)
    {
        if (id_setWeekDayTextAppearance_I == IntPtr.Zero)
            id_setWeekDayTextAppearance_I = JNIEnv.GetMethodID(class_ref, "setWeekDayTextAppearance", "(I)V");
        JValue* __args = stackalloc JValue[1];
        __args[0] = new JValue(p0);
        // Only the virtual branch uses the cached method ID, while the nonvirtual branch resolves
        // its ID against ThresholdClass on each call.
        if (((object)this).GetType() == ThresholdType)
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setWeekDayTextAppearance_I, __args);
        else
            JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setWeekDayTextAppearance", "(I)V"), __args);
    }
#pragma warning restore 0169

    /// <summary>
    /// Static methods register with an empty connector because they cannot be overridden, so no
    /// handler or n_ callback exists for them. IntDefAttribute lists the flag constants p0 may
    /// take, and Flag = true marks them as bits that can be combined, for example ShowOtherMonths |
    /// ShowOutOfRange.
    /// </summary>
    [global::Android.Runtime.Register("showDecoratedDisabled", "(I)Z", "")]
    public static unsafe bool ShowDecoratedDisabled([global::Android.Runtime.IntDefAttribute(Flag = true, Type = "MaterialCalendarLibrary.MaterialCalendarView", Fields = new string[] { "ShowNone", "ShowAll", "ShowDefaults", "ShowOutOfRange", "ShowOtherMonths", "ShowDecoratedDisabled" })] int p0)
    {
        // Static methods need GetStaticMethodID, and the ID is cached in the same lazy way as the
        // instance method IDs.
        if (id_showDecoratedDisabled_I == IntPtr.Zero)
            id_showDecoratedDisabled_I = JNIEnv.GetStaticMethodID(class_ref, "showDecoratedDisabled", "(I)Z");
        JValue* __args = stackalloc JValue[1];
        __args[0] = new JValue(p0);
        // The call is made on class_ref with no receiver and no threshold check, because static
        // dispatch has no managed override to avoid. The Java boolean result is returned
        // unchanged.
        var __rsval = JNIEnv.CallStaticBooleanMethod(class_ref, id_showDecoratedDisabled_I, __args);
        return __rsval;
    }

    /// <summary>
    /// This is the second static flag query, with the same empty connector and the same IntDef
    /// constraint on p0.
    /// </summary>
    [global::Android.Runtime.Register("showOtherMonths", "(I)Z", "")]
    public static unsafe bool ShowOtherMonths([global::Android.Runtime.IntDefAttribute(Flag = true, Type = "MaterialCalendarLibrary.MaterialCalendarView", Fields = new string[] { "ShowNone", "ShowAll", "ShowDefaults", "ShowOutOfRange", "ShowOtherMonths", "ShowDecoratedDisabled" })] int p0)
    {
        // The static method ID for showOtherMonths is resolved against class_ref only once.
        if (id_showOtherMonths_I == IntPtr.Zero)
            id_showOtherMonths_I = JNIEnv.GetStaticMethodID(class_ref, "showOtherMonths", "(I)Z");
        JValue* __args = stackalloc JValue[1];
        __args[0] = new JValue(p0);
        // The Java static method runs on class_ref, and its boolean result is passed straight back
        // to the caller.
        var __rsval = JNIEnv.CallStaticBooleanMethod(class_ref, id_showOtherMonths_I, __args);
        return __rsval;
    }
}
