// Stands in for MvvmCross.Platform.Plugins.MvxPluginManager. The platform part of a plugin is the
// IMvxPlugin named "<loader namespace>.<platform>.Plugin" (e.g. MvvmCross.Plugins.PhoneCall.Droid.Plugin)
// in any loaded assembly, unless a loader bootstrap action named another.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Platform.Plugins
{
    public class MvxPluginManager : IMvxPluginManager
    {
        private readonly string _platformName;
        private readonly Dictionary<Type, Func<IMvxPlugin>> _configured = new Dictionary<Type, Func<IMvxPlugin>>();
        private readonly Dictionary<Type, bool> _loaded = new Dictionary<Type, bool>();
        private readonly object _lock = new object();

        /// <param name="platformName">The platform part of plugin namespaces, e.g. "Droid"; null for none.</param>
        public MvxPluginManager(string platformName)
        {
            _platformName = platformName;
        }

        public void SetPlatformPlugin(Type loaderType, Func<IMvxPlugin> createPlugin)
        {
            lock (_lock)
            {
                _configured[loaderType] = createPlugin;
            }
        }

        public bool IsPluginLoaded<TLoader>()
            where TLoader : IMvxPluginLoader
        {
            lock (_lock)
            {
                return _loaded.ContainsKey(typeof(TLoader));
            }
        }

        public bool EnsurePlatformAdaptionLoaded<TLoader>()
            where TLoader : IMvxPluginLoader
        {
            var loaderType = typeof(TLoader);
            lock (_lock)
            {
                if (_loaded.TryGetValue(loaderType, out var found))
                {
                    return found;
                }

                var plugin = CreatePlatformPlugin(loaderType);
                if (plugin == null)
                {
                    MvxTrace.TaggedTrace(MvxTraceLevel.Warning, "MvxPlugins", "No platform part found for {0}", loaderType.Namespace);
                }

                plugin?.Load();
                _loaded[loaderType] = plugin != null;
                return plugin != null;
            }
        }

        private IMvxPlugin CreatePlatformPlugin(Type loaderType)
        {
            if (_configured.TryGetValue(loaderType, out var create))
            {
                return create();
            }

            if (_platformName == null)
            {
                return null;
            }

            var pluginTypeName = $"{loaderType.Namespace}.{_platformName}.Plugin";
            var pluginType = AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(pluginTypeName, false))
                .FirstOrDefault(type => type != null && typeof(IMvxPlugin).IsAssignableFrom(type));
            return pluginType == null ? null : (IMvxPlugin)Activator.CreateInstance(pluginType);
        }
    }
}
