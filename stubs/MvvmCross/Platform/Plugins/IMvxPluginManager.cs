// Stands in for MvvmCross.Platform.Plugins.IMvxPluginManager: loads the platform part of each
// plugin once.
using System;

namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPluginManager
    {
        /// <summary>
        /// Names the platform part for a loader, in place of the one found by name.
        /// </summary>
        void SetPlatformPlugin(Type loaderType, Func<IMvxPlugin> createPlugin);

        /// <summary>
        /// Loads the platform part of the plugin whose PluginLoader is TLoader, once; false when the
        /// platform has none.
        /// </summary>
        bool EnsurePlatformAdaptionLoaded<TLoader>()
            where TLoader : IMvxPluginLoader;

        bool IsPluginLoaded<TLoader>()
            where TLoader : IMvxPluginLoader;
    }
}
