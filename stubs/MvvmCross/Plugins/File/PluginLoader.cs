// Stands in for MvvmCross.Plugins.File.PluginLoader: loads the platform's file store (the platform
// part registers it over the app's own folder); without one, a store over the user's personal folder.
using System;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.File
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            var manager = Mvx.Resolve<IMvxPluginManager>();
            if (manager.IsPluginLoaded<PluginLoader>() || manager.EnsurePlatformAdaptionLoaded<PluginLoader>())
            {
                return;
            }

            var store = new MvxFileStore(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            Mvx.RegisterSingleton<IMvxFileStore>(store);
            Mvx.RegisterSingleton<IMvxFileStoreAsync>(store);
        }
    }
}
