// Stands in for MvvmCross.Platform.Plugins.MvxLoaderPluginBootstrapAction<TLoader, TPlugin>: loads
// the plugin of TLoader with TPlugin as its platform part (instead of the one found by name).
namespace MvvmCross.Platform.Plugins
{
    public class MvxLoaderPluginBootstrapAction<TLoader, TPlugin> : MvxPluginBootstrapAction<TLoader>
        where TLoader : IMvxPluginLoader, new()
        where TPlugin : IMvxPlugin, new()
    {
        public override void Run()
        {
            Mvx.Resolve<IMvxPluginManager>().SetPlatformPlugin(typeof(TLoader), () => new TPlugin());
            base.Run();
        }
    }
}
