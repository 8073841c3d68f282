// Stands in for MvvmCross.Plugins.DownloadCache.PluginLoader: loads the platform part of the DownloadCache plugin
// (MvvmCross.Plugins.DownloadCache.<platform>.Plugin, or the one a loader bootstrap action names), which
// registers its services.
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.DownloadCache
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            Mvx.Resolve<IMvxPluginManager>().EnsurePlatformAdaptionLoaded<PluginLoader>();
        }
    }
}
