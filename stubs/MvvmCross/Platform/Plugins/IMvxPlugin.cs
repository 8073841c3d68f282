// Stands in for MvvmCross.Platform.Plugins.IMvxPlugin: a plugin's (platform) part; Load registers
// its services.
namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPlugin
    {
        void Load();
    }
}
