/*
 * Empty subclass whose generic argument makes MvvmCross load the email plugin.
 */
using MvvmCross.Plugins.Email;
using MvvmCross.Platform.Plugins;

namespace CYRINO.Health.Droid.Bootstrap
{
    public class EmailPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
