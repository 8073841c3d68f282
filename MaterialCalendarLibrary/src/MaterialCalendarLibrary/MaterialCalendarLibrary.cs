/*
 * Adds six setters to MaterialCalendarView.StateBuilder for the maximum and the minimum date, each
 * taking a CalendarDay, a Java Calendar or a Java Date. Each setter caches its Java method ID on
 * the first call, packs the argument into a one-slot JValue buffer, calls the Java setter on this
 * builder's handle and wraps the returned builder, so calls can be chained, for example
 * SetMinimumDate(a).SetMaximumDate(b). Each setter also has a handler getter, named in its
 * Register attribute, that lazily caches a delegate to an n_ callback. Java calls into the managed
 * method through that callback, so managed overrides are honoured.
 */
using System;
using Android.Runtime;

namespace MaterialCalendarLibrary
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']"
    public partial class MaterialCalendarView : global::Android.Views.ViewGroup
    {


        // Metadata.xml XPath class reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']"
        public partial class StateBuilder : global::Java.Lang.Object
        {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='setMaximumDate' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.CalendarDay']]"
            [Register("setMaximumDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_Handler")]
            public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetMaximumDate(global::MaterialCalendarLibrary.CalendarDay p0)
            {
                // The ID depends only on the class and the signature, so one lookup on first use
                // serves all later calls on any instance.
                if (id_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ == IntPtr.Zero)
                    id_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID(class_ref, "setMaximumDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
                // The Java setter takes one argument, so a one-slot stack buffer holds it for this
                // call only.
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[1];
                // Packs the CalendarDay wrapper as a JNI object argument for the Java call.
                __args[0] = new JValue(p0);
                global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __retval;
                // If this object is exactly StateBuilder, a virtual call reaches the Java method.
                // For a managed subclass, a virtual call would dispatch back into the subclass
                // override and loop, so the StateBuilder version is called nonvirtually. Its
                // method ID is looked up again on each such call rather than cached.
                if (((object)this).GetType() == ThresholdType)
                    __retval = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __retval = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setMaximumDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
                // The result was wrapped with TransferLocalRef, so the wrapper has taken over the
                // local reference Java returned, and further setters can be chained on it.
                return __retval;
            }

            /// <summary>
            /// The runtime asks for this delegate by the name in the Register attribute; it is
            /// created on the first request and cached, and it routes Java calls of this overload
            /// to the callback below.
            /// </summary>
            static Delegate GetSetMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_Handler()
            {
                if (cb_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ == null)
                    cb_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_);
                return cb_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
            }

            /// <summary>
            /// Entry point for Java code that calls setMaximumDate(CalendarDay) on an object with a
            /// managed peer.
            /// </summary>
            static IntPtr n_SetMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                // Both peers are resolved with DoNotTransfer because the references belong to the
                // JNI call frame and must not be released here.
                global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay>(native_p0, JniHandleOwnership.DoNotTransfer);
                // Goes through the virtual managed method so a subclass override also handles Java
                // calls, and hands the builder back to Java as a new local reference.
                return JNIEnv.ToLocalJniHandle(__this.SetMaximumDate(p0));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='setMaximumDate' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
            [Register("setMaximumDate", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMaximumDate_Ljava_util_Calendar_Handler")]
            public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetMaximumDate(global::Java.Util.Calendar p0)
            {
                // This overload keeps its own cached ID because Java tells overloads apart by
                // signature, and this signature differs from the CalendarDay one only in the
                // argument type.
                if (id_setMaximumDate_Ljava_util_Calendar_ == IntPtr.Zero)
                    id_setMaximumDate_Ljava_util_Calendar_ = JNIEnv.GetMethodID(class_ref, "setMaximumDate", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[1];
                // The java.util.Calendar travels as a JNI object reference, the same way as the
                // CalendarDay argument.
                __args[0] = new JValue(p0);
                global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __retval;
                // Uses the same dispatch rule as the CalendarDay overload: virtual when the
                // runtime type is StateBuilder, nonvirtual for subclasses so the override is not
                // re-entered.
                if (((object)this).GetType() == ThresholdType)
                    __retval = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_setMaximumDate_Ljava_util_Calendar_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __retval = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setMaximumDate", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
                return __retval;
            }

            /// <summary>
            /// Each Java overload is bound to its own callback, so this getter caches a separate
            /// delegate.
            /// </summary>
            static Delegate GetSetMaximumDate_Ljava_util_Calendar_Handler()
            {
                if (cb_setMaximumDate_Ljava_util_Calendar_ == null)
                    cb_setMaximumDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetMaximumDate_Ljava_util_Calendar_);
                return cb_setMaximumDate_Ljava_util_Calendar_;
            }

            /// <summary>
            /// Java calls of setMaximumDate(Calendar) arrive here.
            /// </summary>
            static IntPtr n_SetMaximumDate_Ljava_util_Calendar_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // Resolves the Calendar argument to its managed wrapper without taking over the
                // callback's reference.
                global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar>(native_p0, JniHandleOwnership.DoNotTransfer);
                // The managed overload chosen here matches the Java signature, which keeps a Java
                // Calendar call from landing on the Date or CalendarDay setter.
                return JNIEnv.ToLocalJniHandle(__this.SetMaximumDate(p0));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='setMaximumDate' and count(parameter)=1 and parameter[1][@type='java.util.Date']]"
            [Register("setMaximumDate", "(Ljava/util/Date;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMaximumDate_Ljava_util_Date_Handler")]
            public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetMaximumDate(global::Java.Util.Date p0)
            {
                // The ID for the java.util.Date overload is cached on first use, like the other
                // five.
                if (id_setMaximumDate_Ljava_util_Date_ == IntPtr.Zero)
                    id_setMaximumDate_Ljava_util_Date_ = JNIEnv.GetMethodID(class_ref, "setMaximumDate", "(Ljava/util/Date;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[1];
                // The Date is passed by its JNI handle in the single argument slot.
                __args[0] = new JValue(p0);
                global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __retval;
                // The runtime type check keeps a subclass override from being called again through
                // Java while it runs the base setter.
                if (((object)this).GetType() == ThresholdType)
                    __retval = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_setMaximumDate_Ljava_util_Date_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __retval = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setMaximumDate", "(Ljava/util/Date;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
                // Hands back the builder the Java setter returned, so the maximum date can be
                // followed by further settings in one chain.
                return __retval;
            }

            /// <summary>
            /// The Date overload has its own lazily built callback delegate, kept apart from the
            /// Calendar and CalendarDay ones.
            /// </summary>
            static Delegate GetSetMaximumDate_Ljava_util_Date_Handler()
            {
                if (cb_setMaximumDate_Ljava_util_Date_ == null)
                    cb_setMaximumDate_Ljava_util_Date_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetMaximumDate_Ljava_util_Date_);
                return cb_setMaximumDate_Ljava_util_Date_;
            }

            /// <summary>
            /// Java code calling setMaximumDate(Date) on a managed peer is routed here.
            /// </summary>
            static IntPtr n_SetMaximumDate_Ljava_util_Date_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // The Date wrapper is looked up without taking ownership, because the reference
                // belongs to the JNI call frame.
                global::Java.Util.Date p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Date>(native_p0, JniHandleOwnership.DoNotTransfer);
                // Converts the managed result into a local reference, which is the form a JNI
                // native method returns to Java.
                return JNIEnv.ToLocalJniHandle(__this.SetMaximumDate(p0));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='setMinimumDate' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.CalendarDay']]"
            [Register("setMinimumDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_Handler")]
            public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetMinimumDate(global::MaterialCalendarLibrary.CalendarDay p0)
            {
                // The minimum-date setters mirror the maximum-date ones step by step; only the
                // Java method name and their own cached ID and delegate fields differ.
                if (id_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ == IntPtr.Zero)
                    id_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID(class_ref, "setMinimumDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[1];
                // Packs the lower-bound CalendarDay into the one-slot argument buffer.
                __args[0] = new JValue(p0);
                global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __retval;
                // Dispatch follows the same split as the maximum setters: virtual for StateBuilder
                // itself, nonvirtual through ThresholdClass for subclasses.
                if (((object)this).GetType() == ThresholdType)
                    __retval = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __retval = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setMinimumDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
                // The returned wrapper owns the Java local reference, and its type allows another
                // setter to be chained directly.
                return __retval;
            }

            /// <summary>
            /// This getter caches the delegate that Java's setMinimumDate(CalendarDay) is bound to.
            /// </summary>
            static Delegate GetSetMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_Handler()
            {
                if (cb_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ == null)
                    cb_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_);
                return cb_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
            }

            /// <summary>
            /// Java-side calls of setMinimumDate(CalendarDay) land here and are forwarded to the
            /// managed method.
            /// </summary>
            static IntPtr n_SetMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay>(native_p0, JniHandleOwnership.DoNotTransfer);
                // The virtual call lets a subclass override intercept Java callers; the returned
                // builder leaves as a new local reference.
                return JNIEnv.ToLocalJniHandle(__this.SetMinimumDate(p0));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='setMinimumDate' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
            [Register("setMinimumDate", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMinimumDate_Ljava_util_Calendar_Handler")]
            public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetMinimumDate(global::Java.Util.Calendar p0)
            {
                // The cached ID for setMinimumDate with a java.util.Calendar argument, kept apart
                // from the other overloads because its signature differs.
                if (id_setMinimumDate_Ljava_util_Calendar_ == IntPtr.Zero)
                    id_setMinimumDate_Ljava_util_Calendar_ = JNIEnv.GetMethodID(class_ref, "setMinimumDate", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[1];
                __args[0] = new JValue(p0);
                global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __retval;
                // A managed subclass reaches the Java setter nonvirtually, which avoids
                // re-entering its own override.
                if (((object)this).GetType() == ThresholdType)
                    __retval = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_setMinimumDate_Ljava_util_Calendar_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __retval = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setMinimumDate", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
                return __retval;
            }

            /// <summary>
            /// Creates the delegate for the Calendar minimum setter once and returns the cached
            /// copy after that.
            /// </summary>
            static Delegate GetSetMinimumDate_Ljava_util_Calendar_Handler()
            {
                if (cb_setMinimumDate_Ljava_util_Calendar_ == null)
                    cb_setMinimumDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetMinimumDate_Ljava_util_Calendar_);
                return cb_setMinimumDate_Ljava_util_Calendar_;
            }

            /// <summary>
            /// Java calls of setMinimumDate(Calendar) enter managed code here.
            /// </summary>
            static IntPtr n_SetMinimumDate_Ljava_util_Calendar_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // The Calendar is wrapped without taking ownership of the reference passed in by
                // JNI.
                global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar>(native_p0, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.SetMinimumDate(p0));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='setMinimumDate' and count(parameter)=1 and parameter[1][@type='java.util.Date']]"
            [Register("setMinimumDate", "(Ljava/util/Date;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMinimumDate_Ljava_util_Date_Handler")]
            public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetMinimumDate(global::Java.Util.Date p0)
            {
                // The cached ID for the Date form of setMinimumDate, filled on the first call to
                // this overload.
                if (id_setMinimumDate_Ljava_util_Date_ == IntPtr.Zero)
                    id_setMinimumDate_Ljava_util_Date_ = JNIEnv.GetMethodID(class_ref, "setMinimumDate", "(Ljava/util/Date;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[1];
                __args[0] = new JValue(p0);
                global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __retval;
                // Uses the same exact-type test as every setter here: only an object whose runtime
                // type is StateBuilder itself uses the virtual call.
                if (((object)this).GetType() == ThresholdType)
                    __retval = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_setMinimumDate_Ljava_util_Date_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __retval = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setMinimumDate", "(Ljava/util/Date;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
                // Returns the builder from the Java setter, wrapped so the caller can continue the
                // chain.
                return __retval;
            }

            static Delegate GetSetMinimumDate_Ljava_util_Date_Handler()
            {
                // Lazily creates the delegate that binds Java's setMinimumDate(Date) to the
                // managed callback below.
                if (cb_setMinimumDate_Ljava_util_Date_ == null)
                    cb_setMinimumDate_Ljava_util_Date_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetMinimumDate_Ljava_util_Date_);
                return cb_setMinimumDate_Ljava_util_Date_;
            }

            /// <summary>
            /// Java calls of setMinimumDate(Date) on a managed peer are routed here.
            /// </summary>
            static IntPtr n_SetMinimumDate_Ljava_util_Date_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Java.Util.Date p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Date>(native_p0, JniHandleOwnership.DoNotTransfer);
                // Runs the managed Date overload, so overrides apply, and returns the builder to
                // Java as a local reference.
                return JNIEnv.ToLocalJniHandle(__this.SetMinimumDate(p0));
            }
        }

    }
}
