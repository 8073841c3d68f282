// Stands in for MvvmCross.Platform.Plugins.MvxPluginBootstrapAction<TLoader>: a bootstrap action
// that loads one plugin through its PluginLoader.
namespace MvvmCross.Platform.Plugins
{
    public class MvxPluginBootstrapAction<TLoader> : IMvxBootstrapAction
        where TLoader : IMvxPluginLoader, new()
    {
        public virtual void Run()
        {
            new TLoader().EnsureLoaded();
        }
    }
}
