// Stands in for MvvmCross.Platform.Plugins.IMvxPluginLoader: each plugin's PluginLoader; loading
// twice does nothing the second time.
namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }
}
