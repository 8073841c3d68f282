// Stands in for MvvmCross.Plugins.Email.PluginLoader: loads the platform part of the Email plugin
// (MvvmCross.Plugins.Email.<platform>.Plugin, or the one a loader bootstrap action names), which
// registers its services.
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.Email
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            Mvx.Resolve<IMvxPluginManager>().EnsurePlatformAdaptionLoaded<PluginLoader>();
        }
    }
}
