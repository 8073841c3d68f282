/*
 * Loads the location plugin through its PluginLoader, with the fused Android plugin as the
 * platform implementation.
 */
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Location;
using MvvmCross.Plugins.Location.Fused.Droid;

namespace CYRINO.Health.Droid.Bootstrap
{
    public class LocationPluginBootstrap : MvxLoaderPluginBootstrapAction<PluginLoader, MvvmCross.Plugins.Location.Fused.Droid.Plugin>
    {
    }
}
