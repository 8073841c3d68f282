// Stands in for MvvmCross.Core.ViewModels.IMvxAppStart: shows the first screen once setup is done.
namespace MvvmCross.Core.ViewModels
{
    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }
}
