// Stands in for Com.Adobe.Mobile.Config of the Adobe Mobile SDK: keeps the context, the configuration read
// from the given stream and the debug flag, and logs them.
using System;
using System.IO;
using Android.Content;

namespace Com.Adobe.Mobile
{
    public static class Config
    {
        internal static Context Context { get; private set; }
        internal static string Configuration { get; private set; }

        public static Java.Lang.Boolean DebugLogging { get; set; }

        public static void SetContext(Context context)
        {
            Context = context;
        }

        public static void OverrideConfigStream(Stream stream)
        {
            using (var reader = new StreamReader(stream))
                Configuration = reader.ReadToEnd();
            Log($"configuration of {Configuration.Length} characters read");
        }

        internal static void Log(string message) => Console.Error.WriteLine($"Adobe Mobile: {message}");
    }
}
