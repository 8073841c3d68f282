/*
 * Empty subclass whose generic argument makes MvvmCross load the download cache plugin.
 */
using MvvmCross.Plugins.DownloadCache;
using MvvmCross.Platform.Plugins;

namespace CYRINO.Health.Droid.Bootstrap
{
    public class DownloadCachePluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
