/*
 * Empty subclass whose generic argument makes MvvmCross load the JSON plugin.
 */
using MvvmCross.Plugins.Json;
using MvvmCross.Platform.Plugins;

namespace CYRINO.Health.Droid.Bootstrap
{
    public class JsonPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
