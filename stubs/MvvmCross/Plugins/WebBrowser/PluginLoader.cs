// Stands in for MvvmCross.Plugins.WebBrowser.PluginLoader: loads the platform part of the WebBrowser plugin
// (MvvmCross.Plugins.WebBrowser.<platform>.Plugin, or the one a loader bootstrap action names), which
// registers its services.
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.WebBrowser
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            Mvx.Resolve<IMvxPluginManager>().EnsurePlatformAdaptionLoaded<PluginLoader>();
        }
    }
}
