/*
 * Adds the assembly that defines T through AddOrIgnore, so registering several types from one
 * assembly leaves a single entry.
 */
using System.Collections.Generic;
using System.Reflection;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class SetupHelper
    {
        public static void RegisterAssembly<T>(this List<Assembly> assemblies)
        {
            assemblies.AddOrIgnore(typeof(T).Assembly);
        }
    }
}
