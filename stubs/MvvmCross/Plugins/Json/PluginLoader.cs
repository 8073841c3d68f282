// Stands in for MvvmCross.Plugins.Json.PluginLoader: registers MvxJsonConverter as IMvxJsonConverter.
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.Json
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxJsonConverter>())
            {
                Mvx.RegisterSingleton<IMvxJsonConverter>(new MvxJsonConverter());
            }
        }
    }
}
