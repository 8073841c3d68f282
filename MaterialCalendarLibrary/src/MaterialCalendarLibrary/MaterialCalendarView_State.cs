/*
 * Wraps two nested Java classes, a state builder and a state object, so managed code can read and
 * write their fields and call their methods through JNI. Field, method and class ids are resolved
 * by name on first use and cached in static fields shared by all instances. A State is constructed
 * from a view and a StateBuilder, and State.Edit returns a builder. The builder's setters return a
 * builder so calls can be chained before Commit is invoked. Each virtual method chooses a virtual
 * or nonvirtual Java call by comparing the runtime type with ThresholdType. Each also has a static
 * handler through which Java calls reach a managed override.
 */
using Android.Runtime;
using System;

namespace MaterialCalendarLibrary
{
    partial class MaterialCalendarView
    {
        [global::Android.Runtime.Register ("com/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder", DoNotGenerateAcw=true)]
        public partial class StateBuilder : global::Java.Lang.Object
        {
            /// <summary>
            /// Field id for the Java maxDate field; it stays zero until MaxDate is first read or
            /// written.
            /// </summary>
            static IntPtr maxDate_jfieldId;
            /// <summary>
            /// Field id for the Java minDate field, filled lazily by MinDate.
            /// </summary>
            static IntPtr minDate_jfieldId;
            /// <summary>
            /// Global class reference that JNIEnv.FindClass fills on the first class_ref read, so
            /// the lookup by name runs once.
            /// </summary>
            internal static IntPtr java_class_handle;
            /// <summary>
            /// Constructor id, resolved the first time a plain StateBuilder, not a subclass, is
            /// created.
            /// </summary>
            static IntPtr id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_;
            /// <summary>
            /// Commit's Java-callable delegate and method id, each filled on first use.
            /// </summary>
            static Delegate cb_commit;
            static IntPtr id_commit;
            /// <summary>
            /// Callback delegate and method id for setCalendarDisplayMode, filled lazily like the
            /// Commit pair.
            /// </summary>
            static Delegate cb_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_;
            static IntPtr id_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_;
            /// <summary>
            /// Callback delegate and method id for setFirstDayOfWeek.
            /// </summary>
            static Delegate cb_setFirstDayOfWeek_I;
            static IntPtr id_setFirstDayOfWeek_I;
            static Delegate cb_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
            static IntPtr id_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
            static Delegate cb_setMaximumDate_Ljava_util_Calendar_;
            static IntPtr id_setMaximumDate_Ljava_util_Calendar_;
            static Delegate cb_setMaximumDate_Ljava_util_Date_;
            static IntPtr id_setMaximumDate_Ljava_util_Date_;
            static Delegate cb_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
            static IntPtr id_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
            static Delegate cb_setMinimumDate_Ljava_util_Calendar_;
            static IntPtr id_setMinimumDate_Ljava_util_Calendar_;
            static Delegate cb_setMinimumDate_Ljava_util_Date_;
            static IntPtr id_setMinimumDate_Ljava_util_Date_;

            /// <summary>
            /// Reads and writes the Java field directly, with no Java method call in between; the
            /// getter wraps the returned local reference and takes ownership of it.
            /// </summary>
            [Register ("maxDate")]
            public global::MaterialCalendarLibrary.CalendarDay MaxDate {
                get {
                    if (maxDate_jfieldId == IntPtr.Zero)
                        maxDate_jfieldId = JNIEnv.GetFieldID (class_ref, "maxDate", "Lcom/dorberel/materialcalendarview/CalendarDay;");
                    return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (JNIEnv.GetObjectField (Handle, maxDate_jfieldId), JniHandleOwnership.TransferLocalRef);
                }
                // The value becomes a new local reference for SetField, and that reference is
                // deleted in finally. It is therefore released even when SetField throws, so
                // repeated assignments do not pile up local references.
                set {
                    if (maxDate_jfieldId == IntPtr.Zero)
                        maxDate_jfieldId = JNIEnv.GetFieldID (class_ref, "maxDate", "Lcom/dorberel/materialcalendarview/CalendarDay;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    try {
                        JNIEnv.SetField (Handle, maxDate_jfieldId, native_value);
                    } finally {
                        JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            /// <summary>
            /// Same direct field access as MaxDate, against the minDate field and its own cached
            /// id.
            /// </summary>
            [Register ("minDate")]
            public global::MaterialCalendarLibrary.CalendarDay MinDate {
                get {
                    if (minDate_jfieldId == IntPtr.Zero)
                        minDate_jfieldId = JNIEnv.GetFieldID (class_ref, "minDate", "Lcom/dorberel/materialcalendarview/CalendarDay;");
                    return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (JNIEnv.GetObjectField (Handle, minDate_jfieldId), JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (minDate_jfieldId == IntPtr.Zero)
                        minDate_jfieldId = JNIEnv.GetFieldID (class_ref, "minDate", "Lcom/dorberel/materialcalendarview/CalendarDay;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    try {
                        JNIEnv.SetField (Handle, minDate_jfieldId, native_value);
                    } finally {
                        JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            /// <summary>
            /// Hides the outer class's class_ref, so ids in this nested type resolve against the
            /// builder class; java_class_handle makes later reads reuse the first lookup.
            /// </summary>
            internal static new IntPtr class_ref {
                get { return JNIEnv.FindClass ("com/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder", ref java_class_handle); }
            }

            /// <summary>
            /// ThresholdClass and ThresholdType tell the virtual methods below which Java class
            /// owns the bound methods and which managed type may use plain virtual dispatch.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override Type ThresholdType {
                get { return typeof (StateBuilder); }
            }

            /// <summary>
            /// Wraps an existing Java object; transfer says whether this wrapper takes over the
            /// given reference.
            /// </summary>
            protected StateBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Creates the Java builder for the given view, which the Java constructor receives as
            /// its single argument.
            /// </summary>
            [Register (".ctor", "(Lcom/dorberel/materialcalendarview/MaterialCalendarView;)V", "")]
            public unsafe StateBuilder (global::MaterialCalendarLibrary.MaterialCalendarView __self)
                : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A handle that is already set means the Java object exists and this managed peer
                // is being attached to it, so no second Java object is made.
                if (Handle != IntPtr.Zero)
                    return;

                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (__self);
                // A managed subclass has its own Java counterpart, so the constructor signature is
                // built at run time from the JNI name of the subclass's declaring type. For a
                // declaring type whose JNI name is X, the signature is (LX;)V.
                if (GetType () != typeof (StateBuilder)) {
                    string __signature = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
                    // The object is allocated first and its handle stored with SetHandle, and only
                    // then does FinishCreateInstance run the constructor, so the managed peer
                    // holds the handle before the constructor body executes.
                    SetHandle (JNIEnv.StartCreateInstance (GetType (), __signature, __args), JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance (Handle, __signature, __args);
                    return;
                }
                // Plain StateBuilder: the constructor id is resolved once on the bound class and
                // reused for later instances.
                if (id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_ == IntPtr.Zero)
                    id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/dorberel/materialcalendarview/MaterialCalendarView;)V");
                SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_, __args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_, __args);
            }

            /// <summary>
            /// Named in Commit's Register attribute; builds the Java-callable delegate once and
            /// caches it in cb_commit.
            /// </summary>
            static Delegate GetCommitHandler ()
            {
                if (cb_commit == null)
                    cb_commit = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Commit);
                return cb_commit;
            }

            /// <summary>
            /// Java calls to commit arrive here; the peer lookup does not take ownership of
            /// native__this, and calling the virtual Commit lets a managed override run.
            /// </summary>
            static void n_Commit (IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.Commit ();
            }

            [Register ("commit", "()V", "GetCommitHandler")]
            public virtual void Commit ()
            {
                if (id_commit == IntPtr.Zero)
                    id_commit = JNIEnv.GetMethodID (class_ref, "commit", "()V");
                // A managed subclass must call the Java method nonvirtually on the bound class,
                // since a virtual call would dispatch through n_Commit back into its override and
                // loop.
                if (GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_commit);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "commit", "()V"));
            }

            static Delegate GetSetCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_Handler ()
            {
                if (cb_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_ == null)
                    cb_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_);
                return cb_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_;
            }

            /// <summary>
            /// Converts the builder and mode references to managed wrappers without taking
            /// ownership, runs SetCalendarDisplayMode, and returns the resulting builder to Java as
            /// a new local reference.
            /// </summary>
            static IntPtr n_SetCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarMode> (native_p0, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.SetCalendarDisplayMode (p0));
            }

            [Register ("setCalendarDisplayMode", "(Lcom/dorberel/materialcalendarview/CalendarMode;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_Handler")]
            public virtual unsafe StateBuilder SetCalendarDisplayMode (global::MaterialCalendarLibrary.CalendarMode p0)
            {
                if (id_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_ == IntPtr.Zero)
                    id_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_ = JNIEnv.GetMethodID (class_ref, "setCalendarDisplayMode", "(Lcom/dorberel/materialcalendarview/CalendarMode;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
                // One-slot argument array on the stack, holding the mode's JNI reference for the
                // call below.
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (p0);
                StateBuilder __ret;
                // The returned builder wraps the Java method's result; TransferLocalRef makes the
                // wrapper own and release that local reference.
                if (GetType () == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<StateBuilder> (JNIEnv.CallObjectMethod (Handle, id_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<StateBuilder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCalendarDisplayMode", "(Lcom/dorberel/materialcalendarview/CalendarMode;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }

            static Delegate GetSetFirstDayOfWeek_IHandler ()
            {
                if (cb_setFirstDayOfWeek_I == null)
                    cb_setFirstDayOfWeek_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetFirstDayOfWeek_I);
                return cb_setFirstDayOfWeek_I;
            }

            /// <summary>
            /// Same callback shape as n_SetCalendarDisplayMode, except the int argument arrives by
            /// value and needs no conversion.
            /// </summary>
            static IntPtr n_SetFirstDayOfWeek_I (IntPtr jnienv, IntPtr native__this, int p0)
            {
                var __this = global::Java.Lang.Object.GetObject<StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.SetFirstDayOfWeek (p0));
            }

            [Register ("setFirstDayOfWeek", "(I)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetFirstDayOfWeek_IHandler")]
            public virtual unsafe StateBuilder SetFirstDayOfWeek (int p0)
            {
                if (id_setFirstDayOfWeek_I == IntPtr.Zero)
                    id_setFirstDayOfWeek_I = JNIEnv.GetMethodID (class_ref, "setFirstDayOfWeek", "(I)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
                // The int goes into the argument slot by value, so there is no reference to create
                // or free.
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (p0);
                // Virtual call for the exact type, nonvirtual call on the bound class for
                // subclasses, for the same recursion reason as Commit.
                if (GetType () == ThresholdType)
                    return global::Java.Lang.Object.GetObject<StateBuilder> (JNIEnv.CallObjectMethod (Handle, id_setFirstDayOfWeek_I, __args), JniHandleOwnership.TransferLocalRef);
                return global::Java.Lang.Object.GetObject<StateBuilder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFirstDayOfWeek", "(I)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Wraps the Java state object, whose four fields are read and written directly and whose
        /// Edit method returns a builder.
        /// </summary>
        [global::Android.Runtime.Register ("com/dorberel/materialcalendarview/MaterialCalendarView$State", DoNotGenerateAcw=true)]
        public class State : global::Java.Lang.Object
        {
            /// <summary>
            /// Field ids for the four Java fields, each resolved against the State class the first
            /// time its property is used.
            /// </summary>
            static IntPtr calendarMode_jfieldId;
            static IntPtr firstDayOfWeek_jfieldId;
            static IntPtr maxDate_jfieldId;
            static IntPtr minDate_jfieldId;
            internal static IntPtr java_class_handle;
            /// <summary>
            /// Id of the two-argument Java constructor, resolved the first time a plain State is
            /// created.
            /// </summary>
            static IntPtr id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Lcom_dorberel_materialcalendarview_MaterialCalendarView_StateBuilder_;
            static Delegate cb_edit;
            static IntPtr id_edit;

            /// <summary>
            /// Object-valued field: the getter takes ownership of the returned local reference, and
            /// the setter creates one for SetField and deletes it in finally.
            /// </summary>
            [Register ("calendarMode")]
            public global::MaterialCalendarLibrary.CalendarMode CalendarMode {
                get {
                    if (calendarMode_jfieldId == IntPtr.Zero)
                        calendarMode_jfieldId = JNIEnv.GetFieldID (class_ref, "calendarMode", "Lcom/dorberel/materialcalendarview/CalendarMode;");
                    return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarMode> (JNIEnv.GetObjectField (Handle, calendarMode_jfieldId), JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (calendarMode_jfieldId == IntPtr.Zero)
                        calendarMode_jfieldId = JNIEnv.GetFieldID (class_ref, "calendarMode", "Lcom/dorberel/materialcalendarview/CalendarMode;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    try {
                        JNIEnv.SetField (Handle, calendarMode_jfieldId, native_value);
                    } finally {
                        JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            /// <summary>
            /// Primitive int field, so no references are created or freed; values pass through
            /// unchanged, with no range check in this property.
            /// </summary>
            [Register ("firstDayOfWeek")]
            public int FirstDayOfWeek {
                get {
                    if (firstDayOfWeek_jfieldId == IntPtr.Zero)
                        firstDayOfWeek_jfieldId = JNIEnv.GetFieldID (class_ref, "firstDayOfWeek", "I");
                    return JNIEnv.GetIntField (Handle, firstDayOfWeek_jfieldId);
                }
                set {
                    if (firstDayOfWeek_jfieldId == IntPtr.Zero)
                        firstDayOfWeek_jfieldId = JNIEnv.GetFieldID (class_ref, "firstDayOfWeek", "I");
                    JNIEnv.SetField (Handle, firstDayOfWeek_jfieldId, value);
                }
            }

            /// <summary>
            /// Same pattern as StateBuilder.MaxDate, but with separate field ids, because each id
            /// is resolved against its own class.
            /// </summary>
            [Register ("maxDate")]
            public global::MaterialCalendarLibrary.CalendarDay MaxDate {
                get {
                    if (maxDate_jfieldId == IntPtr.Zero)
                        maxDate_jfieldId = JNIEnv.GetFieldID (class_ref, "maxDate", "Lcom/dorberel/materialcalendarview/CalendarDay;");
                    return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (JNIEnv.GetObjectField (Handle, maxDate_jfieldId), JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (maxDate_jfieldId == IntPtr.Zero)
                        maxDate_jfieldId = JNIEnv.GetFieldID (class_ref, "maxDate", "Lcom/dorberel/materialcalendarview/CalendarDay;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    try {
                        JNIEnv.SetField (Handle, maxDate_jfieldId, native_value);
                    } finally {
                        JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            /// <summary>
            /// Direct access to minDate, following the MaxDate pattern with its own cached id.
            /// </summary>
            [Register ("minDate")]
            public global::MaterialCalendarLibrary.CalendarDay MinDate {
                get {
                    if (minDate_jfieldId == IntPtr.Zero)
                        minDate_jfieldId = JNIEnv.GetFieldID (class_ref, "minDate", "Lcom/dorberel/materialcalendarview/CalendarDay;");
                    return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (JNIEnv.GetObjectField (Handle, minDate_jfieldId), JniHandleOwnership.TransferLocalRef);
                }
                set {
                    if (minDate_jfieldId == IntPtr.Zero)
                        minDate_jfieldId = JNIEnv.GetFieldID (class_ref, "minDate", "Lcom/dorberel/materialcalendarview/CalendarDay;");
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    try {
                        JNIEnv.SetField (Handle, minDate_jfieldId, native_value);
                    } finally {
                        JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            /// <summary>
            /// Hides the outer class_ref with the State class; the global reference is cached in
            /// java_class_handle after the first lookup.
            /// </summary>
            internal static new IntPtr class_ref {
                get { return JNIEnv.FindClass ("com/dorberel/materialcalendarview/MaterialCalendarView$State", ref java_class_handle); }
            }

            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override Type ThresholdType {
                get { return typeof (State); }
            }

            /// <summary>
            /// Wraps an existing Java State; transfer decides whether this wrapper owns the passed
            /// reference.
            /// </summary>
            protected State (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Creates the Java State from a view and a builder, passed in that order as the two
            /// constructor arguments.
            /// </summary>
            [Register (".ctor", "(Lcom/dorberel/materialcalendarview/MaterialCalendarView;Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;)V", "")]
            public unsafe State (global::MaterialCalendarLibrary.MaterialCalendarView __self, StateBuilder p1)
                : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // An existing handle means the managed peer is attaching to a Java object that
                // already exists, so construction stops here.
                if (Handle != IntPtr.Zero)
                    return;

                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (__self);
                __args [1] = new JValue (p1);
                // For a managed subclass, the signature is built from its declaring type's JNI
                // name followed by the builder type. For a declaring type named X, that gives
                // (LX;Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;)V.
                if (GetType () != typeof (State)) {
                    string __signature = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;)V";
                    SetHandle (JNIEnv.StartCreateInstance (GetType (), __signature, __args), JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance (Handle, __signature, __args);
                    return;
                }
                // Plain State: the constructor id is resolved once, then the object is allocated,
                // given its handle, and constructed, in that order.
                if (id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Lcom_dorberel_materialcalendarview_MaterialCalendarView_StateBuilder_ == IntPtr.Zero)
                    id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Lcom_dorberel_materialcalendarview_MaterialCalendarView_StateBuilder_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/dorberel/materialcalendarview/MaterialCalendarView;Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;)V");
                SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Lcom_dorberel_materialcalendarview_MaterialCalendarView_StateBuilder_, __args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Lcom_dorberel_materialcalendarview_MaterialCalendarView_StateBuilder_, __args);
            }

            /// <summary>
            /// Named in Edit's Register attribute; builds and caches the delegate Java uses to call
            /// a managed Edit.
            /// </summary>
            static Delegate GetEditHandler ()
            {
                if (cb_edit == null)
                    cb_edit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Edit);
                return cb_edit;
            }

            /// <summary>
            /// Java-to-managed path for edit: it looks up the peer without owning native__this,
            /// runs the possibly overridden Edit, and returns its builder as a new local reference.
            /// </summary>
            static IntPtr n_Edit (IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<State> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.Edit ());
            }

            [Register ("edit", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetEditHandler")]
            public virtual StateBuilder Edit ()
            {
                if (id_edit == IntPtr.Zero)
                    id_edit = JNIEnv.GetMethodID (class_ref, "edit", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
                // The exact State uses a virtual call. Subclasses call the bound Java method
                // nonvirtually so the call cannot bounce back into their own override through
                // n_Edit.
                if (GetType () == ThresholdType)
                    return global::Java.Lang.Object.GetObject<StateBuilder> (JNIEnv.CallObjectMethod (Handle, id_edit), JniHandleOwnership.TransferLocalRef);
                return global::Java.Lang.Object.GetObject<StateBuilder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "edit", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;")), JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
