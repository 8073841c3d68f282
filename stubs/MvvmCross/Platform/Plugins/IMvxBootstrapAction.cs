// Stands in for MvvmCross.Platform.Plugins.IMvxBootstrapAction: a class in the app that the setup
// finds and runs before the app is created (the app's Bootstrap folder).
namespace MvvmCross.Platform.Plugins
{
    public interface IMvxBootstrapAction
    {
        void Run();
    }
}
