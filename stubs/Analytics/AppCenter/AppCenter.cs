// Stands in for Microsoft.AppCenter.AppCenter: Start keeps which services were started and logs it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    /// <summary>
    /// Unlike App Center, the app secret is ignored and nothing is sent anywhere but the log.
    /// </summary>
    public static class AppCenter
    {
        static readonly List<Type> started = new List<Type>();

        public static void Start(string appSecret, params Type[] services)
        {
            lock (started)
                started.AddRange(services.Where(s => !started.Contains(s)));
            Log($"started {string.Join(", ", services.Select(s => s.Name))}");
        }

        internal static bool IsStarted(Type service)
        {
            lock (started)
                return started.Contains(service);
        }

        internal static void Log(string message) => Console.Error.WriteLine($"AppCenter: {message}");

        internal static string Format(IDictionary<string, string> properties) =>
            properties == null ? "" : " {" + string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}")) + "}";
    }
}
