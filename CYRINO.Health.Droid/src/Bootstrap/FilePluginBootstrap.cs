/*
 * Empty subclass whose generic argument makes MvvmCross load the file plugin.
 */
using MvvmCross.Plugins.File;
using MvvmCross.Platform.Plugins;

namespace CYRINO.Health.Droid.Bootstrap
{
    public class FilePluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
