// Stands in for Android.Runtime.JNIEnv, JValue and JNINativeWrapper: the Java native interface of the
// binding runtime. There is no Java VM, so every call does nothing and gives a zero handle or a default.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    public struct JValue
    {
        public JValue(IntPtr value) { }
        public JValue(IJavaObject value) { }
        public JValue(int value) { }
        public JValue(long value) { }
        public JValue(bool value) { }
        public JValue(float value) { }
        public JValue(double value) { }
    }

    public static unsafe class JNIEnv
    {
        public static IntPtr FindClass(string name) => IntPtr.Zero;
        /// <summary>
        /// This overload hands back whatever is already in cached and never looks the class up or
        /// fills cached, so a zero cache stays zero.
        /// </summary>
        public static IntPtr FindClass(string name, ref IntPtr cached) => cached;
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetFieldID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetObjectClass(IntPtr handle) => IntPtr.Zero;
        public static string GetClassNameFromInstance(IntPtr handle) => null;
        /// <summary>
        /// The JNI name comes from the .NET full name with dots turned to slashes, so
        /// Android.OS.Bundle gives Android/OS/Bundle; the real runtime takes the Java name from the
        /// type's registration.
        /// </summary>
        public static string GetJniName(Type type) => type?.FullName?.Replace('.', '/');
        /// <summary>
        /// Every handle counts as an instance of every class, including zero handles.
        /// </summary>
        public static bool IsInstanceOf(IntPtr handle, IntPtr kls) => true;

        /// <summary>
        /// The same handle comes back; no separate global reference is made.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr handle) => handle;
        public static void DeleteGlobalRef(IntPtr handle) { }
        public static void DeleteLocalRef(IntPtr handle) { }
        public static IntPtr ToLocalJniHandle(IJavaObject value) => IntPtr.Zero;

        public static IntPtr StartCreateInstance(IntPtr kls, IntPtr ctor, JValue* args) => IntPtr.Zero;
        public static IntPtr StartCreateInstance(Type type, string signature, JValue* args) => IntPtr.Zero;
        public static IntPtr StartCreateInstance(string jniClassName, string signature, params JValue[] args) => IntPtr.Zero;
        public static void FinishCreateInstance(IntPtr handle, IntPtr kls, IntPtr ctor, JValue* args) { }
        public static void FinishCreateInstance(IntPtr handle, IntPtr ctor, JValue* args) { }
        public static void FinishCreateInstance(IntPtr handle, string signature, JValue* args) { }
        public static void FinishCreateInstance(IntPtr handle, string signature, params JValue[] args) { }

        public static void CallVoidMethod(IntPtr handle, IntPtr method) { }
        public static void CallVoidMethod(IntPtr handle, IntPtr method, JValue* args) { }
        public static void CallNonvirtualVoidMethod(IntPtr handle, IntPtr kls, IntPtr method) { }
        public static void CallNonvirtualVoidMethod(IntPtr handle, IntPtr kls, IntPtr method, JValue* args) { }
        public static IntPtr CallObjectMethod(IntPtr handle, IntPtr method) => IntPtr.Zero;
        public static IntPtr CallObjectMethod(IntPtr handle, IntPtr method, JValue* args) => IntPtr.Zero;
        public static IntPtr CallNonvirtualObjectMethod(IntPtr handle, IntPtr kls, IntPtr method) => IntPtr.Zero;
        public static IntPtr CallNonvirtualObjectMethod(IntPtr handle, IntPtr kls, IntPtr method, JValue* args) => IntPtr.Zero;
        public static int CallIntMethod(IntPtr handle, IntPtr method) => 0;
        public static int CallIntMethod(IntPtr handle, IntPtr method, JValue* args) => 0;
        public static int CallNonvirtualIntMethod(IntPtr handle, IntPtr kls, IntPtr method) => 0;
        public static int CallNonvirtualIntMethod(IntPtr handle, IntPtr kls, IntPtr method, JValue* args) => 0;
        public static bool CallBooleanMethod(IntPtr handle, IntPtr method) => false;
        public static bool CallBooleanMethod(IntPtr handle, IntPtr method, JValue* args) => false;
        public static bool CallNonvirtualBooleanMethod(IntPtr handle, IntPtr kls, IntPtr method) => false;
        public static bool CallNonvirtualBooleanMethod(IntPtr handle, IntPtr kls, IntPtr method, JValue* args) => false;
        public static bool CallStaticBooleanMethod(IntPtr kls, IntPtr method, JValue* args) => false;

        public static IntPtr GetObjectField(IntPtr handle, IntPtr field) => IntPtr.Zero;
        public static int GetIntField(IntPtr handle, IntPtr field) => 0;
        public static void SetField(IntPtr handle, IntPtr field, IntPtr value) { }
        public static void SetField(IntPtr handle, IntPtr field, int value) { }

        public static IntPtr NewString(string text) => IntPtr.Zero;
        public static string GetString(IntPtr handle, JniHandleOwnership transfer) => null;
        public static IntPtr NewArray<T>(T[] array) => IntPtr.Zero;
        public static Array GetArray(IntPtr handle, JniHandleOwnership transfer, Type elementType) => null;
        public static void CopyArray<T>(IntPtr source, T[] destination) { }
        public static void CopyArray<T>(T[] source, IntPtr destination) { }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// The delegate comes back unwrapped, so an exception it throws is not caught on the way
        /// out.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class CharSequence
    {
        public static IntPtr ToLocalJniHandle(Java.Lang.ICharSequence value) => IntPtr.Zero;
        public static IntPtr ToLocalJniHandle(string value) => IntPtr.Zero;

        public static Java.Lang.ICharSequence[] ArrayFromStringArray(string[] values) =>
            values == null ? null : Array.ConvertAll(values, v => (Java.Lang.ICharSequence)new Java.Lang.String(v));
    }

    public class JavaList<T> : List<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
        public static IntPtr ToLocalJniHandle(IList<T> items) => IntPtr.Zero;
    }

    public class JavaCollection<T> : List<T>
    {
        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
        public static IntPtr ToLocalJniHandle(ICollection<T> items) => IntPtr.Zero;
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class IntDefAttribute : Attribute
    {
        public bool Flag { get; set; }
        public string Type { get; set; }
        public string[] Fields { get; set; }
    }
}
