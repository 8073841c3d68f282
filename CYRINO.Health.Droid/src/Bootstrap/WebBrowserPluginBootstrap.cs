/*
 * Empty subclass whose generic argument makes MvvmCross load the web browser plugin.
 */
using MvvmCross.Plugins.WebBrowser;
using MvvmCross.Platform.Plugins;

namespace CYRINO.Health.Droid.Bootstrap
{
    public class WebBrowserPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
