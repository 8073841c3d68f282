// Stands in for MvvmCross.Plugins.PhoneCall.PluginLoader: loads the platform part of the PhoneCall plugin
// (MvvmCross.Plugins.PhoneCall.<platform>.Plugin, or the one a loader bootstrap action names), which
// registers its services.
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.PhoneCall
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            Mvx.Resolve<IMvxPluginManager>().EnsurePlatformAdaptionLoaded<PluginLoader>();
        }
    }
}
