// Stands in for the Java exceptions the app catches (Java.Lang, Java.IO, Android.Content) and for
// Java.Lang.Math, JavaSystem, Runtime and Java.Lang.Reflect.Field.
using System;

namespace Java.Lang
{
    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public void PrintStackTrace() => Console.Error.WriteLine(this);
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class NullPointerException : RuntimeException { }
    public class IllegalArgumentException : RuntimeException { public IllegalArgumentException(string message) : base(message) { } }
    public class IllegalStateException : RuntimeException { public IllegalStateException(string message) : base(message) { } }
    public class NoSuchFieldException : Exception { public NoSuchFieldException(string message) : base(message) { } }

    public static class Math
    {
        public static int Max(int a, int b) => System.Math.Max(a, b);
        public static float Max(float a, float b) => System.Math.Max(a, b);
        public static int Min(int a, int b) => System.Math.Min(a, b);
        public static float Min(float a, float b) => System.Math.Min(a, b);
        public static int Abs(int a) => System.Math.Abs(a);
        public static float Abs(float a) => System.Math.Abs(a);
        public static int Round(float a) => (int)System.Math.Floor(a + 0.5f);
        public static long Round(double a) => (long)System.Math.Floor(a + 0.5d);
    }

    public static class JavaSystem
    {
        /// <summary>
        /// Runs a .NET collection only, while the real one asks the Java VM to collect.
        /// </summary>
        public static void Gc() => GC.Collect();
    }

    public sealed class Runtime : Object
    {
        /// <summary>
        /// Gives a new Runtime on each call, unlike Java, which always returns the one Runtime of
        /// the process.
        /// </summary>
        public static Runtime GetRuntime() => new Runtime();
        public long MaxMemory() => GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
    }
}

namespace Java.Lang.Reflect
{
    // The Java fields of framework classes are not there, so none is found.
    public sealed class Field : Java.Lang.Object
    {
        public bool Accessible { get; set; }
        /// <summary>
        /// These bodies are empty, so the field keeps its value, unlike Java, where Set and
        /// SetBoolean write it.
        /// </summary>
        public void Set(Java.Lang.Object obj, Java.Lang.Object value) { }
        public void SetBoolean(Java.Lang.Object obj, bool value) { }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Content
{
    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}
