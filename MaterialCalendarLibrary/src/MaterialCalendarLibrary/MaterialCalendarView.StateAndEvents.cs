/*
 * Makes the Java calendar view's operations callable from managed code through JNI. It covers a
 * static flag query, a state accessor that works in both directions, and three .NET events backed
 * by Java listener objects. Class and method ids are looked up on first use and kept in static
 * fields. Managed callers reach Java through InvokeState. Java calls reach a managed override
 * through the delegate from GetInvokeStateHandler and n_InvokeState. Each event keeps one listener
 * implementor in a weak reference and registers or clears it on the Java view as handlers come and
 * go.
 */
using Android.Runtime;
using System;

namespace MaterialCalendarLibrary
{
    public partial class MaterialCalendarView
    {
        /// <summary>
        /// Forwards the int flag set to the Java static method, whose signature takes an int and
        /// returns a boolean, and returns that boolean; the IntDef attribute lists the named flag
        /// constants the parameter may combine.
        /// </summary>
        [Register ("showOutOfRange", "(I)Z", "")]
        public static unsafe bool ShowOutOfRange ([global::Android.Runtime.IntDef (Flag = true, Type = "MaterialCalendarLibrary.MaterialCalendarView", Fields = new string [] { "ShowNone", "ShowAll", "ShowDefaults", "ShowOutOfRange", "ShowOtherMonths", "ShowDecoratedDisabled" })] int p0)
        {
            // The static method id is resolved once here and reused by every later call.
            if (id_showOutOfRange_I == IntPtr.Zero)
                id_showOutOfRange_I = JNIEnv.GetStaticMethodID (class_ref, "showOutOfRange", "(I)Z");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallStaticBooleanMethod (class_ref, id_showOutOfRange_I, __args);
        }

        /// <summary>
        /// Named in the Register attribute of InvokeState, so the runtime asks this method for the
        /// callback; the wrapped delegate is built once and cached in cb_state.
        /// </summary>
        static Delegate GetInvokeStateHandler ()
        {
            if (cb_state == null)
                cb_state = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_InvokeState);
            return cb_state;
        }

        /// <summary>
        /// Java-to-managed entry point: it finds the managed peer without taking ownership of
        /// native__this, runs the possibly overridden InvokeState, and hands the result back to
        /// Java as a new local reference.
        /// </summary>
        static IntPtr n_InvokeState (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.InvokeState ());
        }

        [Register ("state", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$State;", "GetInvokeStateHandler")]
        public virtual MaterialCalendarView.State InvokeState ()
        {
            if (id_state == IntPtr.Zero)
                id_state = JNIEnv.GetMethodID (class_ref, "state", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$State;");
            // The exact type uses a normal virtual Java call. A managed subclass uses a nonvirtual
            // call on the bound class, because a virtual call would route back through
            // n_InvokeState into the subclass override and recurse.
            if (GetType () == ThresholdType)
                return global::Java.Lang.Object.GetObject<MaterialCalendarView.State> (JNIEnv.CallObjectMethod (Handle, id_state), JniHandleOwnership.TransferLocalRef);
            return global::Java.Lang.Object.GetObject<MaterialCalendarView.State> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "state", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$State;")), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// On add, EventHelper creates an implementor with
        /// __CreateIOnDateSelectedListenerImplementor and passes it to SetOnDateChangedListener
        /// when weak_implementor_SetOnDateChangedListener holds no live one, then attaches the
        /// handler. On remove, once __IsEmpty reports no handlers left, it clears the Java listener
        /// by passing null.
        /// </summary>
        public event System.EventHandler<DateSelectedEventArgs> DateChanged
        {
            add { global::Java.Interop.EventHelper.AddEventHandler<IOnDateSelectedListener, IOnDateSelectedListenerImplementor> (ref weak_implementor_SetOnDateChangedListener, __CreateIOnDateSelectedListenerImplementor, SetOnDateChangedListener, __h => __h.Handler += value);
            }
            remove { global::Java.Interop.EventHelper.RemoveEventHandler<IOnDateSelectedListener, IOnDateSelectedListenerImplementor> (ref weak_implementor_SetOnDateChangedListener, IOnDateSelectedListenerImplementor.__IsEmpty, __v => SetOnDateChangedListener (null), __h => __h.Handler -= value);
            }
        }

        IOnDateSelectedListenerImplementor __CreateIOnDateSelectedListenerImplementor ()
        {
            return new IOnDateSelectedListenerImplementor (this);
        }

        /// <summary>
        /// Same add and remove scheme as DateChanged, using the month listener field, factory and
        /// setter.
        /// </summary>
        public event System.EventHandler<MonthChangedEventArgs> MonthChanged
        {
            add { global::Java.Interop.EventHelper.AddEventHandler<IOnMonthChangedListener, IOnMonthChangedListenerImplementor> (ref weak_implementor_SetOnMonthChangedListener, __CreateIOnMonthChangedListenerImplementor, SetOnMonthChangedListener, __h => __h.Handler += value);
            }
            remove { global::Java.Interop.EventHelper.RemoveEventHandler<IOnMonthChangedListener, IOnMonthChangedListenerImplementor> (ref weak_implementor_SetOnMonthChangedListener, IOnMonthChangedListenerImplementor.__IsEmpty, __v => SetOnMonthChangedListener (null), __h => __h.Handler -= value);
            }
        }

        IOnMonthChangedListenerImplementor __CreateIOnMonthChangedListenerImplementor ()
        {
            return new IOnMonthChangedListenerImplementor (this);
        }

        /// <summary>
        /// Same scheme again for range selection, with its own weak implementor field and listener
        /// setter.
        /// </summary>
        public event System.EventHandler<RangeSelectedEventArgs> RangeSelected
        {
            add { global::Java.Interop.EventHelper.AddEventHandler<IOnRangeSelectedListener, IOnRangeSelectedListenerImplementor> (ref weak_implementor_SetOnRangeSelectedListener, __CreateIOnRangeSelectedListenerImplementor, SetOnRangeSelectedListener, __h => __h.Handler += value);
            }
            remove { global::Java.Interop.EventHelper.RemoveEventHandler<IOnRangeSelectedListener, IOnRangeSelectedListenerImplementor> (ref weak_implementor_SetOnRangeSelectedListener, IOnRangeSelectedListenerImplementor.__IsEmpty, __v => SetOnRangeSelectedListener (null), __h => __h.Handler -= value);
            }
        }

        IOnRangeSelectedListenerImplementor __CreateIOnRangeSelectedListenerImplementor ()
        {
            return new IOnRangeSelectedListenerImplementor (this);
        }
    }
}
