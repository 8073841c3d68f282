/*
 * Empty subclass whose generic argument makes MvvmCross load the phone call plugin.
 */
using MvvmCross.Plugins.PhoneCall;
using MvvmCross.Platform.Plugins;

namespace CYRINO.Health.Droid.Bootstrap
{
    public class PhoneCallPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
