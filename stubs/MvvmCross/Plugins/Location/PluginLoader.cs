// Stands in for MvvmCross.Plugins.Location.PluginLoader: loads the platform part of the Location plugin
// (MvvmCross.Plugins.Location.<platform>.Plugin, or the one a loader bootstrap action names), which
// registers its services.
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.Location
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            Mvx.Resolve<IMvxPluginManager>().EnsurePlatformAdaptionLoaded<PluginLoader>();
        }
    }
}
